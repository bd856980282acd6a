/*
 * Checks how ExplResource.InterpolateCpexData turns a table of CPEX records into one record for a
 * given Young's modulus, diameter and rock density. Each test builds the same four-record table at
 * YM 10 and 90 and diameters 100 and 300.
 */
using System.Collections.Generic;
using Galmevo.RMLibrary;
using Xunit;

namespace Galmevo.Tests
{
    public class SpmTests
    {
        private static CpexDataRec Rec(double ym, double diam, double vod)
        {
            return new CpexDataRec { YM = ym, Diam = diam, RDensity = 2.5, VOD = vod };
        }

        private static ExplResource Explosive()
        {
            return new ExplResource
            {
                CpexDataRecs = new List<CpexDataRec>
                {
                    Rec(10, 100, 4000), Rec(10, 300, 5000),
                    Rec(90, 100, 4400), Rec(90, 300, 5400),
                    new CpexDataRec { YM = 50, Diam = -1, VOD = 1 }, // an IDEX row, ignored beside CPEX rows
                }
            };
        }

        [Fact]
        public void CpexDataIsInterpolatedAlongDiameterThenYoungsModulus()
        {
            // At YM 10, diameter 200 lies halfway between 4000 and 5000, giving 4500; at YM 90 the
            // same step gives 4900; halfway between YM 10 and 90 is YM 50, giving 4700.
            CpexDataRec r = Explosive().InterpolateCpexData(50, 200, 0);

            Assert.Equal(4700, r.VOD, 6);
            Assert.Equal(200, r.Diam, 6);
            Assert.Equal(50, r.YM, 6);
        }

        [Fact]
        public void CpexDataOutsideTheTableTakesTheNearestRecords()
        {
            // YM 200 and diameter 50 both lie past the table's edges, so the YM 90, diameter 100
            // record (4400) is returned unchanged.
            CpexDataRec r = Explosive().InterpolateCpexData(200, 50, 0);

            Assert.Equal(4400, r.VOD, 6);
        }

        [Fact]
        public void CpexDataOfAnotherRockDensityGivesNothing()
        {
            // Every table record has RDensity 2.5, so a request for 2.7 matches none of them and
            // returns null.
            Assert.Null(Explosive().InterpolateCpexData(50, 200, 2.7));
        }
    }
}
