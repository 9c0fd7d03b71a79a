/*
 * Builds airport and runway threshold data from r5.csv, corrected by thd_offsets.json, and scores
 * landings from recorded aircraft samples. AnalysisFlightData finds each air-to-ground transition
 * in the sample queue and picks the runway from the first one with GetLangingRunway. It then uses
 * CalcTouchDownOffset to project every touchdown into that runway's frame, which is built from the
 * threshold coordinate and the true bearing, and also finds the sample nearest the threshold.
 * EvaluateTouchDown grades the resulting LangingStatus. All methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using Vatsim.Vpilot.Plugins;

namespace VpDataProxy
{
    /// <summary>
    /// 着陸の解析に関連する機能を提供します
    /// </summary>
    public class LandingAnalyzer
    {
        /// <summary>
        /// Builds one Runway from a split r5.csv line. Characters 1–2 of line[1] give the number
        /// and character 3 the side (1 L, 2 R, 3 C, any other none), e.g. "X341" gives "34L".
        /// line[2] and line[3] are decimal-degree latitude and longitude, line[5] plus line[9] the
        /// true bearing, and line[6] and line[12] the length and threshold offset in feet. The line
        /// needs at least 13 fields.
        /// </summary>
        public static Runway ParseRwy(string[] line)
        {
            var rwyDesignator = line[1].Substring(1, 2);
            var rwyPosture = line[1].Substring(3, 1);
            if (rwyPosture == "1")
            {
                rwyDesignator += "L";
            }
            else if (rwyPosture == "2")
            {
                rwyDesignator += "R";
            }
            else if (rwyPosture == "3")
            {
                rwyDesignator += "C";
            }
            decimal[] latLon = { decimal.Parse(line[2]), decimal.Parse(line[3]) };

            // One correction brings the sum into [0, 360) for sums from -360 up to 720, e.g. 355 +
            // 8 = 363 becomes 3.
            double trueBearing = double.Parse(line[5]) + double.Parse(line[9]);
            if (trueBearing >= 360)
            {
                trueBearing -= 360;
            }
            else if (trueBearing < 0)
            {
                trueBearing += 360;
            }
            // Converts feet to meters; the offset is then passed in nautical miles because
            // ToTrueHdgDist multiplies by 1852 again.
            double length = double.Parse(line[6]) * 0.3048;
            double thrOffset = double.Parse(line[12]) * 0.3048;
            GeoCoord startPoint = new GeoCoord(latLon[0], latLon[1]);
            // Moves the raw CSV point along the runway bearing by the threshold offset to get the
            // threshold used in the analysis.
            GeoCoord destPoint = startPoint.ToTrueHdgDist(trueBearing, thrOffset / 1852);
            Runway rwy = new Runway();
            rwy.Designator = rwyDesignator;
            rwy.LatLon = new double[] { (double)destPoint.Latitude.Degrees, (double)destPoint.Longitude.Degrees };
            // Keeps the unshifted point so that ReadRwyJson can recompute the threshold from it
            // instead of shifting it twice.
            rwy.LatLonBeforeOffset = new double[] { (double)latLon[0], (double)latLon[1] };
            rwy.Length = length;
            rwy.TrueBearing = trueBearing;
            return rwy;
        }

        /// <summary>
        /// r5.csvとthd_offsets.jsonから空港滑走路情報を読み込む
        /// </summary>
        /// <returns></returns>
        public static IList<Airport> ReadRwyJson(string fileDirectory)
        {
            List<Airport> airports = new List<Airport>();
            try
            {
                // Consecutive lines with the same ICAO are grouped into one Airport; an ICAO that
                // reappears after a different one starts another Airport entry.
                using (StreamReader sr = new StreamReader(Path.Combine(fileDirectory, "r5.csv")))
                {
                    Airport airport = null;

                    // The first line is read before the loop so that airport is non-null when the
                    // loop compares codes; an empty file yields no airports, but the JSON file is
                    // still read.
                    if (!sr.EndOfStream)
                    {
                        var line = sr.ReadLine().Split(',');
                        airport = new Airport { Icao = line[0], Rwys = new List<Runway>() };
                        airport.Rwys.Add(ParseRwy(line));
                        airports.Add(airport);
                    }

                    while (!sr.EndOfStream)
                    {
                        var line = sr.ReadLine().Split(',');
                        if (line[0] != airport.Icao)
                        {
                            airport = new Airport { Icao = line[0], Rwys = new List<Runway>() };
                            airports.Add(airport);
                        }
                        airport.Rwys.Add(ParseRwy(line));
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from reading or parsing either file reach the caller unchanged.
                throw;
            }

            try
            {
                // The JSON file is read as UTF-8 text and deserialized as a list of ThdAirport; a
                // missing file throws.
                using (var mse = new MemoryStream(Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(fileDirectory, "thd_offsets.json"), Encoding.UTF8))))
                {
                    mse.Position = 0;
                    var thdAps = (IList<ThdAirport>)(new DataContractJsonSerializer(typeof(IList<ThdAirport>)).ReadObject(mse));
                    foreach (var thdAp in thdAps)
                    {
                        // ICAO codes and designators are matched regardless of case, taking the
                        // first match; JSON entries with no match are ignored.
                        Airport targetAp = airports.Where((a) => { return a.Icao.ToUpper() == thdAp.Icao.ToUpper(); }).FirstOrDefault();
                        if (targetAp != null)
                        {
                            foreach (var rwy in thdAp.Rwys)
                            {
                                Runway targetRwy = targetAp.Rwys.Where((r) => { return r.Designator.ToUpper() == rwy.Designator.ToUpper(); }).FirstOrDefault();
                                if (targetRwy != null)
                                {
                                    // Recomputes the threshold from the unshifted CSV point using
                                    // the JSON offset in meters, so that offset replaces the CSV
                                    // offset and does not add to it; only LatLon changes.
                                    GeoCoord dest = new GeoCoord(
                                        (decimal)targetRwy.LatLonBeforeOffset[0],
                                        (decimal)targetRwy.LatLonBeforeOffset[1]
                                        ).ToTrueHdgDist(targetRwy.TrueBearing, rwy.ThresholdOffset / 1852);
                                    targetRwy.LatLon = new double[] { (double)dest.Latitude.Degrees, (double)dest.Longitude.Degrees };
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return airports;
        }

        /// <summary>
        /// 直近のタッチダウンを分析してLangingStatusを返します
        /// </summary>
        /// <param name="latestStateQueue"></param>
        /// <param name="airpots"></param>
        /// <returns></returns>
        public static LangingStatus AnalysisFlightData(Queue<PlaneStatus> latestStateQueue, IList<Airport> airpots)
        {
            List<PlaneStatus> tds = new List<PlaneStatus>();
            var data = latestStateQueue.ToArray();
            // Checks each pair of consecutive samples. When the earlier one is airborne and the
            // later one is on the ground, the earlier (last airborne) sample is kept, so a bounce
            // yields several entries. For example, ongnd false, true, false, true keeps samples 0
            // and 2.
            for (int i = 1; i < data.Length; i++)
            {
                if (!data[i - 1].ongnd && data[i].ongnd)
                {
                    tds.Add(data[i - 1]);
                }
            }
            // tds[0] is the first touchdown, and it alone decides the runway. This needs at least
            // one air-to-ground transition in the queue. If no runway matches, it returns null.
            var landingStatus = GetLangingRunway(airpots, tds[0]);
            if (landingStatus == null)
            {
                return null;
            }
            // Offsets for every touchdown, in queue order, are measured against the runway chosen
            // from the first touchdown; EvaluateTouchDown relies on this order for First and Last.
            landingStatus.Touchdowns = FillTouchdownOffsets(landingStatus, tds);
            // Scans the whole queue again, not only the touchdowns; ThdStatus is null when no
            // sample comes within 20 m of the threshold.
            landingStatus.ThdStatus = RetrieveStatusOverThd(latestStateQueue.ToArray(), landingStatus.Rwy);
            return landingStatus;
        }

        /// <summary>
        /// Returns the first runway, in airport and runway order, that passes the three tests below
        /// for the given sample, or null if none does.
        /// </summary>
        public static LangingStatus GetLangingRunway(IList<Airport> airpots, PlaneStatus tdInfo)
        {
            GeoCoord tdCoord = new GeoCoord(Convert.ToDecimal(tdInfo.latitude), Convert.ToDecimal(tdInfo.longitude));

            foreach (var ap in airpots)
            {
                foreach (var rwy in ap.Rwys)
                {
                    GeoCoord thd = new GeoCoord(Convert.ToDecimal(rwy.LatLon[0]), Convert.ToDecimal(rwy.LatLon[1]));
                    HdgAndDist aimHdg = new HdgAndDist(Convert.ToDecimal(rwy.TrueBearing), rwy.AimingPoint);
                    // aimHdg carries the aiming point as its distance, but only x_offset and
                    // dist_from_thd are tested, so only its bearing matters. dist_from_thd is
                    // signed, so the absolute test also accepts points up to one runway length
                    // before the threshold.
                    var touchdown = CalcTouchDownOffset(thd, aimHdg, tdCoord);

                    // X方向の横ズレ距離が100m未満かつ
                    // タッチダウンした滑走路の距離以内にタッチダウンしており、
                    // 機首方位と滑走路が向いている方向の差が20度未満の場合は、この滑走路に着陸したと判定する。
                    if (Math.Abs(touchdown.x_offset) < 100
                        && Math.Abs(touchdown.dist_from_thd) < rwy.Length
                        )
                    {
                        // Folds the difference into 0..180. Runway 10 with heading 355 gives -345,
                        // then 15, which matches; runway 350 with heading 10 gives 340, then 20,
                        // which does not.
                        double hdg = rwy.TrueBearing - tdInfo.heading;
                        if (hdg < 0)
                        {
                            hdg += 360;
                        }
                        if (hdg > 180)
                        {
                            hdg = 360 - hdg;
                        }
                        if (hdg < 20)
                        {
                            return new LangingStatus()
                            {
                                Icao = ap.Icao,
                                Rwy = rwy,
                            };
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the sample nearest the threshold if it is strictly under 20 m away, otherwise
        /// null; on equal distances the earlier sample stays.
        /// </summary>
        public static PlaneStatus RetrieveStatusOverThd(PlaneStatus[] data, Runway rwy)
        {
            GeoCoord thd = new GeoCoord(Convert.ToDecimal(rwy.LatLon[0]), Convert.ToDecimal(rwy.LatLon[1]));
            HdgAndDist aimHdg = new HdgAndDist(Convert.ToDecimal(rwy.TrueBearing), rwy.AimingPoint / 1852);

            PlaneStatus planeStatus = null;
            double minLeng = 20;
            foreach (var d in data)
            {
                GeoCoord tdCoord = new GeoCoord(Convert.ToDecimal(d.latitude), Convert.ToDecimal(d.longitude));
                // The two offsets are the legs of the threshold-to-sample distance in the runway
                // frame, so this equals that geodesic distance.
                var leng = Math.Sqrt(Math.Pow(CalcTouchDownOffset(thd, aimHdg, tdCoord).x_offset, 2) + Math.Pow(CalcTouchDownOffset(thd, aimHdg, tdCoord).dist_from_thd, 2));
                if (leng < minLeng)
                {
                    minLeng = leng;
                    planeStatus = d;
                }
            }
            return planeStatus;
        }

        /// <summary>
        /// タッチダウンのオフセット算出
        /// </summary>
        /// <param name="ldgStatus"></param>
        /// <param name="tds"></param>
        /// <returns></returns>
        public static List<TouchdownStatus> FillTouchdownOffsets(LangingStatus ldgStatus, List<PlaneStatus> tds)
        {
            GeoCoord thd = new GeoCoord(Convert.ToDecimal(ldgStatus.Rwy.LatLon[0]), Convert.ToDecimal(ldgStatus.Rwy.LatLon[1]));
            // The aiming point in meters is passed as nautical miles divided by 1852, so aim.Meter
            // is back in meters and y_offset is measured from it, e.g. 430 m on a LONG runway.
            HdgAndDist aimHdg = new HdgAndDist(Convert.ToDecimal(ldgStatus.Rwy.TrueBearing), ldgStatus.Rwy.AimingPoint / 1852);

            List<TouchdownStatus> tdOffsets = new List<TouchdownStatus>();
            foreach (var td in tds)
            {
                GeoCoord tdCoord = new GeoCoord(Convert.ToDecimal(td.latitude), Convert.ToDecimal(td.longitude));
                var tdOfst = CalcTouchDownOffset(thd, aimHdg, tdCoord);
                // Each touchdown keeps the vertical speed of its last airborne sample, which
                // MaxVSpeed reads later.
                tdOfst.vertical_speed = td.vspeed;
                tdOffsets.Add(tdOfst);
            }
            return tdOffsets;
        }

        /// <summary>
        /// タッチダウン時の滑走路長軸線に対してのオフセット値を算出
        /// </summary>
        /// <param name="thd"></param>
        /// <param name="aim"></param>
        /// <param name="td"></param>
        public static TouchdownStatus CalcTouchDownOffset(GeoCoord thd, HdgAndDist aim, GeoCoord td)
        {
            // Splits the bearing and distance from threshold to point into an along-track part
            // (dist_from_thd, negative before the threshold) and a cross-track part (x_offset,
            // positive to the right of the runway direction). The steps reduce to the angle aim
            // minus bearing, shifted by 360 only when 90 - aim was negative, which leaves sine and
            // cosine unchanged.
            HdgAndDist td_thd = GeoOperator.HdgAndDistanceByTwoPoints(thd, td);
            decimal diffHdg = 90 - aim.TrueHDG;
            diffHdg = diffHdg < 0 ? diffHdg + 360 : diffHdg;
            decimal calcHdg = td_thd.TrueHDG + diffHdg;
            calcHdg = -calcHdg + 90;

            // Example: runway 90° and a point at bearing 100°, 1000 m away, give calcHdg -10°, so
            // x_offset ≈ 173.6 m and dist_from_thd ≈ 984.8 m.
            TouchdownStatus offset = new TouchdownStatus()
            {
                x_offset = -1 * Decimal.ToDouble(td_thd.Meter) * Math.Sin(Decimal.ToDouble(calcHdg / 180) * Math.PI),
                dist_from_thd = Decimal.ToDouble(td_thd.Meter) * Math.Cos(Decimal.ToDouble(calcHdg / 180) * Math.PI),
            };

            // y_offset is positive past the aiming point carried in aim and negative short of it.
            offset.y_offset = offset.dist_from_thd - Decimal.ToDouble(aim.Meter);
            return offset;
        }

        /// <summary>
        /// ランディング情報を評価して
        /// LandingEvalを返します
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static LandingEval EvaluateTouchDown(LangingStatus status)
        {
            DistanceEval resultDist = DistanceEval.PERFECT;

            // The limits are distances from the threshold in meters; these initial values apply to
            // LONG runways through the default branch.
            double perfectLimit = 400;
            double perfectMaxLimit = 460;
            double desireLimit = 300;
            double desireMaxLimit = 600;
            double shortLimit = 170;
            double danger = 780;
            switch (status.Rwy.RunwayType)
            {
                case RunwayType.MEDIUM:
                    perfectLimit = 300;
                    perfectMaxLimit = 360;
                    desireLimit = 200;
                    desireMaxLimit = 470;
                    shortLimit = 150;
                    danger = 600;
                    break;
                case RunwayType.SHORT:
                    perfectLimit = 300;
                    perfectMaxLimit = 360;
                    desireLimit = 190;
                    desireMaxLimit = 400;
                    shortLimit = 150;
                    danger = 480;
                    break;
                case RunwayType.MINI:
                    perfectLimit = 150;
                    perfectMaxLimit = 195;
                    desireLimit = 130;
                    desireMaxLimit = 240;
                    shortLimit = 100;
                    danger = 325;
                    break;
                default:
                    break;
            }

            // Touchdowns must hold at least one entry or First throws; with a single touchdown
            // both values are the same.
            var offsetFirst = status.Touchdowns.First().dist_from_thd;
            var offsetLast = status.Touchdowns.Last().dist_from_thd;
            // Bands are tested in order, so each one excludes those above it. For LONG runways,
            // first 420 and last 450 give PERFECT, 320 and 500 give GOOD, 200 and 300 give SHORT,
            // and 350 and 700 give LONG, since only a last touchdown past 600 and up to 780
            // reaches that branch. A touchdown before the threshold gives ACCIDENT.
            if (offsetFirst < 0)
            {
                resultDist = DistanceEval.ACCIDENT;
            }
            else if (offsetFirst >= perfectLimit && offsetLast <= perfectMaxLimit)
            {
                resultDist = DistanceEval.PERFECT;
            }
            else if (offsetFirst >= desireLimit && offsetLast <= desireMaxLimit)
            {
                resultDist = DistanceEval.GOOD;
            }
            else if (offsetFirst >= shortLimit && offsetLast < desireMaxLimit)
            {
                resultDist = DistanceEval.SHORT;
            }
            else if (offsetFirst > desireLimit && offsetLast <= danger)
            {
                resultDist = DistanceEval.LONG;
            }
            else
            {
                resultDist = DistanceEval.DANGER;
            }


            VsRateEval resultVs = VsRateEval.NO_SHOCK;
            // MaxVSpeed is the most negative touchdown vertical speed, so the bands run from
            // gentle to severe, e.g. -320 is FIRM and -550 is INSPECTION_REQUIRED.
            if (status.MaxVSpeed >= -50)
            {
                resultVs = VsRateEval.NO_SHOCK;
            }
            else if (status.MaxVSpeed >= -150)
            {
                resultVs = VsRateEval.SOFT;
            }
            else if (status.MaxVSpeed >= -280)
            {
                resultVs = VsRateEval.GOOD;
            }
            else if (status.MaxVSpeed >= -360)
            {
                resultVs = VsRateEval.FIRM;
            }
            else if (status.MaxVSpeed >= -500)
            {
                resultVs = VsRateEval.HARD;
            }
            else if (status.MaxVSpeed >= -600)
            {
                resultVs = VsRateEval.INSPECTION_REQUIRED;
            }
            else
            {
                resultVs = VsRateEval.ACCIDENT;
            }

            TotalEval resultTotal = TotalEval.PERFECT;
            // Earlier rules win. ACCIDENT from either grade comes first, then inspection, then
            // DANGER, then HARD or an off-target distance, and only then the good outcomes. For
            // example, PERFECT distance with FIRM gives NICE, and GOOD distance with a GOOD rate
            // falls through to GOOD.
            if (resultDist == DistanceEval.ACCIDENT || resultVs == VsRateEval.ACCIDENT)
            {
                resultTotal = TotalEval.ACCIDENT;
            }
            else if (resultVs == VsRateEval.INSPECTION_REQUIRED)
            {
                resultTotal = TotalEval.INSPECTION_REQUIRED;
            }
            else if (resultDist == DistanceEval.DANGER && resultVs == VsRateEval.HARD)
            {
                resultTotal = TotalEval.DEVASTATING;
            }
            else if (resultDist == DistanceEval.DANGER)
            {
                resultTotal = TotalEval.BAD;
            }
            else if (resultVs == VsRateEval.HARD && (resultDist == DistanceEval.SHORT || resultDist == DistanceEval.LONG))
            {
                resultTotal = TotalEval.BAD;
            }
            else if (resultVs == VsRateEval.HARD || resultDist == DistanceEval.SHORT || resultDist == DistanceEval.LONG)
            {
                resultTotal = TotalEval.NO_GOOD;
            }
            else if (resultDist == DistanceEval.PERFECT && (resultVs == VsRateEval.NO_SHOCK || resultVs == VsRateEval.SOFT || resultVs == VsRateEval.GOOD))
            {
                resultTotal = TotalEval.PERFECT;
            }
            else if (resultDist == DistanceEval.PERFECT && resultVs == VsRateEval.FIRM)
            {
                resultTotal = TotalEval.NICE;
            }
            else if ((resultDist == DistanceEval.GOOD && (resultVs == VsRateEval.NO_SHOCK || resultVs == VsRateEval.SOFT)))
            {
                resultTotal = TotalEval.NICE;
            }
            else
            {
                resultTotal = TotalEval.GOOD;
            }

            // Enum names become text with underscores replaced by spaces, e.g. "INSPECTION
            // REQUIRED".
            return new LandingEval
            {
                Distance = resultDist.ToString().Replace('_', ' '),
                VsRate = resultVs.ToString().Replace('_', ' '),
                Total = resultTotal.ToString().Replace('_', ' '),
            };
        }
    }
}
