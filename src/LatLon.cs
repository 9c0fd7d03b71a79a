/*
 * Stores one latitude or longitude as signed degrees, minutes and seconds and converts to and from
 * decimal degrees and radians. The default constructor fills the parts with MinValue sentinels,
 * which IsValid reports as incomplete. GeoOperator results start from that state and then set
 * Radian.
 */
using System;

namespace VpDataProxy
{
    /// <summary>
    /// 緯度または経度を度分秒で保持
    /// </summary>
    public class LatLon
    {
        private int iDegrees;
        private int iMinutes;
        private decimal dSeconds;

        public LatLon()
        {
            this.iDegrees = int.MinValue;
            this.iMinutes = int.MinValue;
            this.dSeconds = decimal.MinValue;
        }

        public LatLon(decimal degrees)
        {
            Degrees = degrees;
        }

        public LatLon(int deg, int min, decimal sec)
        {
            this.iDegrees = deg;
            this.iMinutes = min;
            this.dSeconds = sec;
        }

        /// <summary>
        /// 経度、緯度をラジアンで返します。
        /// </summary>
        public decimal Radian
        {
            get
            {
                // Uses π to 14 decimal places in decimal arithmetic in both directions.
                return Degrees * 3.14159265358979m / 180;
            }
            set
            {
                this.Degrees = value * 180 / 3.14159265358979m;
            }
        }

        public decimal Degrees
        {
            get
            {
                return iDegrees + iMinutes / 60m + dSeconds / (60m * 60m);
            }
            set
            {
                // The remainder keeps the sign and the int casts truncate toward zero, so negative
                // input gives negative parts, e.g. -35.5 becomes -35°, -30', 0", and 370 becomes
                // 10°. Seconds are rounded to three decimals.
                decimal dTmp = value % 360;
                iDegrees = (int)dTmp;
                iMinutes = (int)((dTmp - iDegrees) * 60);
                dSeconds = Math.Round(((dTmp - iDegrees) * 60 - iMinutes) * 60, 3, MidpointRounding.AwayFromZero);
            }
        }

        public int DegreesInDMS
        {
            get
            {
                return iDegrees;
            }
            set
            {
                iDegrees = value % 360;
            }
        }

        public int MinutesInDMS
        {
            get
            {
                return iMinutes;
            }
            set
            {
                // Each DMS setter wraps by its own modulus without carrying, e.g. minutes set to
                // 75 become 15.
                iMinutes = value % 60;
            }
        }

        public decimal SecondsInDMS
        {
            get
            {
                return dSeconds;
            }
            set
            {
                dSeconds = value % 60;
            }
        }

        /// <summary>
        /// 緯度経度情報が全て設定されているかを返します。
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (this.iDegrees == int.MinValue || this.iMinutes == int.MinValue || this.dSeconds == decimal.MinValue)
                    return false;
                return true;
            }
        }
    }
}
