/*
 * Holds the result of a landing analysis: the matched airport and runway, the sample nearest the
 * threshold and one TouchdownStatus per touchdown. The maxima are recomputed from Touchdowns on
 * every read.
 */
using System;
using System.Collections.Generic;

namespace VpDataProxy
{
    /// <summary>
    /// 着陸解析情報を表すクラス
    /// </summary>
    public class LangingStatus
    {
        /// <summary>
        /// ICAOコードを取得/設定します
        /// </summary>
        public string Icao { get; set; }

        /// <summary>
        /// 滑走路を取得/設定します
        /// </summary>
        public Runway Rwy { get; set; }

        /// <summary>
        /// 最大垂直速度を取得します
        /// </summary>
        public double MaxVSpeed
        {
            get
            {
                // Starts at 0 and keeps the most negative value, e.g. -120 and -340 give -340; no
                // touchdowns, or only non-negative speeds, give 0.
                double maxV = 0;
                foreach (var item in Touchdowns)
                {
                    maxV = (item.vertical_speed < maxV) ? item.vertical_speed : maxV;
                }
                return maxV;
            }
        }

        /// <summary>
        /// 中心線から最も離れた横ズレ量を取得します
        /// </summary>
        public double MaxXOffset
        {
            get
            {
                double maxOfst = 0;
                foreach (var item in Touchdowns)
                {
                    // Keeps the signed offset of largest magnitude, with earlier entries winning
                    // ties, e.g. 3, -7 and 5 give -7; an empty list gives 0.
                    maxOfst = Math.Abs(item.x_offset) > Math.Abs(maxOfst) ? item.x_offset : maxOfst;
                }
                return maxOfst;
            }
        }

        /// <summary>
        /// イニシャルタッチダウンから滑走路に垂直に伸びる直線から最も離れた横ズレ量を取得します
        /// </summary>
        public double MaxYOffset
        {
            get
            {
                double maxOfst = 0;
                foreach (var item in Touchdowns)
                {
                    // Same rule as MaxXOffset, applied to y_offset.
                    maxOfst = Math.Abs(item.y_offset) > Math.Abs(maxOfst) ? item.y_offset : maxOfst;
                }
                return maxOfst;
            }
        }

        /// <summary>
        /// 滑走路末端を通過した時の詳細を取得/設定します
        /// </summary>
        public PlaneStatus ThdStatus { get; set; }

        /// <summary>
        /// タッチダウンした瞬間の情報を取得/設定します
        /// </summary>
        public List<TouchdownStatus> Touchdowns { get; set; } = new List<TouchdownStatus>();
    }
}
