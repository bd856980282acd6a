/*
 * Keeps a reference point, a reference polyline, a bounding polygon and settings together as one
 * editable drawing entity, and keeps a derived set of rows and holes in step with them. Setting
 * any of the three geometry properties, finishing a grip move or reading from XML calls
 * CalculateHolePositions, which hands the inputs to a CurvedReferenceCalculator and takes back its
 * Rows and Holes. Grip access, movement and extents all walk the same fixed order: reference point
 * first, then reference-line vertices, then polygon vertices. A second class holds one computed
 * hole, with a collar position, length, angle and bearing from which a toe point is derived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.ViewObjects;
using Galmevo.SPCommon.Forms;

namespace Galmevo.SPCommon.Entities
{
    [XSerializable()]
    public class CurvedReferenceBaseline : BaseEntity
    {
        /// <summary>
        /// Input geometry; any of these may be null, in which case HasValidData fails and no rows
        /// or holes are produced.
        /// </summary>
        T3DVector _ReferencePoint;
        EVPolyline _ReferenceLine;
        EVPolyline _Polygon;
        CurvedReferenceSettings _Settings = new CurvedReferenceSettings();
        /// <summary>
        /// Derived output; CalculateHolePositions clears or replaces this list, so it is not edited
        /// independently of the inputs.
        /// </summary>
        List<CurvedReferenceBaselineHoleToAdd> _HolesToAdd = new List<CurvedReferenceBaselineHoleToAdd>();
        List<EVPolyline> _Rows = new List<EVPolyline>();

        /// <summary>
        /// Parameterless constructor, used by Clone before AssignData fills in the geometry and
        /// settings.
        /// </summary>
        public CurvedReferenceBaseline()
        {
        }

        public CurvedReferenceBaseline(ILayer layer) : base()
        {
            Layer = layer;
        }

        /// <summary>
        /// Chains through the layer constructor, then replaces the default settings object with the
        /// one passed in.
        /// </summary>
        public CurvedReferenceBaseline(CurvedReferenceSettings settings, ILayer layer) : this(layer)
        {
            _Settings = settings;
        }

        public T3DVector ReferencePoint
        {
            get { return _ReferencePoint; }
            set { SetReferencePoint(value); }
        }

        public EVPolyline ReferenceLine
        {
            get { return _ReferenceLine; }
            // Each geometry setter recalculates at once, so assigning point, line and polygon in
            // turn runs the check three times, and the calculator only runs once all three plus a
            // valid hole type are present.
            set { SetReferenceLine(value); }
        }

        public EVPolyline Polygon
        {
            get { return _Polygon; }
            set { SetPolygon(value); }
        }

        public CurvedReferenceSettings Settings
        {
            get { return _Settings; }
        }

        public List<CurvedReferenceBaselineHoleToAdd> HolesToAdd
        {
            get { return _HolesToAdd; }
        }

        public List<EVPolyline> Rows
        {
            get { return _Rows; }
        }

        public bool HasValidData()
        {
            // A HoleType of -1 is rejected along with any missing geometry.
            return _Polygon != null && _Settings.HoleType != -1 && _ReferenceLine != null && _ReferencePoint != null;
        }

        /// <summary>
        /// Clears the outputs first so that invalid input leaves Rows and HolesToAdd empty rather
        /// than stale. When the data is valid, both fields are replaced with the calculator's
        /// lists, so a list reference taken earlier from Rows or HolesToAdd no longer reflects the
        /// entity.
        /// </summary>
        public void CalculateHolePositions()
        {
            _Rows.Clear();
            _HolesToAdd.Clear();

            if (!HasValidData())
                return;

            var calculator = new CurvedReferenceCalculator(_Settings)
            {
                ReferencePoint = _ReferencePoint,
                ReferenceLine = _ReferenceLine,
                Polygon = _Polygon
            };

            calculator.CalculateHolePositions();

            _Rows = calculator.Rows;
            _HolesToAdd = calculator.Holes;
        }

        void SetReferencePoint(T3DVector referencePoint)
        {
            _ReferencePoint = referencePoint;
            CalculateHolePositions();
        }

        void SetReferenceLine(EVPolyline referenceLine)
        {
            _ReferenceLine = referenceLine;
            CalculateHolePositions();
        }

        void SetPolygon(EVPolyline polygon)
        {
            _Polygon = polygon;
            CalculateHolePositions();
        }

        #region Grips
        /// <summary>
        /// Counts grips in the shared order: one for the reference point if set, then one per
        /// reference-line vertex, then one per polygon vertex; for example a point, a 3-vertex line
        /// and a 4-vertex polygon give 8.
        /// </summary>
        public override int GripCount()
        {
            int count = 0;
            if (_ReferencePoint != null) count++;
            if (_ReferenceLine != null) count += _ReferenceLine.CoordsList.Count;
            if (_Polygon != null) count += _Polygon.CoordsList.Count;
            return count;
        }

        /// <summary>
        /// Maps a flat grip index onto the shared order by subtracting the size of each earlier
        /// group; with a point, a 3-vertex line and a 4-vertex polygon, grip 5 skips 1 + 3 and
        /// returns polygon vertex 1. An index past the last group returns null.
        /// </summary>
        public override T3DVector GetGrip(int grip)
        {
            int offset = 0;
            if (_ReferencePoint != null)
            {
                if (grip < offset + 1) return _ReferencePoint;
                offset++;
            }
            if (_ReferenceLine != null)
            {
                if (grip < offset + _ReferenceLine.CoordsList.Count) return _ReferenceLine.CoordsList[grip - offset];
                offset += _ReferenceLine.CoordsList.Count;
            }
            if (_Polygon != null)
            {
                if (grip < offset + _Polygon.CoordsList.Count) return _Polygon.CoordsList[grip - offset];
            }
            return null;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            if (_ReferencePoint != null) yield return _ReferencePoint;
            if (_ReferenceLine != null) foreach (T3DVector g in _ReferenceLine.CoordsList) yield return g;
            if (_Polygon != null) foreach (T3DVector g in _Polygon.CoordsList) yield return g;
        }
        #endregion

        #region Extents
        /// <summary>
        /// The origin is the first available point in grip order, or null when no geometry is set.
        /// </summary>
        public override T3DVector GetOrigin()
        {
            if (_ReferencePoint != null) return _ReferencePoint;
            if (_ReferenceLine != null && _ReferenceLine.CoordsList.Count > 0) return _ReferenceLine.CoordsList[0];
            if (_Polygon != null && _Polygon.CoordsList.Count > 0) return _Polygon.CoordsList[0];
            return null;
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            if (_ReferencePoint != null) yield return _ReferencePoint;
            if (_ReferenceLine != null) foreach (T3DVector g in _ReferenceLine.CoordsList) yield return g;
            if (_Polygon != null) foreach (T3DVector g in _Polygon.CoordsList) yield return g;
        }
        #endregion

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Only an OpenGL viewer gets a view object; any other viewer gets null.
            if (viewer is EVOpenGLControl)
                return new CurvedReferenceBaselineViewObj(this, viewer);
            else
                return null;
        }

        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            // Delegates entirely to the edit dialog with the owner and selected group; the
            // manager, view object and grip arguments are not used here.
            return frmEditCurvedReferenceBaselineDlg.Execute(Calnoza.WinForms.AppUtils.MainForm, Owner, group);
        }

        public override void Link()
        {
            base.Link();
        }

        public override void Unlink()
        {
            base.Unlink();
        }

        public override void Move(T3DVector offset, int grip)
        {
            // A grip of -1 leaves the entity untouched: no base move and no recalculation.
            if (grip == -1)
                return;

            base.Move(offset, grip);
            
            // Uses the same index arithmetic as GetGrip, and the moved flag stops a later group
            // from also being offset once the grip has been matched. If no reference point is set,
            // grip 0 falls to the first reference-line vertex.
            int offsetCounter = 0;
            bool moved = false;
            
            if (_ReferencePoint != null)
            {
                if (grip == 0)
                {
                    _ReferencePoint.AddVector(offset);
                    moved = true;
                }
                offsetCounter++;
            }
            
            if (!moved && _ReferenceLine != null && _ReferenceLine.CoordsList.Count > 0)
            {
                if (grip < offsetCounter + _ReferenceLine.CoordsList.Count)
                {
                    // The vertex is changed in place rather than through a property setter, so no
                    // recalculation happens until AfterMove below.
                    _ReferenceLine.CoordsList[grip - offsetCounter].AddVector(offset);
                    moved = true;
                }
                offsetCounter += _ReferenceLine.CoordsList.Count;
            }
            
            if (!moved && _Polygon != null && _Polygon.CoordsList.Count > 0)
            {
                if (grip < offsetCounter + _Polygon.CoordsList.Count)
                {
                    _Polygon.CoordsList[grip - offsetCounter].AddVector(offset);
                }
            }

            AfterMove();
        }

        public override void AfterMove()
        {
            // Rebuilds rows and holes from the moved geometry before the base class handles its
            // own post-move work.
            CalculateHolePositions();
            base.AfterMove();
        }

        protected override IList GetCollection()
        {
            // The entity lives in the owning SPBlast's SurveyEntities list; with any other owner
            // there is no collection.
            if (Owner is SPBlast)
                return ((SPBlast)Owner).SurveyEntities;
            else
                return null;
        }

        #region Serialization Functions
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            XmlExtendedReader xReader = reader as XmlExtendedReader;
            _ReferencePoint = (T3DVector)xReader.ReadObjectValue("ReferencePoint");
            _ReferenceLine = (EVPolyline)xReader.ReadObjectValue("ReferenceLine");
            _Polygon = (EVPolyline)xReader.ReadObjectValue("Polygon");
            _Settings = (CurvedReferenceSettings)xReader.ReadObjectValue("Settings");
            // Stored rows and holes are read, but the CalculateHolePositions call that follows
            // clears them and either leaves them empty or replaces them with freshly computed
            // lists.
            xReader.ReadList("Rows", _Rows);
            xReader.ReadList("HolesToAdd", _HolesToAdd);
            CalculateHolePositions();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("ReferencePoint", _ReferencePoint);
            xWriter.WriteValue("ReferenceLine", _ReferenceLine);
            xWriter.WriteValue("Polygon", _Polygon);
            xWriter.WriteValue("Settings", _Settings);
            xWriter.WriteList("Rows", _Rows);
            xWriter.WriteList("HolesToAdd", _HolesToAdd);
        }
        #endregion

        public override object Clone()
        {
            CurvedReferenceBaseline cb = new CurvedReferenceBaseline();
            cb.AssignData(this);
            return cb;
        }

        /// <summary>
        /// Deep-clones the input geometry and settings; Rows and HolesToAdd are neither copied nor
        /// recalculated, so a fresh Clone starts with empty outputs.
        /// </summary>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            var cb = anObj as CurvedReferenceBaseline;

            if (cb == null)
            {
                throw new ArgumentException("Attempted AssignData from non CurvedReferenceBaseline object");
            }
            else
            {
                _Polygon = (cb._Polygon == null) ? null : (EVPolyline)cb._Polygon.Clone();
                _ReferenceLine = (cb._ReferenceLine == null) ? null : (EVPolyline)cb._ReferenceLine.Clone();
                _ReferencePoint = (cb._ReferencePoint == null) ? null : (T3DVector)cb._ReferencePoint.Clone();
                _Settings = (CurvedReferenceSettings)cb._Settings.Clone();
            }
        }
    }

    [XSerializable()]
    public class CurvedReferenceBaselineHoleToAdd : System.Xml.Serialization.IXmlSerializable, ICloneable
    {
        public string _HoleID;
        public T3DVector _Coords;
        public double _Length;
        public double _Angle;
        public double _Bearing;

        public CurvedReferenceBaselineHoleToAdd()
        {
        }

        /// <summary>
        /// Builds a unit direction from the angle and bearing in radians: the angle is measured
        /// from straight down and the bearing turns from +Y toward +X. With angle 0 the direction
        /// is (0, 0, -1), so a length of 10 from (0, 0, 0) gives a toe at (0, 0, -10); with angle
        /// π/2 and bearing 0 it is (0, 1, 0), which is horizontal toward +Y.
        /// </summary>
        public T3DVector ToePt()
        {
            double sinAngle = Math.Sin(_Angle);
            T3DVector unitDip = new T3DVector(Math.Sin(_Bearing) * sinAngle,
                                              Math.Cos(_Bearing) * sinAngle,
                                              -Math.Cos(_Angle));
            return _Coords + _Length * unitDip;
        }

        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xReader = reader as XmlExtendedReader;
            xReader.ReadString("HoleID", _HoleID);
            _Coords = (T3DVector)xReader.ReadObjectValue("Coords");
            _Length = xReader.ReadDouble("Length", _Length);
            _Angle = xReader.ReadDouble("Angle", _Angle);
            _Bearing = xReader.ReadDouble("Bearing", _Bearing);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("HoleID", _HoleID);
            xWriter.WriteValue("Coords", _Coords);
            xWriter.WriteValue("Length", _Length);
            xWriter.WriteValue("Angle", _Angle);
            xWriter.WriteValue("Bearing", _Bearing);
        }
        #endregion

        #region ICloneable Members
        public object Clone()
        {
            CurvedReferenceBaselineHoleToAdd c = new CurvedReferenceBaselineHoleToAdd();
            c.AssignData(this);
            return c;
        }

        public void AssignData(object anObj)
        {
            // The single-argument form defaults to the Clone assign type.
            AssignData(anObj, QuateLio.UndoManager.AssignDataType.Clone);
        }

        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            CurvedReferenceBaselineHoleToAdd h = anObj as CurvedReferenceBaselineHoleToAdd;
            if (h == null)
            {
                throw new ArgumentException(
                    "Attempted AssignData from non CurvedReferenceBaselineHoleToAdd object");
            }
            else
            {
                _HoleID = h._HoleID;
                // Coords are rebuilt as a new T3DVector from the source rather than sharing the
                // source's reference.
                _Coords = new T3DVector(h._Coords);
                _Length = h._Length;
                _Angle = h._Angle;
                _Bearing = h._Bearing;
            }
        }
        #endregion
    }
}
