using System;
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
    }
}
