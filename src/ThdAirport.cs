using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VpDataProxy
{
    /// <summary>
    /// 空港情報のクラスを定義します。
    /// </summary>
    [DataContract]
    public class ThdAirport
    {
        /// <summary>
        /// ICAOコード
        /// </summary>
        [DataMember(Name = "icao")]
        public string Icao { get; set; }

        /// <summary>
        /// 滑走路情報
        /// </summary>
        [DataMember(Name = "rwys")]
        public IList<ThdRunway> Rwys { get; set; }
    }
}
