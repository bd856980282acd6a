/*
 * Colours a Delaunay surface by height, running from red at the highest point to blue at the
 * lowest. SetExtents scans every surface point for the Z range, and GetColor then uses that range
 * to place each point on the hue scale.
 */
using System;
using System.Drawing;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;

namespace Galmevo.SPCommon.Classes
{
    public class SPSurfaceHeatmap : DelaunayHeatmap
    {
        private double _MinZ = double.MaxValue;
        private double _MaxZ = double.MinValue;

        public SPSurfaceHeatmap(EVOpenGLControl glcontrol, byte alpha) : base(glcontrol, alpha) { }

        public SPSurfaceHeatmap(EVOpenGLControl glcontrol, SPSurfaceClass surface, byte alpha) : base(glcontrol, surface.Delaunay, alpha) { }

        protected override void SetExtents()
        {
            base.SetExtents();
            // Reset before scanning so each call reflects only the current points.
            _MinZ = double.MaxValue;
            _MaxZ = double.MinValue;
            for (int i = 0; i < Delaunay.NumPoints; i++)
            {
                T3DVector p = Delaunay.GetWorldPoint(i);
                _MinZ = Math.Min(p.Z, _MinZ);
                _MaxZ = Math.Max(p.Z, _MaxZ);
            }

            // Artificially make the min/max have some difference so we get _some_ change if the range is really small, like 0.000001.
            if (_MaxZ - _MinZ < 1) _MaxZ = _MinZ + 1.0;
        }

        protected override Color GetColor(T3DVector p)
        {
            // Clamped share of the range lying above the point; e.g. a Z range of 100 to 110 and Z
            // 105 give 0.5, hue 120, while the top gets hue 0 and the bottom 240.
            double ratio = Math.Min(Math.Max((_MaxZ - p.Z) / (_MaxZ - _MinZ), 0.0), 1.0);
            return Galmevo.EVLibrary.Classes.DelaunayHeatmap.ColorFromHSV(ratio * 240, 1, 1, (int)_Alpha);
        }
    }
}
