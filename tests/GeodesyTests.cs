/*
 * Checks the geodesy helpers against each other: moving from a point by heading and distance, then
 * solving back between the two points, and comparing magnetic with true headings and the degree,
 * DMS and radian forms of a latitude. Distances go in as nautical miles and come out in metres, so
 * 10 NM must read back as 18520 m.
 */
using System;
using Xunit;

namespace VpDataProxy.Tests
{
    public class GeodesyTests
    {
        [Fact]
        public void DirectAndInverseSolutionsAgree()
        {
            var start = new GeoCoord(35.5m, 139.8m, -7);

            var dest = start.ToTrueHdgDist(60, 10);
            var back = GeoOperator.HdgAndDistanceByTwoPoints(start, dest);
            Assert.Equal(18520, (double)back.Meter, 1);
            Assert.Equal(60, (double)back.TrueHDG, 4);
            Assert.Equal(0, dest.MagVar);

            // Here magnetic is true plus the variation, 60 + (−7) = 53, so moving 53° magnetic
            // from a point with variation −7 must land on the same spot as moving 60° true.
            var magDest = start.ToMagHdgDist((double)new HdgAndDist(60, 10) { MagVar = start.MagVar }.MagHDG, 10);
            Assert.Equal(dest.Latitude.Degrees, magDest.Latitude.Degrees);
            Assert.Equal(dest.Longitude.Degrees, magDest.Longitude.Degrees);
            Assert.Equal(-7, magDest.MagVar);
            // The third argument replaces the point's variation, so 70 − 10 gives 60° true, the
            // same track as before.
            Assert.Equal(dest.Longitude.Degrees, start.ToMagHdgDist(70, 10, 10).Longitude.Degrees);

            var west = GeoOperator.HdgAndDistanceByTwoPoints(dest, start);
            // A geodesic's heading changes along its way, so the bearing back is near 240 but not
            // exactly 60 + 180.
            Assert.InRange((double)west.TrueHDG, 240, 241);
        }

        [Fact]
        public void LatLon_DegreesMinutesSecondsAndRadians()
        {
            // 0.5125° is 30.75′, which is 30′ 45″, and 35.5125° is about 0.6198 rad.
            var lat = new LatLon(35.5125m);
            Assert.Equal(new object[] { 35, 30, 45.000m }, new object[] { lat.DegreesInDMS, lat.MinutesInDMS, lat.SecondsInDMS });
            Assert.Equal(0.6198, (double)lat.Radian, 4);

            var south = new LatLon(-33.75m);
            Assert.Equal(-33.75m, south.Degrees);
            // The minutes carry the sign of a southern latitude.
            Assert.Equal(-45, south.MinutesInDMS);
            Assert.Equal(1.5m, new LatLon(361.5m).Degrees);

            Assert.False(new LatLon().IsValid);
            Assert.True(new LatLon(1, 2, 3).IsValid);
        }

        [Fact]
        public void HdgAndDist_MagneticHeadingNeedsVariation()
        {
            var magnetic = new HdgAndDist(100, 7, 0.5m);
            // Magnetic 100 with variation 7 gives true 93, and 0.5 NM is 926 m.
            Assert.Equal(93, magnetic.TrueHDG);
            Assert.Equal(100, magnetic.MagHDG);
            Assert.Equal(926, magnetic.Meter);

            var trueOnly = new HdgAndDist(93, 0.5m);
            Assert.False(trueOnly.IsMagHdgAvbl);
            Assert.Throws<InvalidOperationException>(() => trueOnly.MagHDG);
            trueOnly.SetMagHDG(100, 7);
            Assert.Equal(100, trueOnly.MagHDG);
        }

        [Fact]
        public void CoincidentPointsGiveZeroDistanceAndHeading()
        {
            var p = new GeoCoord(35.5m, 139.8m);
            var result = GeoOperator.HdgAndDistanceByTwoPoints(p, new GeoCoord(35.5m, 139.8m));

            Assert.Equal(0, result.Meter);
            Assert.Equal(0, result.TrueHDG);
        }
    }
}
