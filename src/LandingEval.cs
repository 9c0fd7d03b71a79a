using System.Runtime.Serialization;

namespace VpDataProxy
{
    /// <summary>
    /// 評価結果格納用クラス
    /// </summary>
    [DataContract]
    public class LandingEval
    {
        /// <summary>
        /// 滑走路末端からの接地距離の評価
        /// </summary>
        [DataMember(Name = "distance_eval")]
        public string Distance { get; set; }

        /// <summary>
        /// 垂直速度の評価
        /// </summary>
        [DataMember(Name = "vs_rate_eval")]
        public string VsRate { get; set; }

        /// <summary>
        /// 総合評価
        /// </summary>
        [DataMember(Name = "total_eval")]
        public string Total { get; set; }
    }
}
