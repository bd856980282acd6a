/*
 * Draws a CircleClass in an OpenGL view for normal display, for picking, and as a drag or stretch
 * outline. It reads the circle afresh through Entity on every call and holds no geometry of its
 * own. It restores the line style and width it changes, so later drawing is unaffected.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using PrimitiveType = OpenTK.Graphics.OpenGL.PrimitiveType;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Renders a CircleClass through its stored circumference points: a closed loop for a full
    /// circle, an open strip for an arc, and the centre cross when the circle asks for one.
    /// Grip 0 is the centre.
    /// </summary>
    public class EVCircleViewObj : EVBaseViewObject, IViewObject
    {
        private CircleClass _Circle
        {
            get { return (CircleClass)this.Entity; }
        }

        public EVCircleViewObj(CircleClass circle, IDataView viewer)
        {
            this.Entity = circle;
            this.Viewer = viewer;
        }

        private void DrawOutline(T3DVector offset)
        {
            GL.Begin(_Circle.IsComplete ? PrimitiveType.LineLoop : PrimitiveType.LineStrip);
            // One scratch vector is refilled for every point, so adding the offset never changes
            // the circle's stored vertices.
            T3DVector v = new T3DVector();
            for (int i = 0; i < _Circle.VertexCount; i++)
            {
                v.AssignData(_Circle.GetVertex(i));
                // A null offset draws the circle in place.
                if (offset != null) v.AddVector(offset);
                GL.Vertex3(glControl.WorldToVector3(v));
            }
            GL.End();
        }

        private void DrawCross()
        {
            // Nothing is drawn when the centre does not map to a screen point.
            if (!glControl.WorldToGLScreen(_Circle.Coords.X, _Circle.Coords.Y, _Circle.Coords.Z, out System.Drawing.Point c)) return;
            glControl.Prepare2DGraphics();
            GL.Begin(PrimitiveType.Lines);
            // Two 10-pixel strokes in screen space, so the cross keeps the same size at any zoom.
            GL.Vertex2(c.X - 5, c.Y);
            GL.Vertex2(c.X + 5, c.Y);
            GL.Vertex2(c.X, c.Y - 5);
            GL.Vertex2(c.X, c.Y + 5);
            GL.End();
            glControl.End2DGraphics();
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // The entity colour is set before the mode check, so picking and normal drawing share
            // it.
            GL.Color3(glControl.GetColor(_Circle.GetColor(false, false)));
            if (mode.Contains(ViewObjectMode.Selection))
            {
                // A circle on a frozen layer draws nothing in selection mode, so it cannot be picked.
                if (!Layer.Frozen)
                {
                    glControl.AddSelectName(this, null);
                    DrawOutline(null);
                }
                return;
            }
            // The layer's style and weight apply only to the outline. They are reset to solid and
            // width 1 so that the cross, the grip and whatever draws next are not affected.
            glControl.SetLineStyle(Layer.LineStyle);
            GL.LineWidth((float)Layer.LineWeight);
            DrawOutline(null);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            GL.LineWidth(1);
            if (_Circle.CentreCross)
            {
                DrawCross();
            }
            if (_Circle.Selected)
            {
                ShowSelection();
            }
        }

        public override void ShowSelection()
        {
            glControl.Prepare2DGraphics();
            glControl.DrawGrip(_Circle.Coords, Layer.Locked);
            glControl.End2DGraphics();
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // The grip is ignored, so stretching a circle shows the whole outline moved by the
            // offset.
            DrawDragOutline(offset);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            // Drag outlines use the layer colour at width 1, unlike normal drawing, which uses the
            // entity colour and the layer weight.
            GL.Color3(glControl.GetColor(this.Layer.LayerColor));
            GL.LineWidth(1);
            DrawOutline(offset);
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            _Circle.GetExtents(rect);
        }

        public override bool CanJoin(int grip)
        {
            return grip == 0;
        }

        /// <summary>Joins to the centre.</summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // The mouse position and target grip are ignored. The centre is written into the
            // caller's existing vector, which must not be null.
            coords.AssignData(_Circle.Coords);
            return true;
        }
    }
}
