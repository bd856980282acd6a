using System.Collections.Generic;
using System.Linq;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class RMLibraryTests
    {
        // A Swebrec curve generated from known parameters is fitted back by the curve fit that
        // stands for the outside SWFit program; its results come in SWFit's units (mesh / 10).
        [Fact]
        public void CurveFitRecoversTheSwebrecParametersOfAGeneratedCurve()
        {
            var curve = new FragmentationResultItem(2.5, 150, 1200);
            var data = curve.Results.Where((p, i) => i % 6 == 0 && p.Passing > 1 && p.Passing < 99)
                                    .Select(p => new FragmentationPair(p.MeshSize, p.Passing)).ToList();

            Assert.True(RMSabFragCalculator.RunCurveFit(data, out double swB, out double swX50, out double swFitMax,
                out double sumOfSquares, out double residStdDev, out string errorMsg), errorMsg);
            Assert.Equal(150, swX50, 0);
            Assert.Equal(2.5, swB, 1);
            Assert.InRange(swFitMax, 1150, 1250);
            Assert.True(residStdDev < 1.0);
        }

        // With fewer than two points there is nothing to fit, and the fit says so.
        [Fact]
        public void CurveFitOfASinglePointFails()
        {
            var data = new List<FragmentationPair> { new FragmentationPair(1000, 50) };
            Assert.False(RMSabFragCalculator.RunCurveFit(data, out _, out _, out _, out _, out _, out string errorMsg));
            Assert.False(string.IsNullOrEmpty(errorMsg));
        }
    }
}
