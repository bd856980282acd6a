/*
 * Draws a reference point in the OpenGL view as a circle of fixed radius with a cross turned to
 * the point's bearing. It also handles picking, selection grips and drag previews for the point.
 * Every draw path goes through DrawReferencePoint, which places the shape at the point's
 * coordinates plus an offset. Grip 0 is the point itself and moves it. Grip 1 sits at the point's
 * end point and turns the bearing, and the new bearing is posted as a status message while
 * dragging.
 */
using System;
using Galmevo.EVLibrary;
using QuateLio;
using OpenTK.Graphics.OpenGL;
using Galmevo.SPCommon.Classes;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.ViewObjects
{
    public class ReferencePointViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Entity must be a ReferencePointClass, which the constructor sets.
        /// </summary>
        private ReferencePointClass _Point { get { return (ReferencePointClass)Entity; } }

        private readonly float RADIUS = (float)ReferencePointClass.RADIUS;

        public ReferencePointViewObj(ReferencePointClass point, IDataView viewer)
        {
            Entity = point;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            // A point on a frozen layer is left out of picking. The select name is registered
            // before drawing so that the drawn lines pick this object.
            if (!this.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                DrawReferencePoint(new T3DVector(), _Point.Bearing);
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            DrawReferencePoint(new T3DVector(), _Point.Bearing);
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Point.Coords, Layer.Locked);
            glControl.DrawGrip(_Point.EndPoint(), Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            if (gripIndex == 0)
            {
                DrawReferencePoint(offset, _Point.Bearing);
            }
            else
            {
                // The preview bearing follows the grip. The vector from the point at the current
                // bearing is shifted by the drag offset and rescaled to RADIUS, so only its
                // direction changes, and its horizontal angle becomes the drawn bearing.
                PolarVector v1 = new PolarVector();
                v1.AssignFromAngles(_Point.Bearing, Math.PI / 2, RADIUS);
                T3DVector p = new T3DVector(); ;
                v1.GetEndPoint(p);
                p.AddVector(offset);
                p.Normalize();
                p.Scale(RADIUS);
                v1.AssignEnd(p);
                DrawReferencePoint(new T3DVector(), v1.HorzAngle());
                // Shows the bearing converted to display units, with no decimals.
                NotificationMgr.PostNotification(new NotificationStatusProgress(0.0, string.Format(StrResources.stBearingEquals, UnitsMgr.Convert(v1.HorzAngle(), UnitType.Bearing).ToString("f0"))));
            }
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            DrawReferencePoint(offset, _Point.Bearing);
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            // The extents are a square reaching RADIUS from the point in x and in y, with no
            // height added.
            var p = new T3DVector(RADIUS, RADIUS, 0.0);
            rect.Include(_Point.Coords.Add(p));
            rect.Include(_Point.Coords.Sub(p));
        }
        /// <summary>
        /// Offset is added to the circle centre and the cross vertices here, so drag and move
        /// previews draw at the offset coordinates.
        /// </summary>
        private void DrawReferencePoint(T3DVector offset, double newBearing)
        {
            // Rotates shape coordinates clockwise by the bearing; for a bearing of pi/2, (0, 1.4)
            // maps to (1.4, 0), and transPt then scales the result by RADIUS.
            double transX(double x, double y) { return x * Math.Cos(-newBearing) - y * Math.Sin(-newBearing); }
            double transY(double x, double y) { return x * Math.Sin(-newBearing) + y * Math.Cos(-newBearing); }
            T3DVector transPt(double x, double y) { return new T3DVector(RADIUS * transX(x, y), RADIUS * transY(x, y), 0.0); }

            GL.LineWidth(2);
            // draw a circle 
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            glControl.DrawWorldCircle(glControl.WorldToVector3(_Point.Coords + offset), RADIUS);

            // In radius units: one line crosses the circle from 1.4 out on one side to 1.2 on the
            // other, and two short ticks run from 1.0 to 1.2 on either side at right angles to it.
            var arrow1 = new { x1 = 0.0, y1 = 1.4, x2 = 0.0, y2 = -1.2 };
            var arrow2 = new { x1 = -1.2, y1 = 0.0, x2 = -1.0, y2 = 0.0 };
            var arrow3 = new { x1 = 1.0, y1 = 0.0, x2 = 1.2, y2 = 0.0 };

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow1.x1, arrow1.y1)));
            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow1.x2, arrow1.y2)));

            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow2.x1, arrow2.y1)));
            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow2.x2, arrow2.y2)));

            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow3.x1, arrow3.y1)));
            GL.Vertex3(glControl.WorldToVector3(_Point.Coords + offset + transPt(arrow3.x2, arrow3.y2)));
            GL.End();
        }
    }
}
