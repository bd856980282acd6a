/*
 * Colours a surface in just two colours, one for heights inside an inclusive Z band and another
 * for every height outside it.
 */
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon.Classes
{
    public class SPThresholdSurfaceHeatmap : DelaunayHeatmap
    {
        private Color _ThresholdWithinColor;
        private Color _ThresholdWithoutColor;
        private double _ThresholdMinZ = double.MaxValue;
        private double _ThresholdMaxZ = double.MinValue;

        /// <summary>
        /// This constructor leaves the band empty, so every finite height gets the outside colour,
        /// which stays at its default value.
        /// </summary>
        public SPThresholdSurfaceHeatmap(EVOpenGLControl glcontrol, byte alpha) : base(glcontrol, alpha) { }

        public SPThresholdSurfaceHeatmap(EVOpenGLControl glcontrol, double thresholdMinZ, double thresholdMaxZ, Color thresholdWithinColor, Color thresholdWithoutColor, byte alpha) : base(glcontrol, alpha)
        {
            _ThresholdMinZ = thresholdMinZ;
            _ThresholdMaxZ = thresholdMaxZ;
            _ThresholdWithinColor = thresholdWithinColor;
            _ThresholdWithoutColor = thresholdWithoutColor;
        }

        protected override Color GetColor(T3DVector p)
        {
            // Written with negated comparisons, so both bounds are inclusive and a NaN height
            // counts as within the band.
            if (!(p.Z < _ThresholdMinZ) && !(p.Z > _ThresholdMaxZ)) return _ThresholdWithinColor;
            return _ThresholdWithoutColor;
        }
    }
}
