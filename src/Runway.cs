/*
 * Describes one runway end: its designator, true bearing, threshold coordinates before and after
 * the offset as [latitude, longitude] in degrees, and its length in meters as LandingAnalyzer
 * fills it. The length alone decides RunwayType, which in turn decides AimingPoint.
 */
namespace VpDataProxy
{
    /// <summary>
    /// 滑走路情報
    /// </summary>
    public class Runway
    {
        /// <summary>
        /// 滑走路表示名を取得/設定します
        /// </summary>
        public string Designator { get; set; }

        /// <summary>
        /// 滑走路の真方位を取得/設定します
        /// </summary>
        public double TrueBearing { get; set; }

        /// <summary>
        /// 滑走路末端の補正後の座標を取得/設定します
        /// </summary>
        public double[] LatLon { get; set; }

        /// <summary>
        /// 滑走路末端の補正前の座標を取得/設定します
        /// </summary>
        public double[] LatLonBeforeOffset { get; set; }

        /// <summary>
        /// 滑走路の長さを取得/設定します
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// 滑走路の長さに応じた種別を取得します
        /// </summary>
        public RunwayType RunwayType
        {
            get
            {
                // 2400 m and over is LONG, 1500 up to 2400 MEDIUM, 1200 up to 1500 SHORT, and
                // anything shorter, zero included, MINI; e.g. 1800 is MEDIUM.
                if (Length >= 2400)
                {
                    return RunwayType.LONG;
                }
                else if (Length < 2400 && Length >= 1500)
                {
                    return RunwayType.MEDIUM;
                }
                else if (Length < 1500 && Length >= 1200)
                {
                    return RunwayType.SHORT;
                }
                else
                {
                    return RunwayType.MINI;
                }
            }
        }

        /// <summary>
        /// 接地エリアの距離を取得します
        /// </summary>
        public decimal AimingPoint
        {
            get
            {
                // Meters from the threshold to the aiming point: 430 for LONG, 330 for MEDIUM and
                // SHORT, 173 for MINI.
                switch (RunwayType)
                {
                    case RunwayType.LONG:
                        return 430;
                    case RunwayType.MEDIUM:
                    case RunwayType.SHORT:
                        return 330;
                    default:
                        return 173;
                }
            }
        }
    }
}
