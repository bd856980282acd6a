using System;

namespace Galmevo.SPTunnels.Entities
{
    public partial class SPTHole
    {
        /// <summary>
        /// Sets Angle and Bearing from the horizontal and vertical angles (the inverse of
        /// HorizontalAngle and VerticalAngle) for the current Length, so Length must be set first.
        /// </summary>
        public void SetAngles(double horizAngle, double vertAngle)
        {
            var x = Math.Sin(horizAngle) * Length;
            var y = Math.Sin(vertAngle) * Length;

            if (Math.Abs(x) < 0.001 && Math.Abs(y) < 0.001)
            {
                Angle = 0;
                Bearing = 0;
            }
            else
            {
                // Bearing is measured from the Y axis.
                Angle = Math.Asin(Math.Sqrt(x * x + y * y) / Length);
                Bearing = (Math.PI / 2) - Math.Atan2(y, x);
            }
        }
    }
}
