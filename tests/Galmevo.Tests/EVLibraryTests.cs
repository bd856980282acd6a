using System;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Coordinates;
using Xunit;

namespace Galmevo.Tests
{
    public class EVLibraryTests
    {
        [Fact]
        public void LatitudeLongitudeToUtmAndBack()
        {
            // Perth, zone 50 south.
            var utm = new EVUTMCalc(50, false);
            utm.GeoToUTM(-31.9523, 115.8613, out double easting, out double northing);
            Assert.InRange(easting, 391000, 393000);
            Assert.InRange(northing, 6464000, 6466000);

            utm.UtmToGeo(easting, northing, out double lat, out double lon);
            Assert.Equal(-31.9523, lat, 5);
            Assert.Equal(115.8613, lon, 5);
        }

        [Fact]
        public void UtmOfTheCentralMeridianOnTheEquatorIsTheFalseOrigin()
        {
            var utm = new EVUTMCalc(31, true);
            utm.GeoToUTM(0.0, 3.0, out double easting, out double northing);
            Assert.Equal(500000.0, easting, 3);
            Assert.Equal(0.0, northing, 3);
        }

        [Fact]
        public void PolylineOffsetToTheRightKeepsTheDistance()
        {
            // An L: east 10 m, then north 10 m; its right side is south, then east.
            var line = new EVPolyline(false, new[] { new T3DVector(0, 0, 5), new T3DVector(10, 0, 5), new T3DVector(10, 10, 5) });
            EVPolyline offset = PolylineOffset.CreateLine(line, 2, true);

            Assert.NotNull(offset);
            Assert.False(offset.Closed);
            Assert.True(offset.CoordsList.Count >= 2);
            var probe = new T3DVector();
            foreach (T3DVector p in offset.CoordsList)
            {
                double d1 = EVGeometricAlgor.FindClosestApproachSegment(p, line.CoordsList[0], line.CoordsList[1], probe, out _);
                double d2 = EVGeometricAlgor.FindClosestApproachSegment(p, line.CoordsList[1], line.CoordsList[2], probe, out _);
                Assert.True(Math.Min(d1, d2) > 1.9);
                // On the line 2 m south of the first leg or 2 m east of the second (mitred corner at 12, -2).
                Assert.True(Math.Abs(p.Y + 2) < 0.01 || Math.Abs(p.X - 12) < 0.01, p.ToString());
                Assert.Equal(5, p.Z, 6);
                // Right of the line: below the first leg or east of the second.
                Assert.True(p.Y < 0 || p.X > 10);
            }
        }
    }
}
