/*
 * Draws an opening point as two screen-space arrows from its location, one along the spacing
 * direction and one along the burden direction. Each arrow is labelled at its midpoint with its
 * length in display units. The arrows are drawn in 2D between Prepare2DGraphics and End2DGraphics,
 * while picking and the dashed selection line are drawn in world coordinates. Dragging and
 * stretching redraw the same arrows through DrawOpeningPoint, with an offset for moves or a new
 * bearing for the end grip, whose bearing is also posted as a status message.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary.Entities;
using QuateLio;
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary.ViewObjects
{
    public class EVOrthogonalPointViewObj : EVBaseViewObject, IViewObject
    {
        private EVOrthogonalPoint _OpeningPoint => (EVOrthogonalPoint)Entity;

        public EVOrthogonalPointViewObj(EVOrthogonalPoint entity, IDataView viewer)
        {
            Entity = entity;
            Viewer = viewer;
        }

        #region Picking Function

        public override void DrawForPicking()
        {
            // Frozen layers are not pickable. The pick shape is a line strip through the burden
            // end, the location and the spacing end; while the point is selected, the end grip
            // replaces the burden end so the line out to that grip can be picked.
            if (!_OpeningPoint.Layer.Frozen)
            {
                glControl.AddSelectName(this);
                GL.Begin(PrimitiveType.LineStrip);
                T3DVector burdenEnd;
                if (_OpeningPoint.Selected)
                    burdenEnd = _OpeningPoint.GetGrip((int)EVOrthogonalPoint.gripIDs.gripEnd);
                else
                    burdenEnd = _OpeningPoint.GetBurdenEnd();
                GL.Vertex3(glControl.WorldToVector3(burdenEnd));
                GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.Coords));
                GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetSpacingEnd()));
                GL.End();
            }
        }

        #endregion

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.LineWidth(3);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            Color drawingColor = _OpeningPoint.DisplayColor;
            GL.Color3(drawingColor);

            // Arrows are drawn in screen pixels, so each world point is projected to GL screen
            // coordinates first.
            glControl.Prepare2DGraphics();
            glControl.WorldToGLScreen(_OpeningPoint.GetSpacingEnd(), out Point spacingEnd);
            glControl.WorldToGLScreen(_OpeningPoint.Coords, out Point openingLocation);
            glControl.WorldToGLScreen(_OpeningPoint.GetBurdenEnd(), out Point burdenEnd);
            DrawArrow(openingLocation, spacingEnd);
            DrawArrow(openingLocation, burdenEnd);
            glControl.End2DGraphics();
            GL.LineWidth(1);

            // Midpoint of the location and the spacing end; for example, (0,0) and (4,2) give
            // (2,1), where the spacing label is placed.
            var spacingPosition = _OpeningPoint.Coords + _OpeningPoint.GetSpacingEnd();
            spacingPosition.Scale(0.5);
            string str = UnitsMgr.DisplayStrWithUnits(_OpeningPoint.Spacing, UnitType.Length, "f1");
            glControl.DrawString(str, spacingPosition, drawingColor, null, _OpeningPoint.Bearing, TextPrinter.Graphics.TextAlignment.Center, TextPrinter.Graphics.TextAlignment.Far);

            var burdenPosition = _OpeningPoint.Coords + _OpeningPoint.GetBurdenEnd();
            burdenPosition.Scale(0.5);
            str = UnitsMgr.DisplayStrWithUnits(_OpeningPoint.Burden, UnitType.Length, "f1");
            glControl.DrawString(str, burdenPosition, drawingColor, null, _OpeningPoint.Bearing,
                TextPrinter.Graphics.TextAlignment.Near, TextPrinter.Graphics.TextAlignment.Center);

            // The dashed line out to the end grip is drawn only while the point is selected.
            if (_OpeningPoint.Selected) ShowSelection3D();
        }

        #region Redefined Functions for Moving and Stretching Opening Point

        public override void ShowSelection()
        {
            // Three grips are drawn: the location, the left grip and the end grip, each in locked
            // style when the layer is locked.
            glControl.DrawGrip(_OpeningPoint.Coords, Entity.Layer.Locked);
            glControl.DrawGrip(_OpeningPoint.GetGrip((int)EVOrthogonalPoint.gripIDs.gripLeft), Entity.Layer.Locked);
            glControl.DrawGrip(_OpeningPoint.GetGrip((int)EVOrthogonalPoint.gripIDs.gripEnd), Entity.Layer.Locked);
        }

        private void ShowSelection3D()
        {
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            GL.LineWidth(1);
            GL.Color3(_OpeningPoint.DisplayColor);
            GL.Begin(PrimitiveType.LineStrip);
            GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetBurdenEnd()));
            GL.Vertex3(glControl.WorldToVector3(_OpeningPoint.GetGrip((int)EVOrthogonalPoint.gripIDs.gripEnd)));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // The end grip only turns the point. The displaced end is rescaled to three burdens in
            // length (6 for a burden of 2), so only its direction, and with it the bearing,
            // changes, and the outline is drawn with no offset.
            if (gripIndex == (int)EVOrthogonalPoint.gripIDs.gripEnd)
            {
                PolarVector p1 = new PolarVector();
                p1.AssignFromAngles(_OpeningPoint.Bearing, Math.PI / 2, _OpeningPoint.Burden * 3);

                T3DVector pfOpposite = new T3DVector();
                p1.GetEndPoint(pfOpposite);
                pfOpposite.AddVector(offset);
                pfOpposite.Normalize();
                pfOpposite.Scale(_OpeningPoint.Burden * 3);

                p1.AssignEnd(pfOpposite);
                DrawOpeningPoint(new T3DVector(), p1.HorzAngle());
                // The new bearing is reported in display angle units, formatted with no decimals.
                NotificationMgr.PostNotification(new NotificationStatusProgress(-1,
                    String.Format(Properties.strResources.stBearingEquals,
                        UnitsMgr.Convert(p1.HorzAngle(), UnitType.Angle).ToString("f0"))));
            }
            else
            {
                // Any other grip moves the whole point by the offset and keeps its bearing.
                DrawOpeningPoint(offset, _OpeningPoint.Bearing);
            }
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            DrawOpeningPoint(offset, _OpeningPoint.Bearing);
        }

        #endregion

        #region Calculating the Extent

        public override void GetExtents(T3DRectPrism rect)
        {
            // Only the location counts toward the extent; the arrow ends and labels are left out.
            rect.Include(_OpeningPoint.Coords);
        }

        #endregion Extent

        #region Helper Functions

        private void DrawArrow(Point p1, Point p2)
        {
            // size is the arrowhead length in pixels, and angleOfArror sets how far each barb
            // spreads sideways relative to it.
            float size = 7;
            float angleOfArror = 0.7f;
            float yd = p2.X - p1.X;
            float xd = p2.Y - p1.Y;
            float z = (float)Math.Sqrt(yd * yd + xd * xd);
            // A zero-length arrow is skipped, which also avoids dividing by z.
            if (z == 0) return;
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex2(p1.X, p1.Y);
            GL.Vertex2(p2.X, p2.Y);
            // Each barb runs from the tip back along the arrow and out to one side. For p1 (0,0)
            // and p2 (10,0), yd is 10, xd is 0 and z is 10, so the barbs end at (3, 4.9) and (3,
            // -4.9).
            GL.Vertex2(p2.X - size * (yd + xd * angleOfArror) / z, p2.Y + size * (yd * angleOfArror - xd) / z);
            GL.Vertex2(p2.X, p2.Y);
            GL.Vertex2(p2.X - size * (yd - xd * angleOfArror) / z, p2.Y - size * (yd * angleOfArror + xd) / z);
            GL.Vertex2(p2.X, p2.Y);
            GL.End();
        }

        private void DrawOpeningPoint(T3DVector offset, double newBearing)
        {
            glControl.Prepare2DGraphics();
            // Spacing lies along local X and burden along local Y, both turned by -newBearing
            // about Z and then moved to the shifted location. With bearing 0 and spacing 5, the
            // end is Coords plus offset plus (5,0,0).
            T3DVector pfEnd = new T3DVector(_OpeningPoint.Spacing, 0, 0);
            pfEnd.Rotate(T3DVector.ZUnitVector, -newBearing);
            pfEnd.AddVector(_OpeningPoint.Coords);
            pfEnd.AddVector(offset);

            T3DVector pfRightGrip = new T3DVector(0, _OpeningPoint.Burden, 0);
            pfRightGrip.Rotate(T3DVector.ZUnitVector, -newBearing);
            pfRightGrip.AddVector(_OpeningPoint.Coords);
            pfRightGrip.AddVector(offset);

            glControl.WorldToGLScreen(pfEnd, out Point endGrip);
            glControl.WorldToGLScreen(_OpeningPoint.Coords + offset, out Point openingPoint);
            glControl.WorldToGLScreen(pfRightGrip, out Point rightGrip);
            DrawArrow(openingPoint, endGrip);
            DrawArrow(openingPoint, rightGrip);
            glControl.End2DGraphics();
        }

        #endregion
    }
}
