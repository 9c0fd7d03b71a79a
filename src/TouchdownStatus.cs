namespace VpDataProxy
{
    /// <summary>
    /// タッチダウン時の進行方向中心線からの横ズレ
    /// </summary>
    public class TouchdownStatus
    {
        /// <summary>
        /// 滑走路末端からの水平距離
        /// </summary>
        public double dist_from_thd { get; set; }

        /// <summary>
        /// イニシャルタッチダウンから滑走路に垂直に伸びる直線からの横ズレ量を取得/設定します
        /// </summary>
        public double y_offset { get; set; }

        /// <summary>
        /// 中心線からの横ズレ量を取得/設定します
        /// </summary>
        public double x_offset { get; set; }

        /// <summary>
        /// 垂直速度を取得/設定します
        /// </summary>
        public double vertical_speed { get; set; }
    }
}
