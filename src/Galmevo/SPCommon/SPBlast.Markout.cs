using System;
using System.Linq;

using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public partial class SPBlast
    {
        /// <summary>
        /// Mark-out offsets of a point that belongs to no row, taken against the blast's first
        /// baseline in plan: the distance along the baseline from its start (negative behind the
        /// start) and the offset from the line (positive on its left). Without a baseline both are 0.
        /// </summary>
        public void GetHoleMarkoutOffsets(T3DVector point, out double distance, out double offset)
        {
            distance = 0.0;
            offset = 0.0;
            SPBaseline baseline = _Baselines.OfType<SPBaseline>().FirstOrDefault();
            if (baseline == null)
                return;
            double dx = baseline.EndCoords.X - baseline.StartCoords.X;
            double dy = baseline.EndCoords.Y - baseline.StartCoords.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len < 1e-9)
                return;
            dx /= len;
            dy /= len;
            double px = point.X - baseline.StartCoords.X;
            double py = point.Y - baseline.StartCoords.Y;
            distance = px * dx + py * dy;
            offset = dx * py - dy * px;
        }

        /// <summary>
        /// A selector of the resource manager changed (delays, products, colours): the ties and
        /// holes using it are worked out and drawn again.
        /// </summary>
        private void UpdateSelector()
        {
            IsDirty = true;
            Invalidate(SPInvalidationSet.INVLD_HOOKUP);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
        }
    }
}
