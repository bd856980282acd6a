#region Using directives

using System;
using Galmevo.EVLibrary;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Class containing shotcreate calculation related functions for arch roof cylinder. 
    /// </summary>
    public class SPTArchRoofCalc
    {
        /// <summary>
        /// Returns the distance around perimeter from floor to given height
        /// </summary>
        /// <param name="offset">
        /// the perimeter to consider.. if you use offset on a normal perimter you will get a shotcrete perimeter 
        /// </param>
        public static double GetPartialPerimeterLength(double radius, double height, double width, double offset)
        {
            // Shrinks the shape inward by offset: radius and height each lose one offset, and
            // width loses one from each side.
            return GetPartialPerimeterLength(radius - offset, height - offset, width - 2 * offset);
        }

        /// <summary>
        /// Given a distance around the perimeter from origin, calculates the coordinate
        /// of that point, in the frame of reference where origin is the centre of the floor.
        /// </summary>
        /// /// <param name="offset">
        /// the perimeter to consider.. if you use offset on a normal perimter you will get a shotcrete perimeter 
        /// </param>
        public static void GetPointAroundPerimeter(double radius, double height, double width, double offset, double distAround, out double x, out double y)
        {
            GetPointAroundPerimeter(radius - offset, height - offset, width - 2 * offset, distAround, out x, out y);
        }

        /// <summary>
        /// Inverse of the above function. Takes a browed tunnel, and returns the distance
        /// (based on orgin being the centre of the floor) around the perimeter to 
        /// a Y-coodinate specified.
        /// </summary>
        /// <param name="offset">
        /// the perimeter to consider.. if you use offset on a normal perimter you will get a shotcrete perimeter 
        /// </param>
        public static double GetPerimeterLengthToHeight(double radius, double height, double width, double offset, double y)
        {
            return GetPerimeterLengthToHeight(radius - offset, height - offset, width - 2 * offset, y);
        }

        /// <summary>
        /// Return the partial perimeter from floor to height (NB: just a circular perimeter used for borrowing above)
        /// </summary>
        private static double GetPartialPerimeterLength(double radius, double height, double width)
        {
            // Compute centre of arc
            double halfwidth = width / 2;
            // The rise of the arc at the wall, that is, how far the springline sits below the
            // crown. For radius 5 and width 6 it is 5 - 4 = 1.
            var centre = radius - Math.Sqrt(radius * radius - halfwidth * halfwidth);

            // Compute arc angle
            double arcAngle = 2 * Math.Asin((width / 2) / radius);

            // Both straight sides plus the arc
            return 2 * (height - centre) + arcAngle * radius;
        }

        /// <summary>
        /// Given a distance around the perimeter (origin is bottom centre), get the coordinate of that point.
        /// </summary>
        /// <returns>the coordinate of that point around perimeter from origin in the frame of reference where origin is the centre of the floor</returns>
        private static void GetPointAroundPerimeter(double radius, double height, double width, double distAround, out double x, out double y)
        {
            // Compute centre of arc
            var halfwidth = width / 2;
            var centre = radius - Math.Sqrt(radius * radius - halfwidth * halfwidth);

            // Compute arc angle
            var arcAngle = 2 * Math.Asin((width / 2) / radius);
            var arcLength = arcAngle * radius;

            // Compute which segment dist lies along
            if (distAround < height - centre)
            {
                x = -halfwidth;
                y = distAround;
                return;
            }

            if (distAround < height - centre + arcLength)
            {
                // Compute distance along the arc to point in question
                var angle = distAround - (height - centre);
                // Find coordinate
                EVGeometricAlgor.RotatePointAroundCentre(-halfwidth, height - centre, 0, height - radius, -angle / radius, out x, out y);
                return;
            }

            // On end segment
            var dist = distAround - (height - centre) - arcLength;
            x = halfwidth;
            // Distances past the full perimeter give a negative y on the right wall.
            y = (height - centre) - dist;
        }

        /// <summary>
        /// Reverse of GetPointAroundPerimeter: given a height (origin is bottom centre),
        /// get the distance around the perimeter to that height.
        /// </summary>
        /// <returns>the distance around the tunnel perimeter to height succified in the frame of reference where origin is the centre of the floor</returns>
        private static double GetPerimeterLengthToHeight(double radius, double height, double width, double y)
        {
            var halfWidth = width / 2;
            var centre = radius - Math.Sqrt(radius * radius - halfWidth * halfWidth);
            var arcAngle = 2 * Math.Asin((width / 2) / radius);
            var arcLength = arcAngle * radius;

            // Compute which segment specified y lies along
            if (y < (height - centre)) return y; // Still in straight section

            // The angle of the left springline measured from horizontal at the arc centre. The
            // height is measured from the same reference.
            var angleToTangentPoint = Math.Asin((radius - centre) / radius);
            // Heights above the crown make the Asin argument greater than 1 and return NaN.
            var angleToY = Math.Asin((y - height + radius) / radius);
            return ((angleToY - angleToTangentPoint) * radius) + height - centre; // In arc section
        }
    }}
