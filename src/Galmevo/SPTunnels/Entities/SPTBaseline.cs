/*
 * Baseline entity that adds a string ID to the base baseline's start and end points. It prints as
 * a line in the layer style and, when the layer shows labels, adds the fixed end labels A and B.
 * XML persistence writes the base data and then the ID through explicit interface members. Editing
 * opens a dialog for the owner's baselines and then broadcasts a baseline-changed notification.
 */
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Tools;
using Galmevo.SPTunnels.ViewObjects;
using QuateLio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable()]
    public class SPTBaseline : BaseBaseline, IXmlSerializable
    {
        #region Construction
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public SPTBaseline() { }

        public SPTBaseline(string id)
        {
            _ID = id;
        }

        /// <summary>
        /// The end points are copied into the base's existing vectors, and the ID comes from the
        /// design data's Name.
        /// </summary>
        public SPTBaseline(T3DVector point1, T3DVector point2, SPTBaselineDesignData data)
        {
            StartCoords.AssignData(point1);
            EndCoords.AssignData(point2);
            _ID = data.Name;
        }

        /// <summary>
        /// Fixed labels, not stored or serialized.
        /// </summary>
        public string LeftMarkerID { get { return "A"; } }

        public string RightMarkerID { get { return "B"; } }

        #endregion

        #region Printing
        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Without an owner nothing is printed, not even the line.
            if (Owner == null) return;

            Color worldColor = viewport.CheckPrintColor(_Layer.LayerColor);
            using (Pen thePen = EVOpenGLControl.CustomDashPen(worldColor, (float)_Layer.LineWeight, _Layer.LineStyle))
            {
                gr.DrawLine(thePen,
                    viewport.WorldToRect(StartCoords, rect),
                    viewport.WorldToRect(EndCoords, rect));
            }

            // when labels are shown, render the baseline end markers
            if (_Layer.ShowLabels)
            {
                Point startP = viewport.WorldToRect(StartCoords, rect);
                Point endP = viewport.WorldToRect(EndCoords, rect);
                using (Brush thePen = new SolidBrush(worldColor))
                {
                    // The A label is measured so its right edge ends at the start point, while B
                    // begins at the end point, keeping both labels outside the line.
                    SizeF textSize = gr.MeasureString(LeftMarkerID, viewport.TextPrintFont);
                    gr.DrawString(LeftMarkerID, viewport.TextPrintFont, thePen,
                        startP.X - textSize.Width, startP.Y);
                    gr.DrawString(RightMarkerID, viewport.TextPrintFont, thePen,
                        endP.X, endP.Y);
                }
            }
        }
        #endregion


        protected override IList GetCollection()
        {
            // Only an SPTBlast owner gives a collection; other owners give null.
            if (Owner != null && Owner is SPTBlast)
                return (Owner as SPTBlast).Baselines;
            return (null);
        }

        #region IXmlSerializable Members

        #region Serialisation
        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Base data must be read before the ID, matching the write order.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader xreader = reader as XmlExtendedReader;
            // The current ID is passed along with the element name.
            _ID = xreader.ReadString("ID", _ID);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            XmlExtendedWriter xwriter = writer as XmlExtendedWriter;
            xwriter.WriteValue("ID", _ID);
        }
        #endregion
        #endregion

        #region Implementation of ICloneable
        public override Object Clone()
        {
            SPTBaseline aClone = new SPTBaseline();
            aClone.AssignData(this, UndoManager.AssignDataType.Clone);
            return (aClone);
        }

        /// <summary>
        /// Base data is copied before the type check; any other type then throws ArgumentException.
        /// </summary>
        public override void AssignData(Object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPTBaseline aBase = anObj as SPTBaseline;
            if (aBase == null)
                throw new ArgumentException("AssignData anObj is not a SPTBaseline");

            _ID = aBase._ID;
        }
        #endregion

        #region Override functions

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
                return new SPTBaselineViewObj(this, viewer);
            return null;
        }
        
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // Ask the user to edit the baselines, then post a change notification
            bool result = frmEditBaselineDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner, group);

            // The notification is posted whatever the dialog returns, including when it is
            // cancelled.
            Calnoza.WinForms.NotificationMgr.PostNotification(new Galmevo.SPCommon.NotifyBaselineOrMonitorChanged());
            return (result);
        }
        #endregion
    }
}
