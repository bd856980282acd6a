/*
 * Checks three calculations without the main window: clearing bits from an invalidation set,
 * Chaikin polygon smoothing and site-law peak particle velocity.
 */
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.MSWSiteLawCalc;
using Xunit;

namespace Galmevo.Tests
{
    public class MainFormGapsTests
    {
        [Fact]
        public void ClearTakesOnlyTheMaskOutOfACopyAndLeavesTheSharedSetWhole()
        {
            // The set is built from a copy of INVLD_ALL's bits, so clearing one mask must leave
            // the shared INVLD_ALL whole, as the last assertion checks.
            var set = new SPInvalidationSet(SPInvalidationSet.INVLD_ALL.Bits);
            set.Clear(SPInvalidationSet.INVLD_STRATA_SURF);
            Assert.False(set.IsInvalid(SPInvalidationSet.INVLD_STRATA_SURF));
            Assert.True(set.IsInvalid(SPInvalidationSet.INVLD_HOLEDATA));
            Assert.True(SPInvalidationSet.INVLD_ALL.IsInvalid(SPInvalidationSet.INVLD_STRATA_SURF));
        }

        [Fact]
        public void ChaikinCutsEachCornerIntoTwoPointsAtAQuarterAndThreeQuarters()
        {
            var square = new List<T3DVector> { new T3DVector(0, 0, 0), new T3DVector(4, 0, 0), new T3DVector(4, 4, 0), new T3DVector(0, 4, 0) };
            // One pass on a 4 m square turns 4 corners into 8 points; the first edge, x 0 to 4,
            // gives x 1 and 3, a quarter and three quarters along. The input list keeps its 4
            // points.
            List<T3DVector> once = EVGeometricAlgor.SmoothPolygonWithChaikin(square, 1);
            Assert.Equal(8, once.Count);
            Assert.Equal(1.0, once[0].X, 9);
            Assert.Equal(3.0, once[1].X, 9);
            Assert.Equal(4, square.Count);
            // Each pass doubles the count: 4, 8, 16, 32 after three.
            Assert.Equal(32, EVGeometricAlgor.SmoothPolygonWithChaikin(square, 3).Count);
        }

        [Fact]
        public void SiteLawGivesKAtUnitScaledDistanceAndNothingWithoutCharge()
        {
            // With K 1140, exponent 1.6 and charge 100, distance 10 over the square root of 100
            // gives scaled distance 1 and so K. Distance 500 gives 50 and so 1140 times 50 to the
            // power -1.6. Zero charge gives NaN.
            Assert.Equal(1140.0, frmMSWMainForm.PeakParticleVelocity(1140, 1.6, 100, 10), 6);
            Assert.Equal(1140.0 * System.Math.Pow(50, -1.6), frmMSWMainForm.PeakParticleVelocity(1140, 1.6, 100, 500), 9);
            Assert.True(double.IsNaN(frmMSWMainForm.PeakParticleVelocity(1140, 1.6, 0, 500)));
        }
    }
}
