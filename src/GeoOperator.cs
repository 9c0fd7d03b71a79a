/*
 * Solves the two basic geodesic problems on the WGS84 ellipsoid with Vincenty's iterative
 * formulae. DestinationByHdgAndDist finds the point reached from a start point along a true
 * bearing given in radians for a distance given in meters. HdgAndDistanceByTwoPoints finds the
 * distance and initial true bearing between two points. Both read and write coordinates through
 * LatLon.Radian, so values pass between decimal and double on entry and exit. The class holds no
 * state, and the three constants serve both methods.
 */
using System;

namespace VpDataProxy
{
    /// <summary>
    /// 地理空間上の座標操作に関する機能を提供します
    /// </summary>
    public class GeoOperator
    {
        /// <summary>
        /// WGS84楕円体の長軸
        /// </summary>
        private const double A_MAJ_SEMI_AXES = 6378137;

        /// <summary>
        /// WGS84楕円体の短軸
        /// </summary>
        private const double B_MIN_SEMI_AXES = 6356752.3142;

        /// <summary>
        /// WGS84楕円体の扁平率
        /// </summary>
        private const double F = 0.003352810678312405;

        /// <summary>
        /// 指定した座標から指定した距離と方向の地点の座標を返します
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="hdg">方位(rad)</param>
        /// <param name="distance">距離(m)</param>
        /// <returns></returns>
        public static GeoCoord DestinationByHdgAndDist(GeoCoord startPoint, double hdg, double distance)
        {
            double sinHdg = Math.Sin(hdg);
            double cosHdg = Math.Cos(hdg);

            // Reduced latitude of the start point, tan U1 = (1 - F) tan φ1; its cosine and sine
            // are derived from the tangent instead of by further trig calls.
            double tanU1 = (1 - F) * Math.Tan(Decimal.ToDouble(startPoint.Latitude.Radian));
            double cosU1 = 1 / Math.Sqrt((1 + tanU1 * tanU1));
            double sinU1 = tanU1 * cosU1;
            // sigma1 is the angular distance on the auxiliary sphere from the equator to the start
            // point, and alpha is the azimuth where the geodesic crosses the equator.
            double sigma1 = Math.Atan2(tanU1, cosHdg);
            double sinAlpha = cosU1 * sinHdg;
            double cosSqAlpha = 1 - sinAlpha * sinAlpha;
            // uSq and the series coefficients a and b depend only on the path's azimuth, so they
            // are computed once, outside the loop.
            double uSq = cosSqAlpha * (A_MAJ_SEMI_AXES * A_MAJ_SEMI_AXES - B_MIN_SEMI_AXES * B_MIN_SEMI_AXES) / (B_MIN_SEMI_AXES * B_MIN_SEMI_AXES);
            double a = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double b = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

            double sigma = distance / (B_MIN_SEMI_AXES * a);
            double sigmaP, c, cos2SigmaM, sinSigma, cosSigma, deltaSigma;
            // Refines sigma, the angular distance on the auxiliary sphere, until two successive
            // values differ by at most 1e-12 rad; the first guess leaves out the ellipsoid
            // correction deltaSigma.
            do
            {
                cos2SigmaM = Math.Cos(2.0 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma);
                cosSigma = Math.Cos(sigma);
                deltaSigma = b * sinSigma * (cos2SigmaM + b / 4 *
                              (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) -
                              b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = distance / (B_MIN_SEMI_AXES * a) + deltaSigma;
            } while (Math.Abs(sigma - sigmaP) > 1E-12);

            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosHdg;
            // A new GeoCoord has MagVar 0, and its parts are filled through the Radian setters,
            // which reduce degrees modulo 360.
            GeoCoord ret = new GeoCoord();
            ret.Latitude.Radian = (decimal)Math.Atan2(
                sinU1 * cosSigma + cosU1 * sinSigma * cosHdg,
                (1 - F) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinHdg, cosU1 * cosSigma - sinU1 * sinSigma * cosHdg);
            c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));
            double l = lambda - (1 - c) * F * sinAlpha *
                            (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            // The result is the start longitude plus the computed change, limited only by the
            // modulo 360 in the LatLon setter.
            ret.Longitude.Radian = startPoint.Longitude.Radian + (decimal)l;
            return ret;
        }

        /// <summary>
        /// 二点間の距離と、始点から終点に向かう方位を返します。
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public static HdgAndDist HdgAndDistanceByTwoPoints(GeoCoord startPoint, GeoCoord endPoint)
        {
            // L is the plain longitude difference, and lambda starts from it before the loop
            // refines it.
            double L = Decimal.ToDouble(endPoint.Longitude.Radian - startPoint.Longitude.Radian);
            double tanU1 = (1 - F) * Math.Tan(Decimal.ToDouble(startPoint.Latitude.Radian));
            double cosU1 = 1 / Math.Sqrt((1 + tanU1 * tanU1));
            double sinU1 = tanU1 * cosU1;
            double tanU2 = (1 - F) * Math.Tan(Decimal.ToDouble(endPoint.Latitude.Radian));
            double cosU2 = 1 / Math.Sqrt((1 + tanU2 * tanU2));
            double sinU2 = tanU2 * cosU2;

            double sinSigma, cosSigma, sigma, cosSqAlpha, cos2SigmaM, c;
            double sinLambda, cosLambda;
            double lambdaP;
            double lambda = L;
            int loopCnt = 100;

            //計算結果が収束しない場合があるので、ループカウンタを設定して、
            //計算回数が100回に達した場合は例外を送出する。
            do
            {
                sinLambda = Math.Sin(lambda);
                cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt(
                    (cosU2 * sinLambda) * (cosU2 * sinLambda) +
                    (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * (cosU1 * sinU2 - sinU1 * cosU2 * cosLambda));
                // Coincident points give sinSigma 0 and return zero distance and heading at once,
                // which also avoids dividing by sinSigma below.
                if (sinSigma == 0)
                {
                    return new HdgAndDist(0, 0);
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                // cosSqAlpha is 0 only for a geodesic along the equator, and cos2SigmaM is then
                // set to 0 instead of dividing by zero.
                cos2SigmaM = cosSqAlpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
                c = F / 16 * cosSqAlpha * (4 + F * (4 - 3 * cosSqAlpha));

                lambdaP = lambda;
                // lambda is the longitude difference on the auxiliary sphere, recomputed from L
                // until it changes by at most 1e-12.
                lambda = L + (1 - c) * F * sinAlpha *
                                (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - lambdaP) > 1E-12 && --loopCnt > 0);

            // loopCnt reaches 0 only when the 100th pass still has not converged; converging on
            // that pass leaves it at 1.
            if (loopCnt == 0)
            {
                throw new NotFiniteNumberException("計算結果が収束しません。");
            }

            double uSq = cosSqAlpha * (A_MAJ_SEMI_AXES * A_MAJ_SEMI_AXES - B_MIN_SEMI_AXES * B_MIN_SEMI_AXES) / (B_MIN_SEMI_AXES * B_MIN_SEMI_AXES);
            double a = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double b = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = b * sinSigma * (cos2SigmaM + b / 4 *
                                    (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) -
                                    b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            decimal s = (decimal)(B_MIN_SEMI_AXES * a * (sigma - deltaSigma));
            // atan2 yields (-π, π]; adding 2π to negatives puts the initial bearing in [0, 2π)
            // before conversion, e.g. -π/2 becomes 3π/2, which is 270°.
            double hdg = Math.Atan2(cosU2 * sinLambda,cosU1 * sinU2 - sinU1 * cosU2 * cosLambda);
            if (hdg < 0)
            {
                hdg += 2 * Math.PI;
            }
            // The result has no magnetic variation (decimal.MinValue), so its MagHDG throws; Meter
            // is stored as nautical miles.
            return new HdgAndDist(0, 0) { Meter = s, TrueHDG = (decimal)(hdg * 180 / Math.PI) };
        }
    }
}
