/*
 * Renders a blast opening point as two arrows drawn from its coordinate, one to the spacing end
 * and one to the burden end, with delay and distance labels at each arrow's midpoint. Draw
 * computes the arrows in 2D screen space, between Prepare2DGraphics and End2DGraphics. Picking and
 * the selection guide are drawn as 3D line strips. For drag and stretch previews, DrawOpeningPoint
 * rebuilds both arrows from Spacing, Burden, a trial bearing and an offset, so the preview shows
 * the change before the entity itself changes.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.Drawing;
using System.Windows.Forms;
using static Galmevo.EVLibrary.BaseLayer;

namespace Galmevo.SPCommon
{
    public class SPEBSOpeningPointViewObj : EVBaseViewObject, IViewObject
    {
        // cast to SPEBSOpeningPoint
        private SPEBSOpeningPoint _OpeningPoint { get { return (SPEBSOpeningPoint)Entity; } }
        private SPBlast Blast { get { return Entity.Owner as SPBlast; } }

        public SPEBSOpeningPointViewObj(SPEBSOpeningPoint entity, IDataView viewer)
        {
            Entity = entity;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            if (!_OpeningPoint.Layer.Frozen)
            {
                // Links the line strip that follows to this object, so a pick hit on the strip
                // resolves to this view object.
                glControl.AddSelectName(this, null);

                GL.Begin(PrimitiveType.LineStrip);
                T3DVector v;
                // When the point is selected, the strip starts at grip 2 instead of the burden
                // end. The pickable path then also covers the dotted guide that ShowSelection3D
                // draws from the burden end to grip 2.
                if (_OpeningPoint.Selected)
                    v = _OpeningPoint.GetGrip(2);
                else
                    v = _OpeningPoint.GetBurdenEnd();
                GL.Vertex3(glControl.WorldToVector3(v));
                GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.Coords));
                GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetSpacingEnd()));
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.LineWidth(3);
            glControl.SetLineStyle(LayerLineStyle.Solid);
            Color color = _OpeningPoint.DisplayColor;
            GL.Color3(color);

            // The arrows are built from projected screen points, so the arrowhead size set in
            // DrawArrow stays the same at any zoom.
            glControl.Prepare2DGraphics();

            var spacingEnd2d = new Point();
            glControl.WorldToGLScreen(_OpeningPoint.GetSpacingEnd(), out spacingEnd2d);
            var c2d = new Point();
            glControl.WorldToGLScreen(_OpeningPoint.Coords, out c2d);

            var burdenEnd2d = new Point();
            glControl.WorldToGLScreen(_OpeningPoint.GetBurdenEnd(), out burdenEnd2d);

            DrawArrow(c2d, spacingEnd2d);
            DrawArrow(c2d, burdenEnd2d);

            glControl.End2DGraphics();

            GL.LineWidth(1);
            T3DVector v;

            // spacing text
            v = _OpeningPoint.Coords + _OpeningPoint.GetSpacingEnd();
            v.Scale(0.5);
            String s = _OpeningPoint.SpacingDelay.ToString("f0") + "ms";
            glControl.DrawString(s, v, color, null, _OpeningPoint.Bearing, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Far);

            s = UnitsMgr.DisplayStrWithUnits(_OpeningPoint.Spacing, UnitType.Length, "f1");
            glControl.DrawString(s, v, color, null, _OpeningPoint.Bearing, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near);

            // burden text
            v = _OpeningPoint.Coords + _OpeningPoint.GetBurdenEnd();
            v.Scale(0.5);
            s = _OpeningPoint.BurdenDelay.ToString("f0") + "ms";
            glControl.DrawString(s, v, color, null, _OpeningPoint.Bearing, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Near, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);

            s = UnitsMgr.DisplayStrWithUnits(_OpeningPoint.Burden, UnitType.Length, "f1");
            glControl.DrawString(s, v, color, null, _OpeningPoint.Bearing, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Far, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);

            if (_OpeningPoint.Selected)
                ShowSelection3D();
        }

        public override void ShowSelection()
        {
            // The three grips are the centre, grip 1 and grip 2. The layer's lock state is passed
            // with each grip.
            glControl.DrawGrip(_OpeningPoint.Coords, Entity.Layer.Locked);
            glControl.DrawGrip(_OpeningPoint.GetGrip(1), Entity.Layer.Locked);
            glControl.DrawGrip(_OpeningPoint.GetGrip(2), Entity.Layer.Locked);
        }

        private void ShowSelection3D()
        {
            glControl.SetLineStyle(LayerLineStyle.Dotted);
            GL.LineWidth(1);
            GL.Color3(_OpeningPoint.DisplayColor);

            GL.Begin(PrimitiveType.LineStrip);
            GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetBurdenEnd()));
            GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetGrip(2)));
            GL.End();

            // Restores the solid style so that later drawing does not inherit the dotted pattern.
            glControl.SetLineStyle(LayerLineStyle.Solid);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // Dragging grip 2 only rotates the bearing. A polar vector of length 3×Burden is moved
            // by the drag offset, then normalised and rescaled to the same length, so only its
            // direction changes. For example, Burden 2 gives length 6 before and after the drag.
            // Its horizontal angle becomes the preview bearing and is posted to the status bar.
            // The preview uses a zero offset, so the point stays in place.
            if (gripIndex == 2)
            {
                // drag between end of burden line and opening line
                var p = new PolarVector();
                p.AssignFromAngles(_OpeningPoint.Bearing, Math.PI / 2.0, _OpeningPoint.Burden * 3);

                T3DVector e = new T3DVector();
                p.GetEndPoint(e);
                e.AddVector(offset);
                e.Normalize();
                e.Scale(_OpeningPoint.Burden * 3);

                p.AssignEnd(e);
                DrawOpeningPoint(new T3DVector(), p.HorzAngle());
                NotificationMgr.PostNotification(new NotificationStatusProgress(-1, string.Format(StrResources.stBearingEquals,
                    UnitsMgr.Convert(p.HorzAngle(), UnitType.Angle).ToString("f0"))));
            }
            else
                DrawOpeningPoint(offset, _OpeningPoint.Bearing);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            DrawOpeningPoint(offset, _OpeningPoint.Bearing);
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            // Only the centre coordinate is included; the arrow ends do not widen the extents.
            rect.Include(_OpeningPoint.Coords);
        }

        /// <summary>
        /// Draws the shaft p1→p2 and two head strokes that meet at p2. A zero-length arrow returns
        /// early, which avoids dividing by d = 0. For p1 (0,0) and p2 (10,0): dx = 10, dy = 0, d =
        /// 10, and the head vertices are (3, 4.9) and (3, −4.9).
        /// </summary>
        void DrawArrow(Point p1, Point p2)
        {
            const float l = 7;
            const float w = 0.7f;

            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            if (d == 0)
                return;

            GL.Begin(PrimitiveType.Lines);

            GL.Vertex2(p1.X, p1.Y);
            GL.Vertex2(p2.X, p2.Y);

            GL.Vertex2(p2.X - l * (dx + dy * w) / d, p2.Y + l * (dx * w - dy) / d);
            GL.Vertex2(p2.X, p2.Y);

            GL.Vertex2(p2.X - l * (dx - dy * w) / d, p2.Y - l * (dx * w + dy) / d);
            GL.Vertex2(p2.X, p2.Y);

            GL.End();
        }

        private void DrawOpeningPoint(T3DVector offset, double newBearing)
        {
            glControl.Prepare2DGraphics();

            // Spacing lies along local X and burden along local Y. Both are rotated by −newBearing
            // about Z, then shifted by Coords plus offset. With bearing 0 and Spacing 5, the
            // spacing end is Coords + (5,0,0) + offset.
            T3DVector spacingEnd = new T3DVector(_OpeningPoint.Spacing, 0, 0);
            spacingEnd.Rotate(T3DVector.ZUnitVector, -newBearing);
            spacingEnd.AddVector(_OpeningPoint.Coords);
            spacingEnd.AddVector(offset);

            T3DVector burdenEnd = new T3DVector(0, _OpeningPoint.Burden, 0);
            burdenEnd.Rotate(T3DVector.ZUnitVector, -newBearing);
            burdenEnd.AddVector(_OpeningPoint.Coords);
            burdenEnd.AddVector(offset);

            Point spacingEnd2d = new Point();
            glControl.WorldToGLScreen(spacingEnd, out spacingEnd2d);
            Point c2d = new Point();
            // The centre gets the same offset, so the whole preview moves together.
            glControl.WorldToGLScreen(_OpeningPoint.Coords + offset, out c2d);
            Point burdenEnd2d = new Point();
            glControl.WorldToGLScreen(burdenEnd, out burdenEnd2d);

            DrawArrow(c2d, spacingEnd2d);
            DrawArrow(c2d, burdenEnd2d);

            glControl.End2DGraphics();
        }
    }
}
