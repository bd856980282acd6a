/*
 * Holds a tunnel profile as a closed polyline, with two vertex indices that mark the left and
 * right rock markers plus an IREDES line table for compass and tape survey capture. The markers
 * are stored as indices into CoordsList, so any step that removes vertices must keep them valid.
 * AtDelete and RemoveDuplicates do this by saving the marker coordinates first and then re-finding
 * the nearest surviving vertex with IndexOfNearest. PrepareEndPoints computes the markers from the
 * geometry, and FixFloorPoints clears indices that have fallen past the end of the list. Printing
 * draws the closed outline with the layer's pen and, when labels are shown, "LM" and "RM" at the
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.IREDES;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.ViewObjects;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Printing;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Tools;
using Galmevo.SPTunnels.ViewObjects;
using QuateLio;
using static QuateLio.UndoManager;
using SPTunnels.Classes;
using System.Xml.Serialization;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable]
    public class SPTCustomProfileObject : PolylineClass, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Vertices closer than this distance to their neighbour are merged by RemoveDuplicates.
        /// </summary>
        private const double DUPLICATE_TOLERANCE = 0.05;

        /// <summary>
        /// Copies of the marker coordinates, taken by SaveMarkers and used by RestoreMarkers to
        /// find the nearest vertices again.
        /// </summary>
        private T3DVector _SaveLeftMarker = null;
        private T3DVector _SaveRightMarker = null;

        public SPTCustomProfileObject()
        {
            PolylineType = PolylineClassType.ProfileObject;
        }

        /// <summary>
        /// Index into CoordsList; -1 means no marker is set.
        /// </summary>
        private int _StartPoint = -1;
        /// <summary>
        /// Left rock marker.
        /// </summary>
        public int StartPoint
        {
            get { return _StartPoint; }
            set { _StartPoint = value; }
        }

        private int _EndPoint = -1;
        /// <summary>
        /// Right rock marker.
        /// </summary>
        public int EndPoint
        {
            get { return _EndPoint; }
            set { _EndPoint = value; }
        }

        /// <summary>
        /// Line table used for compass and tape survey data capture.
        /// </summary>
        private IredesProfileLineTable _IredesLineTable = new IredesProfileLineTable();

        public IredesProfileLineTable IredesLineTable
        {
            get
            {
                return _IredesLineTable;
            }
        }

        /// <summary>
        /// Returns a new vector rather than the list entry, and null when the marker is unset or
        /// its index is past the end of the list.
        /// </summary>
        public T3DVector LeftMarker
        {
            get
            {
                // assumes clone
                if (_StartPoint != -1 && _StartPoint < CoordsList.Count)
                {
                    return new T3DVector(CoordsList[_StartPoint]);
                }
                return null;
            }
        }

        public T3DVector RightMarker
        {
            get
            {
                // assumes clone
                if (_EndPoint != -1 && _EndPoint < CoordsList.Count)
                {
                    return new T3DVector(CoordsList[_EndPoint]);
                }
                return null;
            }
        }

        public void PrepareEndPoints()
        {
            // Overwrites both marker indices with values computed from the current vertex list.
            global::SPTunnels.Classes.GeometricCalculations.FindProfileFloorMarkers(this.CoordsList, out this._StartPoint, out this._EndPoint);
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Fewer than two vertices cannot form an outline, so nothing is printed.
            if (CoordsList.Count < 2)
            {
                return;
            }

            Point[] vertices = new Point[CoordsList.Count];
            for (int i = 0; i < CoordsList.Count; i++)
            {
                vertices[i] = viewport.WorldToRect(CoordsList[i], rect);
            }

            Color color = viewport.CheckPrintColor(_Layer.LayerColor);

            using (Pen p = EVOpenGLControl.CustomDashPen(color, (float)_Layer.LineWeight, _Layer.LineStyle))
            {
                // DrawPolygon closes the shape from the last vertex back to the first.
                gr.DrawPolygon(p, vertices);
            }

            if (Layer.ShowLabels)
            {
                Color tColor = viewport.CheckPrintColor(Color.Black);
                SizeF tTextSize = gr.MeasureString("LM", viewport.TextPrintFont);

                using (Brush tBrush = new SolidBrush(tColor))
                {
                    if (_EndPoint > -1)
                    {
                        gr.DrawString("RM", viewport.TextPrintFont, tBrush, viewport.WorldToRect(CoordsList[_EndPoint], rect));
                    }
                    if (_StartPoint > -1)
                    {
                        Point ptLeftMarker = viewport.WorldToRect(CoordsList[_StartPoint], rect);
                        // Shifts the left label left by its own measured width so that it ends at
                        // the marker vertex; the right label starts at its vertex.
                        ptLeftMarker.X = ptLeftMarker.X - Convert.ToInt32(tTextSize.Width);
                        gr.DrawString("LM", viewport.TextPrintFont, tBrush, ptLeftMarker);
                    }
                }
            }
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return frmEditCustomProfileObject.Execute(AppUtils.MainForm, Owner, group, editViewObj, grip);
        }

        /// <summary>
        /// Resets an index that is at or past the end of the list to -1. For example, with 5
        /// vertices a StartPoint of 5 becomes -1.
        /// </summary>
        public void FixFloorPoints()
        {
            if (_StartPoint >= this.CoordsList.Count)
            {
                _StartPoint = -1;
            }
            if (_EndPoint >= this.CoordsList.Count)
            {
                _EndPoint = -1;
            }
        }

        public int IndexOfNearest(T3DVector p0)
        {
            // Returns -1 for a null point or fewer than three vertices, so a restore on a
            // degenerate profile clears the marker.
            if (CoordsList.Count < 3 || p0 == null)
            {
                return -1;
            }

            double minDistance = Double.MaxValue;
            int nearestIndex = -1;

            for (int i = 0; i < CoordsList.Count; i++)
            {
                // The strict comparison keeps the first vertex found when two are equally close.
                if (EVGeometricAlgor.Distance3D(CoordsList[i], p0) < minDistance)
                {
                    minDistance = EVGeometricAlgor.Distance3D(CoordsList[i], p0);
                    nearestIndex = i;
                }
            }
            return nearestIndex;
        }

        public void SaveMarkers()
        {
            // Copies are taken so that later vertex edits cannot change the saved positions.
            _SaveLeftMarker = (_StartPoint > -1) ? new T3DVector(CoordsList[_StartPoint]) : null;
            _SaveRightMarker = (_EndPoint > -1) ? new T3DVector(CoordsList[_EndPoint]) : null;
        }

        public void RestoreMarkers()
        {
            // A marker that was unset when saved keeps its current index.
            if (_SaveLeftMarker != null)
            {
                _StartPoint = IndexOfNearest(_SaveLeftMarker);
            }

            if (_SaveRightMarker != null)
            {
                _EndPoint = IndexOfNearest(_SaveRightMarker);
            }
        }

        /// <summary>Removes one vertex; the markers move to the nearest surviving vertex.</summary>
        public void AtDelete(int index)
        {
            SaveMarkers();
            CoordsList.RemoveAt(index);
            RestoreMarkers();
        }

        /// <summary>
        /// Merges neighbouring vertices closer than DUPLICATE_TOLERANCE, treating the list as
        /// closed.
        /// </summary>
        public void RemoveDuplicates()
        {
            SaveMarkers();

            for (int i = 0; i < CoordsList.Count; )
            {
                T3DVector p1 = CoordsList[i];
                // The wrap-around makes the last vertex compare with vertex 0, and if they are
                // close, vertex 0 is removed.
                T3DVector p2 = CoordsList[(i + 1) % CoordsList.Count];

                if (EVGeometricAlgor.Distance3D(p1, p2) < DUPLICATE_TOLERANCE)
                {
                    // i is not advanced after a removal, so the same vertex is then compared with
                    // its new neighbour. For example, with A, B 0.02 from A, then C, B is removed
                    // and A is next compared with C.
                    CoordsList.RemoveAt((i + 1) % CoordsList.Count);
                }
                else
                {
                    i++;
                }
            }

            RestoreMarkers();
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if(viewer is EVOpenGLControl)
            {
                return new SPTProfileObjectViewObj(this, viewer);
            }
            return null;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPTCustomProfileObject profObj = anObj as SPTCustomProfileObject;
            if (profObj == null)
            {
                throw new ArgumentException("Attempted AssignData from non SPTCustomProfileObject object");
            }

            // The marker indices are copied as numbers, so they are correct only if
            // base.AssignData gave this object the same vertex list.
            this._StartPoint = profObj._StartPoint;
            this._EndPoint = profObj._EndPoint;
            // The line table is cloned into the existing instance rather than shared with the
            // source.
            this._IredesLineTable.AssignData(profObj._IredesLineTable, QuateLio.UndoManager.AssignDataType.Clone);
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;

            this._StartPoint = extReader.ReadInt("StartPoint", this._StartPoint);
            this._EndPoint = extReader.ReadInt("EndPoint", this._EndPoint);

            // A file without a line table gives null here, which is replaced by an empty table so
            // the property never returns null.
            this._IredesLineTable = (IredesProfileLineTable)extReader.ReadObjectValue("LineTable");
            if (_IredesLineTable == null)
            {
                _IredesLineTable = new IredesProfileLineTable();
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;

            extWriter.WriteValue("StartPoint", _StartPoint);
            extWriter.WriteValue("EndPoint", _EndPoint);
            // The table is written as a nested value, matching ReadObjectValue in ReadXml.
            extWriter.WriteValue("LineTable", _IredesLineTable);
        }

        public override object Clone()
        {
            SPTCustomProfileObject clone = new SPTCustomProfileObject();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }
    }
}
