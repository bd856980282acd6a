/*
 * Draws a row as a straight segment between its start and end coordinates in the layer's line
 * style, with an optional black ID label near the end and grips at both ends. Grip index 0 is the
 * start and 1 is the end in ShowSelection, DrawStretchOutline and Join alike. Every path that sets
 * the layer's line style sets it back to Solid afterwards, so later drawing is unaffected. Join
 * snaps to an end for those grips and otherwise projects the mouse onto the row.
 */
using System;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Calnoza.Utils;
using System.Drawing;

namespace Galmevo.SPCommon
{
    public class SPRowViewObj : EVBaseViewObject, IViewObject
    {
        private SPRow _Row => (SPRow)Entity;

        public SPRowViewObj(SPRow row, IDataView viewer)
        {
            Entity = row;
            Viewer = viewer;
        }

        #region IViewObject Members

        public override void DrawForPicking()
        {
            // Frozen layers get no pick name and no pick line, so frozen rows stay visible but
            // cannot be selected.
            if (!_Row.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Row.StartCoords));
                GL.Vertex3(glControl.WorldToVector3(_Row.EndCoords));
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Row.Layer.LayerColor));
            GL.LineWidth(1f);
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            DrawRow();
            // The label is skipped in thumbnails and when the layer hides labels.
            if (_Row.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail))
            {
                Color c = glControl.GetColor(Color.Black);
                RectangleF s = glControl.MeasureString(_Row.ID);
                int th = Convert.ToInt32(s.Height);
                Point p = new Point();
                if (glControl.WorldToGLScreen(_Row.EndCoords.X, _Row.EndCoords.Y, _Row.EndCoords.Z, out p))
                {
                    // Moves the label one text height away from the end point's screen position,
                    // so it sits beside the row's end rather than on top of the line.
                    p.Y += th;
                    glControl.DrawString(_Row.ID, p, c);
                }
            }
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Row.StartCoords, Entity.Layer.Locked);
            glControl.DrawGrip(_Row.EndCoords, Entity.Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Row.Layer.LayerColor));
            GL.LineWidth(1f);
            T3DVector start = new T3DVector(_Row.StartCoords);
            // Only the dragged grip moves: index 0 shifts the start and index 1 shifts the end.
            // Any other index leaves the outline where the row is now.
            if (gripIndex == 0) start.AddVector(offset);
            T3DVector end = new T3DVector(_Row.EndCoords);
            if (gripIndex == 1) end.AddVector(offset);
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(start));
            GL.Vertex3(glControl.WorldToVector3(end));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Row.Layer.LayerColor));
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.LineWidth(1f);
            T3DVector start = new T3DVector(_Row.StartCoords);
            start.AddVector(offset);
            T3DVector end = new T3DVector(_Row.EndCoords);
            end.AddVector(offset);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(start));
            GL.Vertex3(glControl.WorldToVector3(end));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Row.StartCoords);
            rect.Include(_Row.EndCoords);
        }

        /// <summary>
        /// Grips 0 and 1 snap to the end points. Any other value snaps to the point on the row
        /// nearest the mouse on screen, and every path reports success.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            if (targetGrip == 0)
                coords.AssignData(_Row.StartCoords);
            else if (targetGrip == 1)
                coords.AssignData(_Row.EndCoords);
            else
            {
                Point s = new Point(), e = new Point();
                // The end points are projected to screen pixels so the nearest-point search runs
                // in the same 2D space as mouseX and mouseY, with z set to 0.
                glControl.WorldToScreen(_Row.StartCoords.X, _Row.StartCoords.Y, _Row.StartCoords.Z, out s);
                glControl.WorldToScreen(_Row.EndCoords.X, _Row.EndCoords.Y, _Row.EndCoords.Z, out e);
                T3DVector lSP = new T3DVector(s.X, s.Y, 0.0);
                T3DVector lEP = new T3DVector(e.X, e.Y, 0.0);
                T3DVector vDP = new T3DVector(mouseX, mouseY, 0.0);
                T3DVector clp = new T3DVector(0.0, 0.0, 0.0);
                double t;
                // t is the fraction along the screen segment. A perspective view does not space
                // points evenly along the row, so the world fraction whose projection lies at t
                // is searched for before it is applied to the world end points.
                EVGeometricAlgor.FindClosestApproachSegment(vDP, lSP, lEP, coords, out t);
                t = glControl.WorldFraction(_Row.StartCoords, _Row.EndCoords, t);
                // The coordinates written by the search above are replaced here by interpolating
                // between the world end points. For example, start (0,0,0), end (10,0,4) and a
                // world fraction of 0.5 give (5,0,2).
                coords.X = _Row.StartCoords.X + t * (_Row.EndCoords.X - _Row.StartCoords.X);
                coords.Y = _Row.StartCoords.Y + t * (_Row.EndCoords.Y - _Row.StartCoords.Y);
                coords.Z = _Row.StartCoords.Z + t * (_Row.EndCoords.Z - _Row.StartCoords.Z);
            }
            return true;
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }

        private void DrawRow()
        {
            // This sets the layer's line style before drawing and sets it back to Solid
            // afterwards, so DrawRow is self-contained wherever it is called.
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(_Row.StartCoords));
            GL.Vertex3(glControl.WorldToVector3(_Row.EndCoords));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        #endregion
    }
}
