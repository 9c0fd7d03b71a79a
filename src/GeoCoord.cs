using System;

namespace VpDataProxy
{
    /// <summary>
    /// 緯度経度情報を保持
    /// </summary>
    public class GeoCoord
    {
        /// <summary>
        /// 空間を細切れに区切った数（円の外周を何本の線で近似するかを示す）
        /// </summary>
        private const int CIRCLE_VERTEX_NUM = 36;

        public GeoCoord()
        {
            Latitude = new LatLon();
            Longitude = new LatLon();
        }

        public GeoCoord(LatLon latitude, LatLon longitude, decimal magVar = 0)
        {
            Latitude = latitude;
            Longitude = longitude;
            MagVar = magVar;
        }

        /// <summary>
        /// 小数表示の十進緯度経度座標からGeoCoordを生成して返します。
        /// </summary>
        /// <param name="latitude">緯度（小数表示）</param>
        /// <param name="longitude">経度（小数表示）</param>
        public GeoCoord(decimal latitude, decimal longitude, decimal magVar = 0)
        {
            Latitude = new LatLon(latitude);
            Longitude = new LatLon(longitude);
            MagVar = magVar;
        }

        /// <summary>
        /// 緯度
        /// </summary>
        public LatLon Latitude { get; set; }

        /// <summary>
        /// 経度
        /// </summary>
        public LatLon Longitude { get; set; }

        /// <summary>
        /// 磁気偏角
        /// </summary>
        public decimal MagVar { get; set; }

        /// <summary>
        /// Turns a magnetic heading into true by subtracting the variation, as HdgAndDist does.
        /// When magVar is left at double.MinValue, the point's own MagVar is used. The result
        /// keeps this point's MagVar.
        /// </summary>
        public GeoCoord ToMagHdgDist(double hdg, double nauticalMiles, double magVar=double.MinValue)
        {
            if (magVar == double.MinValue)
            {
                magVar = Decimal.ToDouble(MagVar);
            }
            // The heading goes from degrees to radians and the distance from nautical miles to
            // metres, e.g. 2 NM becomes 3704 m.
            var dest = GeoOperator.DestinationByHdgAndDist(this, (hdg - magVar) * Math.PI / 180, nauticalMiles * 1852);
            dest.MagVar = MagVar;
            return dest;
        }

        /// <summary>
        /// Takes a true heading in degrees. The result is built by DestinationByHdgAndDist, so its
        /// MagVar is left at zero.
        /// </summary>
        public GeoCoord ToTrueHdgDist(double hdg,double nauticalMiles)
        {
            return GeoOperator.DestinationByHdgAndDist(this, hdg * Math.PI / 180, nauticalMiles * 1852);
        }
    }
}
