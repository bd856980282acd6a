/*
 * Draws a group as a screen-space rectangle around its extents, shifted by the given offset, with
 * a grip at each of the four corners drawn using the layer's locked flag.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using System.Drawing;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class SPTCutViewObj : EVBaseGroupViewObj
    {
        public SPTCutViewObj( BaseGroupEntity group, IDataView viewer )
            : base( group, viewer )
        {
        }

        public override int CheckGrips( int mouseX, int mouseY )
        {
            // Always -1, so no grip hit is reported even though corner grips are drawn.
            return -1;
        }

        protected override void DrawGroup( T3DVector offset )
        {
            glControl.Prepare2DGraphics();
            Point min = new Point(), max = new Point();
            GetExtents( offset, ref min, ref max );
            GL.Begin( PrimitiveType.LineStrip );
            // Five vertices close the strip back at its start: min, (min.X, max.Y), max, (max.X,
            // min.Y), min.
            GL.Vertex2( min.X, min.Y ); GL.Vertex2( min.X, max.Y ); GL.Vertex2( max.X, max.Y ); GL.Vertex2( max.X, min.Y ); GL.Vertex2( min.X, min.Y );
            GL.End();
            glControl.SetLineStyle( BaseLayer.LayerLineStyle.Solid );
            glControl.DrawGrip( min, Entity.Layer.Locked );
            glControl.DrawGrip( new Point( min.X, max.Y ), Entity.Layer.Locked );
            glControl.DrawGrip( max, Entity.Layer.Locked );
            glControl.DrawGrip( new Point( max.X, min.Y ), Entity.Layer.Locked );
            glControl.End2DGraphics();
        }
    }
}
