/*
 * Checks how touchdowns are graded from runway length and vertical speed, the only inputs Evaluate
 * fills in. The distance grade depends on both the first and the last touchdown and on the
 * runway's length class. Vertical speed has fixed bands, and the total grade combines the two.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Xunit;

namespace VpDataProxy.Tests
{
    public class LandingRatingTests
    {
        static LandingEval Evaluate(double length, double vspeed, params double[] dists)
        {
            return LandingAnalyzer.EvaluateTouchDown(new LangingStatus
            {
                Rwy = new Runway { Length = length },
                Touchdowns = dists.Select(d => new TouchdownStatus { dist_from_thd = d, vertical_speed = vspeed }).ToList(),
            });
        }

        [Fact]
        public void EvaluateTouchDown_RatesAndSerialisesAsJson()
        {
            var eval = Evaluate(3000, -200, 420);

            var json = new MemoryStream();
            new DataContractJsonSerializer(typeof(LandingEval)).WriteObject(json, eval);

            Assert.Equal("{\"distance_eval\":\"PERFECT\",\"total_eval\":\"PERFECT\",\"vs_rate_eval\":\"GOOD\"}",
                Encoding.UTF8.GetString(json.ToArray()));
        }

        [Theory]
        [InlineData(3000, 420, 420, "PERFECT")]
        [InlineData(3000, 420, 500, "GOOD")]
        [InlineData(3000, 200, 200, "SHORT")]
        [InlineData(3000, 650, 650, "LONG")]
        [InlineData(3000, 160, 160, "DANGER")]
        [InlineData(3000, 800, 800, "DANGER")]
        [InlineData(3000, -5, 420, "ACCIDENT")]
        [InlineData(2000, 320, 320, "PERFECT")]
        [InlineData(1300, 395, 395, "GOOD")]
        [InlineData(1000, 160, 160, "PERFECT")]
        public void EvaluateTouchDown_DistanceBandsByRunwayType(double length, double first, double last, string expected)
        {
            // The last touchdown counts: 420 then 500 drops PERFECT to GOOD, while a first
            // touchdown 5 m before the threshold is ACCIDENT. The bands follow the length class,
            // so 160 m is DANGER on 3000 m but PERFECT on 1000 m, near that class's 173 m aiming
            // point.
            Assert.Equal(expected, Evaluate(length, -200, first, last).Distance);
        }

        [Theory]
        [InlineData(-50, "NO SHOCK")]
        [InlineData(-150, "SOFT")]
        [InlineData(-280, "GOOD")]
        [InlineData(-360, "FIRM")]
        [InlineData(-500, "HARD")]
        [InlineData(-600, "INSPECTION REQUIRED")]
        [InlineData(-601, "ACCIDENT")]
        public void EvaluateTouchDown_VerticalSpeedBands(double vspeed, string expected)
        {
            // −600 is still INSPECTION REQUIRED and −601 is ACCIDENT; the strings use spaces where
            // the enum names use underscores.
            Assert.Equal(expected, Evaluate(3000, vspeed, 420).VsRate);
        }

        [Theory]
        [InlineData(-5, -100, "ACCIDENT")]
        [InlineData(420, -700, "ACCIDENT")]
        [InlineData(420, -550, "INSPECTION REQUIRED")]
        [InlineData(100, -400, "DEVASTATING")]
        [InlineData(100, -200, "BAD")]
        [InlineData(200, -400, "BAD")]
        [InlineData(420, -400, "NO GOOD")]
        [InlineData(650, -200, "NO GOOD")]
        [InlineData(420, -100, "PERFECT")]
        [InlineData(420, -300, "NICE")]
        [InlineData(500, -100, "NICE")]
        [InlineData(500, -300, "GOOD")]
        public void EvaluateTouchDown_TotalCombinesDistanceAndVerticalSpeed(double dist, double vspeed, string expected)
        {
            // Either part can decide the grade alone: a touchdown before the threshold is ACCIDENT
            // even at −100, and −700 is ACCIDENT at a good distance. 420 m scores PERFECT at −100
            // but NICE at −300.
            Assert.Equal(expected, Evaluate(3000, vspeed, dist).Total);
        }
    }
}
