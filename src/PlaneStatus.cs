namespace VpDataProxy
{
    /// <summary>
    /// ある時点の機体の状態
    /// </summary>
    public class PlaneStatus
    {
        /// <summary>
        /// コールサインを取得/設定します
        /// </summary>
        public string callsign { get; set; }

        /// <summary>
        /// 緯度（十進度）を取得/設定します
        /// </summary>
        public double latitude { get; set; }

        /// <summary>
        /// 経度（十進度）を取得/設定します
        /// </summary>
        public double longitude { get; set; }

        /// <summary>
        /// 機首方位（真方位、度）を取得/設定します
        /// </summary>
        public double heading { get; set; }

        /// <summary>
        /// 接地しているかを取得/設定します
        /// </summary>
        public bool ongnd { get; set; }

        /// <summary>
        /// 垂直速度（ft/min、降下時は負）を取得/設定します
        /// </summary>
        public double vspeed { get; set; }
    }
}
