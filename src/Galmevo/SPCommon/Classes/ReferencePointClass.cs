/*
 * Represents a survey reference point with a horizontal bearing. It has two grips: the point
 * itself and an end point one RADIUS away along the bearing, and dragging the end grip rotates the
 * bearing. For print it draws a circle with a cross turned to the bearing. It shows and copies its
 * position and bearing, and adds the bearing to the base point's XML and clone data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Classes
{
    public class ReferencePointClass : BasePoint, IXmlSerializable, ICloneable
    {
        private double _Bearing;
        /// <summary>
        /// Shared by every instance; it sets both the end grip distance and the printed symbol
        /// size.
        /// </summary>
        public static double RADIUS = 1.0;

        public ReferencePointClass()
        {
        }

        public ReferencePointClass(T3DVector coords, ILayer layer)
            : base(coords, layer)
        {
        }

        public double Bearing
        {
            get { return _Bearing; }
            set { _Bearing = value; }
        }

        /// <summary>
        /// Horizontal point (vertical angle π/2) lying RADIUS away from the coordinates along the
        /// bearing.
        /// </summary>
        public T3DVector EndPoint()
        {
            PolarVector pvec = new PolarVector();
            pvec.AssignStart(_Coords);
            pvec.AssignFromAngles(_Bearing, Math.PI / 2, RADIUS);
            T3DVector end = new T3DVector();
            pvec.GetEndPoint(end);
            return end;
        }

        #region Implement BaseEntity interface

        public override EVLibrary.IViewObject GetViewObject(EVLibrary.IDataView viewer)
        {
            if (viewer is EVLibrary.EVOpenGLControl)
                return new ViewObjects.ReferencePointViewObj(this, viewer);
            return null;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            yield return EndPoint();
        }

        /// <summary>
        /// Any grip other than 0 is treated as the end grip.
        /// </summary>
        public override T3DVector GetGrip(int grip)
        {
            if (grip == 0)
                return _Coords;
            else
                return EndPoint();
        }

        public override int GripCount()
        {
            return 2;
        }

        public override void Move(EVLibrary.T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            // Rebuilds the current direction from the bearing without a start point, adds the drag
            // offset and rescales to RADIUS, so only the drag direction counts. E.g. with RADIUS
            // 1, direction (1, 0, 0) and offset (0, 1, 0), the sum (1, 1, 0) is rescaled to about
            // (0.707, 0.707, 0), and its horizontal angle becomes the bearing.
            if (grip == 1) // Endpoint
            {
                PolarVector pvec = new PolarVector();
                pvec.AssignFromAngles(_Bearing, Math.PI / 2, RADIUS);
                T3DVector end = new T3DVector();
                pvec.GetEndPoint(end);
                end.AddVector(offset);
                end.Normalize();
                end.Scale(RADIUS);
                pvec.AssignEnd(end);
                _Bearing = pvec.HorzAngle();
            }
            AfterMove();
        }

        public override string GetStatusString()
        {
            return Properties.StrResources.stReferencePoint;
        }

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(Properties.StrResources.stReferencePoint + " " +
                Galmevo.WinForms.UIEditControlsMgr.ShowCoords(null, Coords.X, Coords.Y, Coords.Z));
            // The bearing is stored in radians, as the Math.Cos calls in PrintRender show;
            // UnitsMgr converts it to the display angle unit, shown without decimals.
            info.Add(string.Format("{0} {1} {2}", Properties.StrResources.stBearing,
                QuateLio.UnitsMgr.Convert(_Bearing, QuateLio.UnitType.Angle).ToString("f0"),
                QuateLio.UnitsMgr.UnitStr(QuateLio.UnitType.Angle)));
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Tab-separated x, y and z to three decimals, then the stored bearing in radians to
            // two decimals, the label and the layer name.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f2}\t{4:f2}\t{5}",
                _Coords.X, _Coords.Y, _Coords.Z, _Bearing, Properties.StrResources.stReferencePoint, _Layer.Name);
        }

        public override bool Edit(EVLibrary.ToolManager manager, List<EVLibrary.BaseEntity> group, EVLibrary.IViewObject editViewObj, int grip)
        {
            return Forms.frmEditReferencePoint.Execute(Calnoza.WinForms.AppUtils.MainForm, _Owner, group);
        }

        public override bool CanGroup()
        {
            return false;
        }

        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, EVLibrary.IScalePrintViewport viewport, float screenPrint)
        {
            // Rotates a local point by minus the bearing; e.g. with bearing π/2 the local point
            // (0, 1) maps to (1, 0).
            double transX(double x, double y)
            {
                return x * Math.Cos(-_Bearing) - y * Math.Sin(-_Bearing);
            }
            double transY(double x, double y)
            {
                return x * Math.Sin(-_Bearing) + y * Math.Cos(-_Bearing);
            }
            T3DVector transPt(double x, double y)
            {
                return new T3DVector(RADIUS * transX(x, y), RADIUS * transY(x, y), 0);
            }

            var col = viewport.BlackAndWhite ? System.Drawing.Color.Black : Layer.LayerColor; 
            using (var pen = new System.Drawing.Pen(col))
            {
                pen.Width = 3;
                var P = new List<System.Drawing.PointF>();
                // The circle is drawn as a polygon with vertices about a tenth of π apart; being
                // round, it needs no rotation.
                for (double a = 0; a < 2 * Math.PI; a += 0.314159)
                {
                    double x = RADIUS * Math.Cos(a);
                    double y = RADIUS * Math.Sin(a);
                    P.Add((System.Drawing.PointF)viewport.WorldToRect(_Coords + new T3DVector(x, y, 0), rect));
                }
                gr.DrawPolygon(pen, P.ToArray());

                // In units of RADIUS, l1 is a line through the centre reaching 1.4 ahead along the
                // bearing and 1.2 behind it; l2 and l3 are short ticks just outside the circle on
                // either side.
                var l1 = new { x1 = 0.0, y1 = 1.4, x2 = 0.0, y2 = -1.2 };
                var l2 = new { x1 = -1.2, y1 = 0.0, x2 = -1.0, y2 = 0.0 };
                var l3 = new { x1 = 1.0, y1 = 0.0, x2 = 1.2, y2 = 0.0 };
                gr.DrawLine(pen, viewport.WorldToRect(_Coords + transPt(l1.x1, l1.y1), rect), viewport.WorldToRect(_Coords + transPt(l1.x2, l1.y2), rect));
                gr.DrawLine(pen, viewport.WorldToRect(_Coords + transPt(l2.x1, l2.y1), rect), viewport.WorldToRect(_Coords + transPt(l2.x2, l2.y2), rect));
                gr.DrawLine(pen, viewport.WorldToRect(_Coords + transPt(l3.x1, l3.y1), rect), viewport.WorldToRect(_Coords + transPt(l3.x2, l3.y2), rect));
            }
        }

        #endregion Implement BaseEntity interface

        #region IXmlSerializable
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var extReader = reader as Calnoza.Utils.IO.XmlExtendedReader;
            // The current bearing is passed as the fallback for when the element is absent.
            _Bearing = extReader.ReadDouble("Bearing", _Bearing);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var extWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            extWriter.WriteValue("Bearing", _Bearing);
        }
        #endregion IXmlSerializable

        #region ICloneable
        public override object Clone()
        {
            var newObj = new ReferencePointClass();
            newObj.AssignData(this, QuateLio.UndoManager.AssignDataType.Clone);
            return newObj;
        }

        /// <summary>
        /// Copies the base data first, then the bearing; throws ArgumentException when the source
        /// is not a ReferencePointClass.
        /// </summary>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            var aRef = anObj as ReferencePointClass;
            if (aRef == null)
                throw new ArgumentException("ReferencePointClass.AssignData anObj is not a ReferencePointClass");
            _Bearing = aRef._Bearing;
        }
        #endregion ICloneable
    }
}
