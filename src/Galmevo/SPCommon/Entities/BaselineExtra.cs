/*
 * Holds the inputs for a curved-reference hole layout (a reference point, a reference line, a
 * polygon and settings) and keeps the derived rows and holes in step with them. Assigning any of
 * the three geometry properties stores the value and reruns CalculateHolePositions, which passes
 * the inputs to a CurvedReferenceCalculator and takes its rows and holes. The grip, origin and
 * extent methods walk the same order: reference point, then reference-line vertices, then polygon
 * vertices. XML persistence and AssignData carry only the inputs and settings, not the derived
 * rows or holes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.ViewObjects;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Entities
{
    [XSerializable()]
    public class BaselineExtra : BaseEntity
    {
        private T3DVector _ReferencePoint;
        private EVPolyline _ReferenceLine;
        private EVPolyline _Polygon;
        /// <summary>
        /// Starts as a fresh instance so HasValidData can read HoleType on a default-constructed
        /// entity; the settings constructor replaces it.
        /// </summary>
        private CurvedReferenceSettings _Settings = new CurvedReferenceSettings();
        private List<CurvedReferenceBaselineHoleToAdd> _HolesToAdd = new List<CurvedReferenceBaselineHoleToAdd>();
        /// <summary>
        /// Derived output of CalculateHolePositions; the list object itself is swapped for the
        /// calculator's list on each successful run.
        /// </summary>
        private List<EVPolyline> _Rows = new List<EVPolyline>();
        
        public BaselineExtra() { }

        public BaselineExtra(ILayer layer) 
        {
            Layer = layer;
        }

        public BaselineExtra(CurvedReferenceSettings settings, ILayer layer) : this(layer)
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

            set { SetReferenceLine(value); }
        }

        public EVPolyline Polygon
        {
            get { return _Polygon; }

            set { SetPolygon(value); }
        }

        public CurvedReferenceSettings Settings { get { return _Settings; } }
        public List<CurvedReferenceBaselineHoleToAdd> HolesToAdd { get { return _HolesToAdd; } }
        
        public List<EVPolyline> Rows {get { return _Rows; }}

        /// <summary>
        /// All three geometry inputs must be set and HoleType must not be -1 before a layout is
        /// computed.
        /// </summary>
        public bool HasValidData()
        {
            return _Polygon != null && _Settings.HoleType != -1 && _ReferenceLine != null && _ReferencePoint != null;
        }
        
        public void CalculateHolePositions()
        {
            // Clearing before the validity check means invalid input leaves both lists empty
            // rather than keeping a layout from older inputs.
            _Rows.Clear();
            _HolesToAdd.Clear();

            if (!HasValidData()) return;

            var calc = new CurvedReferenceCalculator(_Settings);
            calc.ReferencePoint = _ReferencePoint;
            calc.ReferenceLine = _ReferenceLine;
            calc.Polygon = _Polygon;
            calc.CalculateHolePositions();

            // The fields are pointed at the calculator's lists rather than filled in, so a list
            // obtained earlier from Rows or HolesToAdd is no longer the one this entity holds.
            _Rows = calc.Rows;
            _HolesToAdd = calc.Holes;
        }

        /// <summary>
        /// Each setter recalculates at once, so while the inputs are set one by one the lists stay
        /// empty until the last of the three is in place.
        /// </summary>
        private void SetReferencePoint(T3DVector referencePoint)
        {
            _ReferencePoint = referencePoint;
            CalculateHolePositions();
        }

        private void SetReferenceLine(EVPolyline referenceLine)
        {
            _ReferenceLine = referenceLine;
            CalculateHolePositions();
        }

        private void SetPolygon(EVPolyline polygon)
        {
            _Polygon = polygon;
            CalculateHolePositions();
        }

        /// <summary>
        /// Must count in the same order GetGrip indexes. Example: a reference point, a 3-vertex
        /// line and a 4-vertex polygon give 1 + 3 + 4 = 8.
        /// </summary>
        public override int GripCount()
        {
            int count = 0;
            if (_ReferencePoint != null)
                count++;
            if (_ReferenceLine != null)
                count += _ReferenceLine.CoordsList.Count;
            if (_Polygon != null)
                count += _Polygon.CoordsList.Count;

            return count;
        }

        /// <summary>
        /// Maps a flat grip index onto the parts in order, skipping absent ones. With the 1/3/4
        /// example: grip 0 is the point, 1 to 3 are line vertices 0 to 2, 4 to 7 are polygon
        /// vertices 0 to 3, and 8 returns null.
        /// </summary>
        public override T3DVector GetGrip(int grip)
        {
            int cumul = 0;
            if (_ReferencePoint != null)
            {
                if (grip < cumul + 1)
                    return _ReferencePoint;
                cumul++;
            }
            if (_ReferenceLine != null)
            {
                if (grip < cumul + _ReferenceLine.CoordsList.Count)
                    return _ReferenceLine.CoordsList[grip - cumul];
                cumul += _ReferenceLine.CoordsList.Count;
            }
            if (_Polygon != null && grip < cumul + _Polygon.CoordsList.Count)
                return _Polygon.CoordsList[grip - cumul];

            return null;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            if (_ReferencePoint != null)
                yield return _ReferencePoint;
            if (_ReferenceLine != null)
                foreach (var p in _ReferenceLine.CoordsList)
                    yield return p;
            if (_Polygon != null)
                foreach (var p in _Polygon.CoordsList)
                    yield return p;
        }

        /// <summary>
        /// Falls back part by part, so an entity with only a polygon uses its first vertex; returns
        /// null when nothing is set or the lists are empty.
        /// </summary>
        public override T3DVector GetOrigin()
        {
            if (_ReferencePoint != null)
                return _ReferencePoint;
            if (_ReferenceLine != null && _ReferenceLine.CoordsList.Count > 0)
                return _ReferenceLine.CoordsList[0];
            if (_Polygon != null && _Polygon.CoordsList.Count > 0)
                return _Polygon.CoordsList[0];
            return null;
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            if (_ReferencePoint != null)
                yield return _ReferencePoint;
            if (_ReferenceLine != null)
                foreach (var p in _ReferenceLine.CoordsList)
                    yield return p;
            if (_Polygon != null)
                foreach (var p in _Polygon.CoordsList)
                    yield return p;
        }

        /// <summary>
        /// Only an EVOpenGLControl viewer gets a view object; any other viewer gets null.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if(viewer is EVOpenGLControl)
                return new BaselineExtraViewObj(this, viewer);
            return null;
        }

        public override void Link()
        {
            base.Link();            
        }

        public override void Unlink()
        {
            base.Unlink();
        }

        /// <summary>
        /// The owning list is the Baselines collection of an SPBlast owner; any other owner gives
        /// null.
        /// </summary>
        protected override System.Collections.IList GetCollection()
        {
            var blast = Owner as SPBlast;
            return blast!=null ? blast.Baselines : null;
        }

        /// <summary>
        /// Reads the same four keys WriteXml writes, after the base data; the derived rows and
        /// holes are not read back.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var xr = reader as XmlExtendedReader;
            _ReferencePoint = (T3DVector)xr.ReadObjectValue("ReferencePoint");
            _ReferenceLine = (EVPolyline)xr.ReadObjectValue("ReferenceLine");
            _Polygon = (EVPolyline)xr.ReadObjectValue("Polygon");
            _Settings = (CurvedReferenceSettings) xr.ReadObjectValue("Settings");
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xw = writer as XmlExtendedWriter;
            xw.WriteValue("ReferencePoint", _ReferencePoint);
            xw.WriteValue("ReferenceLine", _ReferenceLine);
            xw.WriteValue("Polygon", _Polygon);
            xw.WriteValue("Settings", _Settings);
        }

        public override object Clone()
        {
            var item = new BaselineExtra();
            item.AssignData(this);
            return item;
        }

        /// <summary>
        /// Geometry is copied through Clone so the two entities share no polylines or points, and a
        /// null part stays null. Anything other than a BaselineExtra throws ArgumentException.
        /// </summary>
        public override void AssignData(object anObj, AssignDataType assignType)
        {
            var item = anObj as BaselineExtra;
            if (item == null)
                throw new ArgumentException("Attempted AssignData from non BaselineExtra object");
            if (item._Polygon == null) _Polygon = null;
            else _Polygon = (EVPolyline)item._Polygon.Clone();
            if (item._ReferenceLine == null) _ReferenceLine = null;
            else _ReferenceLine = (EVPolyline)item._ReferenceLine.Clone();
            if (item._ReferencePoint == null) _ReferencePoint = null;
            else _ReferencePoint = (T3DVector)item._ReferencePoint.Clone();
            _Settings = (CurvedReferenceSettings) item._Settings.Clone();
        }
    }
}
