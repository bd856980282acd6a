/*
 * Renders a grade peg as a small screen-space symbol in its layer colour, with an optional ID
 * label. Picking emits one point relative to the view origin. Stretch and drag redraw the symbol
 * at the peg's coordinates plus the offset without moving the peg. Join snaps a target onto the
 * peg's coordinates.
 */
using System;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public class SPGradePegViewObj : EVBaseViewObject, IViewObject
    {
        private SPGradePegClass _Point
        {
            get { return (SPGradePegClass)Entity; }
        }

        public SPGradePegViewObj(SPGradePegClass point, IDataView viewer)
        {
            Entity = point;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            // A frozen layer emits nothing, so the peg cannot be picked.
            if (!_Point.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.Points);
                GL.Vertex3(_Point.Coords.X - glControl.Origin.X, _Point.Coords.Y - glControl.Origin.Y, _Point.Coords.Z - glControl.Origin.Z);
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);

            DrawPoint(_Point.Coords);

            // The label is skipped in selection mode and when the layer hides labels.
            if (_Point.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Selection))
                glControl.DrawString(_Point.ID, _Point.Coords.X, _Point.Coords.Y, _Point.Coords.Z, glControl.GetColor(_Point.Layer.LayerColor));
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Point.Coords, Entity.Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);

            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);

            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Point.Coords);
        }
        /// <summary>
        /// Copies the peg's coordinates into coords and reports success; CanJoin accepts any grip.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            coords.AssignData(_Point.Coords);
            return true;
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }
        private void DrawPoint(T3DVector p)
        {
            glControl.Prepare2DGraphics();

            float dx, dy;
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out dx, out dy))
            {
                // Rounds to a whole pixel and then adds 0.5, so the 1-pixel lines fall on pixel
                // centres; for example, 10.7 becomes 11.5.
                dx = Convert.ToInt32(dx) + 0.5f;
                dy = Convert.ToInt32(dy) + 0.5f;

                // Ten vertices make five separate segments: a cross 6 pixels wide, two short
                // verticals below it, and a diagonal from (−4, +6) to (+4, +8).
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(dx - 3, dy);
                GL.Vertex2(dx + 3, dy);
                GL.Vertex2(dx, dy - 3);
                GL.Vertex2(dx, dy + 3);
                GL.Vertex2(dx - 3, dy + 4);
                GL.Vertex2(dx - 3, dy + 10);
                GL.Vertex2(dx + 2, dy + 4);
                GL.Vertex2(dx + 2, dy + 10);
                GL.Vertex2(dx - 4, dy + 6);
                GL.Vertex2(dx + 4, dy + 8);
                GL.End();
            }

            glControl.End2DGraphics();
        }
    }
}
