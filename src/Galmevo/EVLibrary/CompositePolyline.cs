/*
 * Holds a set of polylines as one entity, each of which may be closed, and serves them to drawing,
 * culling, segment, grip, text and XML code by walking the same _Lines list. A closed polyline is
 * treated as wrapping from its last point back to its first, while an open one ends at its last
 * point. Copies go through AssignData, which deep-clones the list so that two entities never share
 * polyline objects. Grips are the first point of each polyline, so grip indices follow list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calnoza.Utils;
using System.Xml;
using Calnoza.Utils.IO;
using System.Drawing;
using System.Xml.Serialization;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A ComplexEntity consisting of multiple (optionally closed) polylines    
    /// </summary>
    [XSerializable]
    public class CompositePolyline : BaseEntity, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Owned polylines in order; grip N and the Nth entry in CopyText and the XML list all
        /// refer to the same polyline.
        /// </summary>
        protected List<EVPolyline> _Lines = new List<EVPolyline>();  /* complete lines for polyline */

        /// <summary>
        /// Default constructor
        /// </summary>
        public CompositePolyline()
        {
            UseOwnStates = true;
            Immobile = true;
            UnSelectable = false;  // enable selection of individual grip points
        }
        /// <summary>
        /// Constructor with layer
        /// </summary>
        /// <param name="layer">LAyer object layer</param>
        public CompositePolyline(ILayer layer)
            : this()
        {
            Layer = layer;
        }
        /// <summary>
        /// Constructor with layer and contained lines; the first polyline colour is used as drawing colour
        /// </summary>
        /// <param name="layer">Layer</param>
        /// <param name="lines">The consituent lines</param>
        public CompositePolyline(ILayer layer, IEnumerable<EVPolyline> lines)
            : this(layer)
        {
            _Lines.AddRange(lines);
            // Runs after AddRange, so an empty sequence leaves DrawingColor at whatever the base
            // sets.
            EVPolyline firstPoly = lines.FirstOrDefault();
            if (firstPoly != null)
            {
                DrawingColor = firstPoly.DrawingColor;
            }
        }
        /// <summary>
        /// Returns the live list, so changes made through it act on this entity directly.
        /// </summary>
        public List<EVPolyline> Lines { get { return _Lines; } }
        public int Count { get { return _Lines.Count; } }

        public override void GetExtents(T3DRectPrism extents)
        {
            // With no polylines the extents are left unchanged.
            foreach (EVPolyline poly in _Lines)
            {
                extents.Include(poly);
            }
        }
        public override void AddInformation(List<string> info, int grip)
        {
            base.AddInformation(info, grip);
        }
        #region Interface Implementations
        public void AddLine(EVPolyline line)
        {
            _Lines.Add(line);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVCompositePolylineViewObj(this, viewer) : (IViewObject)null;
        }
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return Forms.frmEditCompositePolylineClassDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner, group);
        }

        public override void PrintRender(System.Drawing.Graphics gr, System.Drawing.Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            foreach (EVPolyline poly in _Lines)
            {
                System.Drawing.Point[] pts = poly.CoordsList.Select(x => viewport.WorldToRect(x, rect)).ToArray();      // convert to a point array because WorldToRect does not have a direct pointF equivalent
                // The colour follows the layer when the viewport asks for it; otherwise each
                // polyline keeps its own colour, while width and dash style always come from the
                // entity's layer.
                Color useColor = viewport.UseLayerColor ? Layer.LayerColor : poly.DrawingColor;
                using (Pen pen = EVOpenGLControl.CustomDashPen(useColor, _Layer.LineWeight, _Layer.LineStyle))
                {
                    if (poly.Closed)
                    {
                        // AddPolygon closes the figure, drawing the final edge from the last point
                        // back to the first.
                        using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            path.AddPolygon(pts);
                            gr.DrawPath(pen, path);
                        }
                    }
                    else
                    {
                        gr.DrawLines(pen, pts.Select(x => (PointF)x).ToArray());
                    }
                }
            }
        }

        public override bool CheckForViewCulling(IEditView editor)
        {
            // Only vertices are tested: the first vertex found inside the clip box returns false
            // and stops the scan, and true is returned only when every vertex lies outside.
            foreach (EVPolyline poly in _Lines)
            {
                foreach (T3DVector coord in poly.CoordsList)
                {
                    if (editor.CheckPointInClipBox(coord))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public override IEnumerable<Classes.SimpleLineSegment> GetLineSegments()
        {
            foreach (EVPolyline poly in _Lines)
            {
                if (poly.Closed)
                {
                    // For n points this yields n segments, with the modulo joining the last point
                    // back to the first, so 4 points give 0-1, 1-2, 2-3 and 3-0.
                    for (int i = 0; i < poly.CoordsList.Count; i++)
                    {
                        yield return new Classes.SimpleLineSegment(poly.CoordsList[i], poly.CoordsList[(i + 1) % poly.CoordsList.Count]);
                    }
                }
                else
                {
                    // For n points this yields n-1 segments, and none when the list is empty
                    // because the bound is then -1.
                    for (int i = 0; i < poly.CoordsList.Count - 1; i++)
                    {
                        yield return new Classes.SimpleLineSegment(poly.CoordsList[i], poly.CoordsList[i + 1]);   // we can cut the last piece off
                    }
                }
            }
        }

        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            // Only another CompositePolyline can be copied here; any other type raises
            // ArgumentException before any state is touched.
            if (!(anObj is CompositePolyline aLines))
            {
                throw new ArgumentException("Attempted AssignData from non CompositePolyline object");
            }
            base.AssignData(anObj, assignType);
            // Deep-cloning the list keeps undo copies and clones from sharing polylines with the
            // source.
            _Lines = CalnozaUtils.DeepCloneList(aLines._Lines);
        }
        /// <summary>
        /// Get reference point for drawing and editing
        /// </summary>
        /// <returns></returns>
        public override T3DVector GetOrigin()
        {
            // Uses the first point of the first polyline, or a new default vector when there are
            // no polylines or the first one has no points.
            return _Lines.Count > 0 && _Lines[0].CoordsList.Count > 0 ? new T3DVector(_Lines[0].CoordsList[0]) : new T3DVector();
        }
        /// <summary>
        /// Get grips on element, the first point of each line
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<T3DVector> Grips()
        {
            foreach (var item in _Lines)
            {
                // Every polyline must have at least one point here, because index 0 is read
                // without a check.
                yield return item.CoordsList[0];
            }
        }
        /// <summary>
        /// Get particular grip position
        /// </summary>
        /// <returns></returns>
        public override T3DVector GetGrip(int grip)
        {
            // An index outside the list returns null instead of throwing, and valid indices match
            // the order that Grips yields.
            return grip >= 0 && grip < _Lines.Count ? _Lines[grip].CoordsList[0] : null;
        }
        /// <summary>
        /// Get number of grips on element
        /// </summary>
        /// <returns></returns>
        public override int GripCount()
        {
            return _Lines.Count;
        }

        public override string CopyText()
        {
            StringBuilder sb = new StringBuilder();
            // The text starts with a header and the layer name, then one block per polyline:
            // start, True or False for Closed, one tab-separated X Y Z line per point at three
            // decimals, and end.
            sb.AppendLine("CompositePolyline");
            sb.AppendLine(Layer.Name);
            foreach (EVPolyline poly in _Lines)
            {
                sb.AppendLine("start");
                sb.AppendLine(poly.Closed.ToString());
                foreach (T3DVector vector in poly.CoordsList)
                {
                    sb.AppendLine($"{vector.X:f3}\t{vector.Y:f3}\t{vector.Z:f3}");
                }
                sb.AppendLine("end");
            }
            return sb.ToString();
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader mReader = reader as XmlExtendedReader;
            // Uses the same "Coords" element name as WriteXml, so the two must change together.
            mReader.ReadList("Coords", _Lines);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter mWriter = writer as XmlExtendedWriter;
            mWriter.WriteList("Coords", _Lines);
        }


        public override object Clone()
        {
            // must do something like this for all classes to allow deep copy to function using the ICloneable interface in the 
            // List<T> deepclone options.
            CompositePolyline l = new CompositePolyline();
            // The new instance starts from the default constructor's flags before AssignData
            // copies the base data and deep-clones the lines.
            l.AssignData(this);
            return l;
        }
        #endregion
    }
}
