/*
 * Checks how the runway data is read: airports and runway rows from r5.csv, threshold offsets that
 * move each threshold, overrides from thd_offsets.json, the parsing of one CSV row, and the length
 * classes. ThresholdShift measures how far a threshold moved, as the distance from its position
 * before the offset to its position after.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VpDataProxy.Tests
{
    public class RunwayDatabaseTests
    {
        /// <summary>
        /// The data files must sit in a data folder under the test run's base directory.
        /// </summary>
        internal static string DataDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        static double ThresholdShift(Runway rwy)
        {
            var raw = new GeoCoord((decimal)rwy.LatLonBeforeOffset[0], (decimal)rwy.LatLonBeforeOffset[1]);
            var thd = new GeoCoord((decimal)rwy.LatLon[0], (decimal)rwy.LatLon[1]);
            return (double)GeoOperator.HdgAndDistanceByTwoPoints(raw, thd).Meter;
        }

        [Fact]
        public void ReadRwyJson_ReadsAirportsAndMovesThresholds()
        {
            var airports = LandingAnalyzer.ReadRwyJson(DataDir);

            Assert.Equal(new[] { "RJTT", "RJOO" }, airports.Select(a => a.Icao));
            var rjtt = airports[0].Rwys;
            Assert.Equal(new[] { "34L", "16R", "34R", "16L" }, rjtt.Select(r => r.Designator));
            Assert.Equal(337, rjtt[0].TrueBearing);
            Assert.Equal(RunwayType.LONG, rjtt[0].RunwayType);
            Assert.Equal(60, ThresholdShift(rjtt[0]), 1);      // thd_offsets.json
            // CSV offsets are in feet, so 1150 ft is 350.52 m.
            Assert.Equal(1150 * 0.3048, ThresholdShift(rjtt[3]), 1); // r5.csv
            Assert.Equal(0, ThresholdShift(rjtt[1]), 1);
        }

        [Fact]
        public void ParseRwy_SuffixCodesAndBearingWrap()
        {
            // Builds a CSV row with the runway code, heading and variation in the second, sixth
            // and tenth fields and the other fields fixed.
            Func<string, string, string, Runway> parse = (code, hdg, var) =>
                LandingAnalyzer.ParseRwy(("RJTT," + code + ",35.5,139.8,0," + hdg + ",9843,0,0," + var + ",0,0,0").Split(','));

            // The code's last digit names the side (1 L, 2 R, 3 C, 0 none), and the digits before
            // it give a two-digit runway number.
            Assert.Equal("34L", parse("0341", "344", "-7").Designator);
            Assert.Equal("16R", parse("0162", "164", "-7").Designator);
            Assert.Equal("04C", parse("0043", "44", "-7").Designator);
            Assert.Equal("22", parse("0220", "224", "-7").Designator);
            // The true bearing is heading plus variation, wrapped into 0–360: 355 + 10 = 5 and 5 −
            // 10 = 355.
            Assert.Equal(5, parse("0010", "355", "10").TrueBearing);
            Assert.Equal(355, parse("0360", "5", "-10").TrueBearing);
        }

        [Fact]
        public void RunwayType_BandsByLengthInMetres()
        {
            Func<double, Runway> rwy = len => new Runway { Length = len };

            // Length is in metres, and each class starts at its lower bound: 2400, 1500 or 1200.
            Assert.Equal(RunwayType.LONG, rwy(2400).RunwayType);
            Assert.Equal(RunwayType.MEDIUM, rwy(2399.9).RunwayType);
            Assert.Equal(RunwayType.MEDIUM, rwy(1500).RunwayType);
            Assert.Equal(RunwayType.SHORT, rwy(1499.9).RunwayType);
            Assert.Equal(RunwayType.SHORT, rwy(1200).RunwayType);
            Assert.Equal(RunwayType.MINI, rwy(1199.9).RunwayType);
            Assert.Equal(430, rwy(2400).AimingPoint);
            Assert.Equal(330, rwy(1200).AimingPoint);
            Assert.Equal(173, rwy(1000).AimingPoint);
        }

        [Fact]
        public void ReadRwyJson_JsonOffsetReplacesCsvOffset_MatchedIgnoringCase()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                // Both rows carry a CSV offset of 500 ft in their last field.
                File.WriteAllText(Path.Combine(dir, "r5.csv"),
                    "RJTT,0341,35.5,139.8,0,344,9843,0,0,-7,0,0,500\nRJTT,0162,35.52,139.79,0,164,9843,0,0,-7,0,0,500\n");
                // The JSON's lower-case ICAO and designator must still match 34L. Its 04 entry has
                // no runway, and its ZZZZ entry names an airport that is not in the CSV.
                File.WriteAllText(Path.Combine(dir, "thd_offsets.json"),
                    "[{\"icao\":\"rjtt\",\"rwys\":[{\"designator\":\"34l\",\"threshold_offset\":60},{\"designator\":\"04\",\"threshold_offset\":9}]}," +
                    "{\"icao\":\"ZZZZ\",\"rwys\":[{\"designator\":\"16R\",\"threshold_offset\":9}]}]");

                var rwys = LandingAnalyzer.ReadRwyJson(dir).Single().Rwys;

                // The JSON's 60 m replaces the CSV's 152.4 m rather than adding to it. 16R keeps
                // its CSV offset because the ZZZZ entry belongs to another airport.
                Assert.Equal(60, ThresholdShift(rwys[0]), 1);
                Assert.Equal(500 * 0.3048, ThresholdShift(rwys[1]), 1);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
