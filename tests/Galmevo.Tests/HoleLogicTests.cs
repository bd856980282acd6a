/*
 * Checks which recorded hole length wins and how the design length shifts with the actual collar.
 */
using Cosmos.HoleLogic.Calculators;
using Xunit;

namespace Galmevo.Tests
{
    public class HoleLogicTests
    {
        [Fact]
        public void BestLengthTakesMeasuredOverDrilledOverDesign()
        {
            var calculator = new HoleLengthCalculator();
            Assert.Equal(12.5m, calculator.BestLength(10m, 12.5m, 11m));
            Assert.Equal(11m, calculator.BestLength(10m, null, 11m));
            Assert.Equal(10m, calculator.BestLength(10m, null, null));
            // A negative design length with nothing recorded comes back as zero.
            Assert.Equal(0m, calculator.BestLength(-1m, null, null));
        }

        [Fact]
        public void AdjustedDesignLengthReachesTheDesignBottomFromTheActualCollar()
        {
            // The collar values 100 and 101 differ by 1, which lengthens the 10 design length to
            // 11.
            Assert.Equal(11.000m, new HoleLengthCalculator().AdjustedDesignLength(100m, 0m, 10m, 101m, 0m));
        }
    }
}
