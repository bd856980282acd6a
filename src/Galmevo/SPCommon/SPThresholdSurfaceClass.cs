using System.Drawing;
using Galmevo.EVLibrary;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// A surface (the front face of the burden check) whose triangles are coloured by how far the
    /// holes lie from it: under the lower threshold, within the band, or over the upper threshold.
    /// Drawn by <see cref="SPThresholdSurfaceViewObject"/>; made for a view, not saved.
    /// </summary>
    public class SPThresholdSurfaceClass : SPSurfaceClass
    {
        /// <summary>Distances below this are under the band.</summary>
        public double LowerThreshold { get; set; }

        /// <summary>Distances above this are over the band.</summary>
        public double UpperThreshold { get; set; }

        public Color ThresholdUnderColor { get; set; } = Color.Red;
        public Color ThresholdWithinColor { get; set; } = Color.Yellow;
        public Color ThresholdOverColor { get; set; } = Color.Blue;

        /// <summary>Measures the holes by their best available (actual before design) track.</summary>
        public bool UseBestAvailable { get; set; }

        public SPThresholdSurfaceClass(ILayer layer) : base(layer)
        {
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return new SPThresholdSurfaceViewObject(this, viewer);
        }

        /// <summary>
        /// Draws one swatch a line for each colour (under, within, over), from <paramref name="y"/>
        /// pixels below the top of the control down, and moves <paramref name="y"/> past them.
        /// </summary>
        public static void DrawLegend(SPBlast blast, EVOpenGLControl gl, Color[] colors, ref int y)
        {
            int line = SPExceptionViewObj.LEGEND_LINE_HEIGHT;
            gl.Prepare2DGraphics();
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            foreach (Color color in colors)
            {
                GL.Color3(gl.GetColor(color));
                gl.DrawCircle2D(line * 1.5f, gl.Height - y - 0.5f * line, 0.5f * line, true);
                y += line;
            }
            gl.End2DGraphics();
        }
    }
}
