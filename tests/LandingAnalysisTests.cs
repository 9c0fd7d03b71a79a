/*
 * Checks how a queue of samples becomes a landing: the airport and runway, where each touchdown
 * was, and which sample crossed the threshold. Samples are placed relative to the threshold of
 * RJTT's runway 34L, so the expected distances can be read straight from the test.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace VpDataProxy.Tests
{
    public class LandingAnalysisTests
    {
        static readonly IList<Airport> Airports = LandingAnalyzer.ReadRwyJson(RunwayDatabaseTests.DataDir);
        static readonly Runway Rwy34L = Airports[0].Rwys[0];

        /// <summary>
        /// A sample at <paramref name="along"/> metres past the threshold of 34L and
        /// <paramref name="right"/> metres right of its centreline.
        /// </summary>
        static PlaneStatus At(double along, bool ongnd = false, double vspeed = 0, double heading = 337, double right = 0)
        {
            // The threshold is moved along the runway's true bearing and then 90° clockwise of it,
            // so a positive right lies right of the centreline and a negative along lies before
            // the threshold. Dividing by 1852 turns metres into nautical miles.
            var p = new GeoCoord((decimal)Rwy34L.LatLon[0], (decimal)Rwy34L.LatLon[1])
                .ToTrueHdgDist(Rwy34L.TrueBearing, along / 1852)
                .ToTrueHdgDist(Rwy34L.TrueBearing + 90, right / 1852);
            return new PlaneStatus
            {
                latitude = (double)p.Latitude.Degrees,
                longitude = (double)p.Longitude.Degrees,
                heading = heading,
                ongnd = ongnd,
                vspeed = vspeed,
            };
        }

        [Fact]
        public void AnalysisFlightData_FindsRunwayTouchdownAndThresholdSample()
        {
            var overThd = At(5, vspeed: -650);
            var queue = new Queue<PlaneStatus>(new[]
            {
                At(-1000, vspeed: -700), overThd, At(200, vspeed: -400),
                At(420, vspeed: -180, right: 3), At(500, true), At(900, true),
            });

            // The expected touchdown is the 420 m sample, the last airborne one before the first
            // on-ground sample at 500 m, and it supplies the offsets and vertical speed.
            var status = LandingAnalyzer.AnalysisFlightData(queue, Airports);

            Assert.Equal("RJTT", status.Icao);
            Assert.Equal("34L", status.Rwy.Designator);
            var td = Assert.Single(status.Touchdowns);
            Assert.Equal(420, td.dist_from_thd, 0);
            Assert.Equal(3, td.x_offset, 0);
            // y_offset is measured from the aiming point, 430 m on this long runway, so 420 gives
            // −10.
            Assert.Equal(420 - 430, td.y_offset, 0);
            Assert.Equal(-180, td.vertical_speed);
            Assert.Same(overThd, status.ThdStatus);

            // 150 m off the centreline finds no runway, so there is no status at all.
            var offRunway = new Queue<PlaneStatus>(new[] { At(300, right: 150), At(350, true, right: 150) });
            Assert.Null(LandingAnalyzer.AnalysisFlightData(offRunway, Airports));
        }

        [Fact]
        public void AnalysisFlightData_BounceGivesTwoTouchdowns()
        {
            var queue = new Queue<PlaneStatus>(new[]
            {
                At(300, vspeed: -450, right: -2), At(350, true), At(450, vspeed: 100), At(550, vspeed: -120, right: 6), At(600, true),
            });

            var status = LandingAnalyzer.AnalysisFlightData(queue, Airports);

            // Each change from air to ground counts: 300 before the ground sample at 350, then 550
            // before the ground sample at 600, after the aircraft is airborne again at 450.
            Assert.Equal(new[] { 300.0, 550.0 }, status.Touchdowns.Select(t => System.Math.Round(t.dist_from_thd)));
            // MaxVSpeed is the steeper of −450 and −120, and MaxXOffset is the larger of −2 and 6.
            Assert.Equal(-450, status.MaxVSpeed);
            Assert.Equal(6, status.MaxXOffset, 0);
            // No sample lies near the threshold here, since the first one is 300 m past it.
            Assert.Null(status.ThdStatus);
        }

        [Fact]
        public void GetLangingRunway_ChoosesByHeadingAndPosition()
        {
            // From the same point, a heading of 157 picks the opposite end, 10° off 337 still
            // picks 34L, and 27° off picks none.
            Assert.Equal("16R", LandingAnalyzer.GetLangingRunway(Airports, At(1000, heading: 157)).Rwy.Designator);
            Assert.Equal("34L", LandingAnalyzer.GetLangingRunway(Airports, At(1000, heading: 347)).Rwy.Designator);
            Assert.Null(LandingAnalyzer.GetLangingRunway(Airports, At(1000, heading: 310)));
            Assert.Null(LandingAnalyzer.GetLangingRunway(Airports, At(1000, right: 150)));
            Assert.Null(LandingAnalyzer.GetLangingRunway(Airports, At(3100)));
        }
    }
}
