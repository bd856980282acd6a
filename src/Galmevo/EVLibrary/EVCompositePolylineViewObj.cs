/*
 * Draws a CompositePolyline in an OpenGL view for display, picking and dragging. It reads the
 * entity through Entity each time, so it always shows the current lines. It resets the line style
 * and width it sets, so later drawing is unaffected.
 */
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using PrimitiveType = OpenTK.Graphics.OpenGL.PrimitiveType;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Renders a CompositePolyline: each of its lines as a strip (a loop when closed) in the
    /// entity's colour and its layer's line style; selected, each line's points show as grips.
    /// </summary>
    public class EVCompositePolylineViewObj : EVBaseViewObject, IViewObject
    {
        private CompositePolyline _Composite
        {
            get { return (CompositePolyline)this.Entity; }
        }

        public EVCompositePolylineViewObj(CompositePolyline composite, IDataView viewer)
        {
            this.Entity = composite;
            this.Viewer = viewer;
        }

        private void DrawLines(T3DVector offset)
        {
            // One scratch vector carries each point, so adding the drag offset never changes the
            // stored coordinates.
            T3DVector v = new T3DVector();
            foreach (EVPolyline line in _Composite.Lines)
            {
                // Each line gets its own Begin and End, so separate lines are never joined to one
                // another.
                GL.Begin(line.Closed ? PrimitiveType.LineLoop : PrimitiveType.LineStrip);
                foreach (T3DVector p in line.CoordsList)
                {
                    v.AssignData(p);
                    if (offset != null) v.AddVector(offset);
                    GL.Vertex3(glControl.WorldToVector3(v));
                }
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Composite.GetColor(false, false)));
            // Picking draws the lines without style or weight, and a frozen layer draws nothing,
            // so its entity cannot be picked.
            if (mode.Contains(ViewObjectMode.Selection))
            {
                if (!Layer.Frozen)
                {
                    glControl.AddSelectName(this, null);
                    DrawLines(null);
                }
                return;
            }
            glControl.SetLineStyle(Layer.LineStyle);
            GL.LineWidth((float)Layer.LineWeight);
            DrawLines(null);
            // Restores solid width-1 lines so that the grips and later drawing do not inherit the
            // layer style.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            GL.LineWidth(1);
            if (_Composite.Selected)
            {
                ShowSelection();
            }
        }

        public override void ShowSelection()
        {
            glControl.Prepare2DGraphics();
            foreach (EVPolyline line in _Composite.Lines)
                foreach (T3DVector p in line.CoordsList)
                    glControl.DrawGrip(p, Layer.Locked);
            glControl.End2DGraphics();
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            // Drag outlines use the layer colour rather than the entity colour.
            GL.Color3(glControl.GetColor(this.Layer.LayerColor));
            GL.LineWidth(1);
            DrawLines(offset);
        }
    }
}
