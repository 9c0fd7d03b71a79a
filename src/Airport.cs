using System.Collections.Generic;

namespace VpDataProxy
{
    /// <summary>
    /// 空港情報
    /// </summary>
    public class Airport
    {
        /// <summary>
        /// ICAOコードを取得/設定します
        /// </summary>
        public string Icao { get; set; }

        /// <summary>
        /// 滑走路一覧を取得/設定します
        /// </summary>
        public IList<Runway> Rwys { get; set; }
    }
}
