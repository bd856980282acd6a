using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// A Delaunay surface drawn in a 3D view with a colour at each point (GetColor, given by the
    /// kind of map) blended across its triangles. The triangles are put in an OpenGL display list
    /// on first draw; FreeGlResources lets it go.
    /// </summary>
    public abstract class DelaunayHeatmap : IDisposable
    {
        protected readonly EVOpenGLControl _GLControl;
        protected byte _Alpha;
        private EVDelaunay _Delaunay;
        private int _DisplayList;

        protected DelaunayHeatmap(EVOpenGLControl glcontrol, byte alpha)
        {
            _GLControl = glcontrol;
            _Alpha = alpha;
        }

        protected DelaunayHeatmap(EVOpenGLControl glcontrol, EVDelaunay delaunay, byte alpha)
            : this(glcontrol, alpha)
        {
            Delaunay = delaunay;
        }

        /// <summary>The surface mapped; setting it takes its extents and drops the drawn list.</summary>
        public EVDelaunay Delaunay
        {
            get { return _Delaunay; }
            set
            {
                _Delaunay = value;
                FreeGlResources();
                if (_Delaunay != null) SetExtents();
            }
        }

        /// <summary>Called when the surface is set, before any GetColor: where a map takes its range.</summary>
        protected virtual void SetExtents()
        {
        }

        /// <summary>The colour at a surface point (as the surface holds it, with its tag); Color.Empty leaves it clear.</summary>
        protected abstract Color GetColor(T3DVector p);

        public void Draw()
        {
            if (_Delaunay == null || _GLControl == null) return;
            if (_DisplayList == 0)
            {
                _DisplayList = GL.GenLists(1);
                GL.NewList(_DisplayList, ListMode.Compile);
                List<Tagged3DVector> pts = _Delaunay.WorldPoints().ToList();
                Color[] colours = pts.Select(GetColor).ToArray();
                GL.Begin(PrimitiveType.Triangles);
                foreach (DelTriangle t in _Delaunay.Triangles)
                {
                    for (int k = 1; k <= 3; k++)
                    {
                        int v = t.GetV(k);
                        Color c = colours[v];
                        GL.Color4(c.R, c.G, c.B, c.IsEmpty ? (byte)0 : c.A);
                        GL.Vertex3(_GLControl.WorldToVector3(pts[v]));
                    }
                }
                GL.End();
                GL.EndList();
            }
            _GLControl.SetBlendOn();
            GL.CallList(_DisplayList);
            _GLControl.SetBlendOff();
        }

        public void FreeGlResources()
        {
            if (_DisplayList != 0)
            {
                GL.DeleteLists(_DisplayList, 1);
                _DisplayList = 0;
            }
        }

        public void Dispose()
        {
            FreeGlResources();
        }

        /// <summary>The colour of hue (degrees, 0 red, 120 green, 240 blue), saturation and value (0..1) with the given alpha.</summary>
        public static Color ColorFromHSV(double hue, double saturation, double value, int alpha)
        {
            hue = ((hue % 360) + 360) % 360;
            int hi = (int)Math.Floor(hue / 60) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);
            value *= 255;
            int v = (int)Math.Round(value);
            int p = (int)Math.Round(value * (1 - saturation));
            int q = (int)Math.Round(value * (1 - f * saturation));
            int t = (int)Math.Round(value * (1 - (1 - f) * saturation));
            switch (hi)
            {
                case 0: return Color.FromArgb(alpha, v, t, p);
                case 1: return Color.FromArgb(alpha, q, v, p);
                case 2: return Color.FromArgb(alpha, p, v, t);
                case 3: return Color.FromArgb(alpha, p, q, v);
                case 4: return Color.FromArgb(alpha, t, p, v);
                default: return Color.FromArgb(alpha, v, p, q);
            }
        }
    }
}
