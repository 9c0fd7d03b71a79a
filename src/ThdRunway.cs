using System.Runtime.Serialization;

namespace VpDataProxy
{
    /// <summary>
    /// 滑走路情報のクラスを定義します。
    /// </summary>
    [DataContract]
    public class ThdRunway
    {
        /// <summary>
        /// 滑走路名
        /// </summary>
        [DataMember(Name = "designator")]
        public string Designator { get; set; }

        /// <summary>
        /// 滑走路末端の補正距離(m)
        /// </summary>
        [DataMember(Name = "threshold_offset")]
        public double ThresholdOffset { get; set; }
    }
}
