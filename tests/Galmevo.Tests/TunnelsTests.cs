using System;
using Galmevo.SPTunnels.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class TunnelsTests
    {
        // The elliptical profile's perimeter: a circle (no eccentricity) is 2πr.
        [Fact]
        public void EllipsePerimeterOfACircleIsTwoPiR()
        {
            Assert.Equal(2 * Math.PI * 2.5, SPTEllipseCalc.GetPerimeterLength(2.5, 2.5), 9);
        }

        // A flat ellipse (minor under 0.28 of the major) goes through the Cayley series; it must
        // agree with Ramanujan's close approximation, whichever axis is given first.
        [Fact]
        public void FlatEllipsePerimeterAgreesWithRamanujanEitherWayRound()
        {
            double expected = SPTEllipseCalc.RamanujanApproximationII(4.0, 0.8);
            Assert.Equal(expected, SPTEllipseCalc.GetPerimeterLength(4.0, 0.8), 4);
            Assert.Equal(expected, SPTEllipseCalc.GetPerimeterLength(0.8, 4.0), 4);
        }

        // Perimeter holes are placed by distance around the ellipse from (major, 0): a quarter of
        // the way round lands on the crown (0, minor), and a negative distance wraps round.
        [Fact]
        public void PointAQuarterRoundTheEllipseIsTheCrown()
        {
            double perimeter = SPTEllipseCalc.GetPerimeterLength(3.0, 2.0);

            SPTEllipseCalc.GetPointAroundPerimeter(3.0, 2.0, perimeter / 4, out double x, out double y);
            Assert.Equal(0.0, x, 2);
            Assert.Equal(2.0, y, 2);

            SPTEllipseCalc.GetPointAroundPerimeter(3.0, 2.0, -perimeter / 4, out x, out y);
            Assert.Equal(0.0, x, 2);
            Assert.Equal(-2.0, y, 2);
        }
    }
}
