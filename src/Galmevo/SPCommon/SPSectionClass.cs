/*
 * A section line between two 3D points that also carries an ID label and a thickness. The two
 * extra fields are persisted through XML read and write, and copied by AssignData, which Clone
 * relies on. The class also supplies an OpenGL view object, status and information strings, and
 * tab-separated copy text. Editing opens a dialog and posts a change notification when it is
 * accepted. MakeSectionTransform places the section at its midpoint, rotated about Z, and
 * PrintRender draws the line with perpendicular end ticks and optional ID labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    [XSerializable]
    public class SPSectionClass : BaseLineObj
    {
        private string _ID = "";
        /// <summary>
        /// The default of 1 matches the ReadXml fallback, so a file without a Thickness element
        /// loads the same value a new object has.
        /// </summary>
        private double _Thickness = 1;

        public SPSectionClass() : base()
        {
        }

        public SPSectionClass(T3DVector p1, T3DVector p2) : base(p1, p2)
        {
        }

        public SPSectionClass(T3DVector p1, T3DVector p2, ILayer alayer) : base(p1, p2, alayer)
        {

        }

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public double Thickness
        {
            get { return _Thickness; }
            set { _Thickness = value; }
        }

        public T3DTransform MakeSectionTransform()
        {
            // The rotation is added first and the translation to the midpoint second
            // (FindIntermediate at 0.5). For example, a HorizontalAngle of π/2 gives no rotation.
            T3DTransform trans = new T3DTransform();

            trans.RotateAboutZ(Math.PI / 2.0 - HorizontalAngle);
            trans.Translate(T3DVector.FindIntermediate(_StartCoords, _EndCoords, 0.5));
            // Called once both steps are set, before the transform is returned.
            trans.ReadyToUse();
            return trans;
        }

        public override object Clone()
        {
            SPSectionClass lObj = new SPSectionClass();

            lObj.AssignData(this);
            return lObj;
        }

        public override bool CanGroup()
        {
            return false;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            // These defaults equal the field initialisers, so missing elements leave the values a
            // freshly constructed object holds.
            _ID = xReader.ReadString("ID", "");
            _Thickness = xReader.ReadDouble("Thickness", 1.0);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("ID", _ID);
            xWriter.WriteValue("Thickness", _Thickness);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            SPSectionClass tObj = anObj as SPSectionClass;

            // Non-section objects are rejected before the base copy runs, so no partial assignment
            // happens.
            if (tObj == null)
            {
                throw new ArgumentException("Attempted AssignData from non SectionClass object");
            }
            base.AssignData(anObj, assignType);
            _ID = tObj._ID;
            _Thickness = tObj._Thickness;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only OpenGL viewers get a view object; any other viewer receives null.
            if (viewer is EVOpenGLControl)
            {
                return new SPSectionViewObj(this, viewer);
            }
            return null;
        }

        public override string GetStatusString()
        {
            return StrResources.stSection;
        }

        public override void AddInformation(List<string> info, int grip)
        {

            info.Add(StrResources.stSection + " " + UIEditControlsMgr.ShowCoords(null, _StartCoords.X, _StartCoords.Y, _StartCoords.Z));
            info.Add(StrResources.stSectionEnd + " " + UIEditControlsMgr.ShowCoords(null, _EndCoords.X, _EndCoords.Y, _EndCoords.Z));
            info.Add(UIEditControlsMgr.ShowMeasure(StrResources.stLength1, Length));
            info.Add(String.Format(StrResources.stBearingDip1, UnitsMgr.Convert(Bearing, UnitType.Angle).ToString(UIEditControlsMgr.UINumberFormat("BEARING")), UnitsMgr.Convert(Dip, UnitType.Angle).ToString(UIEditControlsMgr.UINumberFormat("DIP_ANGLE"))));
            info.Add(UIEditControlsMgr.ShowMeasure(StrResources.stThickness, _Thickness));
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Gives six coordinates at three decimals, separated by tabs, followed by the section
            // label.
            return String.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f3}\t{4:f3}\t{5:f3}\t{6}", _StartCoords.X, _StartCoords.Y, _StartCoords.Z, _EndCoords.X, _EndCoords.Y, _EndCoords.Z, StrResources.stSection, Layer.Name);
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // Passes the owner and the selected group to the dialog. Only an accepted dialog posts
            // the notification and reports the edit as done.
            if (frmEditSectionClassDlg.Execute(AppUtils.MainForm,Owner,group))
            {
                NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
                return true;
            }
            return false;
        }


        /// <summary>
        /// Print version of the render method. Draws the section line with end ticks and optional labels.
        /// </summary>
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Half the length of each end tick. It is divided by the on-page line length below, so
            // ticks keep the same printed size at any scale.
            float lineHalfWidthWorld = 7.0f;

            Point aP = viewport.WorldToRect(_StartCoords, rect);
            Point cP = viewport.WorldToRect(_EndCoords, rect);

            // Calculate line vector
            float xp = cP.X - aP.X;
            float yp = cP.Y - aP.Y;

            // Calculate line vector in view space so the width of the lines is correct
            float lineDist = (float)Math.Sqrt(xp * xp + yp * yp);
            // The tick offsets divide by lineDist, so a line whose ends map to the same point is
            // not drawn.
            if (lineDist == 0)
                return;                 // Skip 0 length dash

            // Black-and-white output forces black; otherwise the layer colour is used, with the
            // layer's line style as the dash pattern.
            Color lColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;

            using (Pen lPen = new Pen(lColor))
            {
                lPen.DashStyle = EVOpenGLControl.DashStyleFromLayerLineStyle(_Layer.LineStyle);
                gr.DrawLine(lPen, aP, cP);

                // Draws a tick across the end point along the perpendicular (-yp, xp). For
                // example, a line from (0,0) to (10,0) gives xp=10, yp=0 and lineDist=10, so the
                // tick runs from (10,7) to (10,-7).
                gr.DrawLine(lPen,
                     new Point(Convert.ToInt32(cP.X - yp * lineHalfWidthWorld / lineDist), Convert.ToInt32(cP.Y + xp * lineHalfWidthWorld / lineDist)),
                     new Point(Convert.ToInt32(cP.X + yp * lineHalfWidthWorld / lineDist), Convert.ToInt32(cP.Y - xp * lineHalfWidthWorld / lineDist))
                    );
                // Draws the same perpendicular tick at the start point.
                gr.DrawLine(lPen,
                     new Point(Convert.ToInt32(aP.X - yp * lineHalfWidthWorld / lineDist), Convert.ToInt32(aP.Y + xp * lineHalfWidthWorld / lineDist)),
                     new Point(Convert.ToInt32(aP.X + yp * lineHalfWidthWorld / lineDist), Convert.ToInt32(aP.Y - xp * lineHalfWidthWorld / lineDist))
                    );
            }

            // When labels are shown, the ID is written in black at the start point, and the ID
            // with a prime mark is written at the end point.
            if (_Layer.ShowLabels)
            {
                Color lColor2 = Color.Black;
                Point aP2 = viewport.WorldToRect(StartCoords, rect);
                Point cP2 = viewport.WorldToRect(EndCoords, rect);
                using (Brush brush = new SolidBrush(lColor2))
                {
                    SizeF meas = gr.MeasureString(_ID, viewport.TextPrintFont);
                    gr.DrawString(_ID, viewport.TextPrintFont, brush, aP2.X, aP2.Y);
                    gr.DrawString(_ID + "'", viewport.TextPrintFont, brush, cP2.X, cP2.Y);
                }
            }
        }


    }
}
