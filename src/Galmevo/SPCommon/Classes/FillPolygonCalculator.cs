/*
 * Lays a regular grid of blast holes over a polygon and turns it into baseline, row and hole
 * entities. The grid is built in a local frame fixed by a reference origin and bearing, taken
 * either from a reference point plus Bearing or from the first two vertices of a reference line,
 * depending on UsePointAndBearing. CalculateHolePositions fills Points, HoleIndex and Rows from
 * the hole defaults entry selected by HoleType, and UpdateSelection reruns it whenever a polygon,
 * two-point line or point is picked. AddEntity then reads those lists, so it only adds something
 * after a calculation that found at least one row.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Classes
{
    public class FillPolygonCalculator
    {
        #region fields
        private PolylineClass _Polygon;
        private ICoordinate _ReferencePoint;
        private PolylineClass _ReferenceLine;
        private double _Bearing;
        private double _LineBearing;
        private bool _BlastTowardsRefPoint;
        private IEntityOwner _EntityOwner;

        /// <summary>
        /// Grid column count from the last calculation; AddEntity passes it to every created row.
        /// </summary>
        private int _NumHoles;
        /// <summary>
        /// -1 means no hole type chosen, and HasValidData rejects that value.
        /// </summary>
        private int _HoleType = -1;
        private bool _UsePointAndBearing = true;
        private List<T3DVector> _Points = new List<T3DVector>();
        /// <summary>
        /// Per hole in Points, its {rowIndex, colIndex} in the untrimmed grid, so indices stay
        /// valid after empty rows are removed from Rows.
        /// </summary>
        public List<Double[]> _HoleIndex = new List<Double[]>();
        /// <summary>
        /// One two-point line per grid row; a row between the first and last hole rows that has no
        /// hole inside the polygon is kept as a null placeholder.
        /// </summary>
        private List<EVPolyline> _Rows = new List<EVPolyline>();
        #endregion

        #region constructors
        public FillPolygonCalculator()
        { }
        #endregion
        #region properties

        public PolylineClass Polygon
        {
            get { return _Polygon; }
            set { _Polygon = value; }
        }

        public ICoordinate ReferencePoint
        {
            get { return _ReferencePoint; }
            set { _ReferencePoint = value; }
        }

        public PolylineClass ReferenceLine
        {
            get { return _ReferenceLine; }
            set
            {
                _ReferenceLine = value;
                // Bearing is the horizontal angle of the first segment; with fewer than two
                // vertices the previous line bearing is kept.
                if (value != null && value.CoordsList.Count >= 2)
                    _LineBearing = (value.CoordsList[1] - value.CoordsList[0]).HorzAngle();
            }
        }

        public double Bearing
        {
            get { return _Bearing; }
            set { _Bearing = value; }
        }

        public bool UsePointAndBearing
        {
            get { return _UsePointAndBearing; }
            set { _UsePointAndBearing = value; }
        }

        public bool BlastTowardsRefPoint
        {
            get { return _BlastTowardsRefPoint; }
            set { _BlastTowardsRefPoint = value; }
        }

        public int HoleType
        {
            get { return _HoleType; }
            set { _HoleType = value; }
        }

        public List<T3DVector> Points
        {
            get { return _Points; }
        }

        public List<Double[]> HoleIndex
        {
            get { return _HoleIndex; }
        }

        public List<EVPolyline> Rows
        {
            get { return _Rows; }
        }

        public int NumHoles
        {
            get { return _NumHoles; }
        }

        public IEntityOwner EntityOwner
        {
            get => _EntityOwner;
            set => _EntityOwner = value;
        }

        #endregion

        #region methods 
        /// <summary>
        /// Ignored until an entity owner is set; polylines of any other type, or lines without
        /// exactly two vertices, change nothing.
        /// </summary>
        public void UpdateSelection(BaseEntity entity)
        {
            if (_EntityOwner == null)
                return;

            if (entity is PolylineClass)
            {
                PolylineClass polyline = entity as PolylineClass;
                if (polyline.PolylineType == PolylineClassType.Polygon)
                {
                    _Polygon = polyline;
                    CalculateHolePositions();
                }
                else if ((polyline.PolylineType == PolylineClassType.Polyline) && 
                         (polyline.CoordsList.Count == 2))
                {
                    _ReferenceLine = polyline;
                    _LineBearing = (polyline.CoordsList[1] - polyline.CoordsList[0]).HorzAngle();
                    CalculateHolePositions();
                }

            }
            else if (entity is ICoordinate)
            {
                _ReferencePoint = entity as ICoordinate;
                CalculateHolePositions();
            }
        }


        /// <summary>
        /// Holes are labelled from holeID onward, and the label after the last hole becomes the
        /// design's NextHoleID.
        /// </summary>
        public void AddEntity(string holeID = "A1", bool labelFromRight = false, int labelStep = 1)
        {
            if (_EntityOwner == null || BlastContext.Context == null)
                return;

            EVPolyline baselineRow1 = null;
            // Rows is trimmed at both ends by CalculateHolePositions, so this normally stops at
            // index 0; a null result means no hole fell inside the polygon.
            foreach (EVPolyline row in _Rows)
            {
                if (row != null)
                {
                    baselineRow1 = row;
                    break;  // get the first row
                }
            }

            if (baselineRow1 == null)
            {
                XtraMessageBox.Show(StrResources.stFillPolygonNothingToAdd);
                return;
            }

            // The baseline is laid along the first row, from its start vertex to its end vertex,
            // with the stagger taken from the defaults.
            HoleDesignData hd = BlastContext.Context.SPDesignData.HoleDefaults[_HoleType];

            BaselineDesignData bD = new BaselineDesignData();
            bD.RowOffset = 0.0;
            bD.Name = StrResources.stMainBaselineName;
            bD.LeftMarkerName = BlastContext.Context.SPDefaultValues.LeftMarkerID;
            bD.RightMarkerName = BlastContext.Context.SPDefaultValues.RightMarkerID;
            bD.Stagger = hd.Staggered;
            bD.RefRight = false;

            SPBaseline bl = new SPBaseline(baselineRow1.CoordsList[0], baselineRow1.CoordsList[1], bD);
            // The settings below go onto a clone of the defaults entry rather than onto hd itself.
            HoleDesignData holeData = (HoleDesignData)hd.Clone();
            holeData.NHoles = _NumHoles;
            // Counts null placeholder rows too, matching the loop below, which creates an SPRow
            // for every entry.
            holeData.NRows = _Rows.Count;
            holeData.BaselineWidth = true;
            holeData.FillPolygon = true;
            holeData.HoleOffset = 0;

            _EntityOwner.SelectNone();
            _EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddPattern);
            // All entities added here form one undo transaction: any exception aborts it and is
            // rethrown, otherwise finally commits it.
            try
            {
                //Extend the baseline
                T3DVector v = bl.EndCoords.Sub(bl.StartCoords);
                if (!holeData.BaselineWidth)
                    v.Normalize(bl.Length);
                v.AddVector(bl.StartCoords);
                // A blast that already has a baseline gets this one named as a secondary baseline.
                if (_EntityOwner is SPBlast && ((SPBlast)_EntityOwner).Baselines.Count > 0)
                    bl.ID = StrResources.stSecondaryBaselineName;

                bl.StaggerRows = holeData.Staggered;
                bl.Layer = _EntityOwner.LayerManager.LayerByID(12);

                //Add the new patterrn
                _EntityOwner.AddEntity(bl, false);
                bl.Invalidate(QuateLio.UndoOperation.UndoOperationType.Add);
                _EntityOwner.UndoManager.MarkForAddUndo(bl);

                //Make a list of the points to be added
                List<BasePolyline> lstPoints = new List<BasePolyline>();
                // The polygon is handed to AddHolesAlongRow along with the row data.
                lstPoints.Add(_Polygon);
                
                for (int i = 0; i < _Rows.Count; i++)
                {
                    //Add the row
                    SPRow row = new SPRow();
                    row.Layer = _EntityOwner.LayerManager.LayerByID(14);
                    _EntityOwner.AddEntity(row, false);
                    _EntityOwner.UndoManager.MarkForAddUndo(row);

                    string rowLetters, holeNumber, holeSuffix;
                    // The row ID comes from the letter part of the current holeID, which
                    // RelabelHoles advances at the end of each pass.
                    BaseHole.SplitHoleID(holeID, out rowLetters, out holeNumber, out holeSuffix);
                    row.ID = rowLetters;
                    row.RevLabelOrder = labelFromRight;
                    row.LabelStep = labelStep;
                    row.LeftOfs = 0;
                    row.RightOfs = 0;
                    // This refers to the same clone as holeData, so the Bearing set below also
                    // stays on it for later rows.
                    HoleDesignData localHoleData = holeData;
                    row.Staggered = localHoleData.Staggered;

                    // The first row lies on the baseline; each later row is placed one burden
                    // beyond it by UpdateRowPositions.
                    if (i == 0)
                        row.Burden = 0;
                    else
                        row.Burden = holeData.Burden;

                    row.Spacing = localHoleData.Spacing;
                    row.HoleOfs = holeData.HoleOffset;
                    row.SquareOpts = holeData.SquareOpts;
                    bool maintainTrack = holeData.MaintainTrack;

                    bl.AddRow(row);
                    bl.UpdateRowPositions(i, false, true);
                    row.Invalidate(QuateLio.UndoOperation.UndoOperationType.Add);

                    // Holes are given a bearing at right angles to the row's horizontal direction.
                    localHoleData.Bearing = row.HorizontalAnglePlus90();
                    row.AddHolesAlongRow(_NumHoles, true, lstPoints, localHoleData);

                    row.RelabelHoles(ref holeID, row.RevLabelOrder, row.LabelStep, false);
                }

                BlastContext.Context.SPDesignData.NextHoleID = holeID;
            }
            catch
            {
                _EntityOwner.UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                if (_EntityOwner.UndoManager.InTransaction())
                    _EntityOwner.UndoManager.CommitTransaction();
            }
        }
        /// <summary>
        /// Clears Points, HoleIndex and Rows first, so invalid data or a missing context leaves
        /// them empty. The polygon's extent in the local frame is snapped outward to whole
        /// multiples of Burden (rows) and Spacing (columns); each grid node inside the polygon
        /// becomes a hole. For example, local x from 1.2 to 9.7 with spacing 3 gives xMin 0, xMax
        /// 12 and NumHoles 4.
        /// </summary>
        public void CalculateHolePositions()
        {
            if (BlastContext.Context == null)
                return;

            _Points.Clear();
            _HoleIndex.Clear();
            _Rows.Clear();
            if (!HasValidData())
                return;

            double yMin = double.MaxValue;
            double yMax = double.MinValue;
            double xMin = double.MaxValue;
            double xMax = double.MinValue;

            foreach (T3DVector point in _Polygon.CoordsList)
            {
                double x, y;
                GetCoordinates(point, out x, out y);
                yMin = Math.Min(y, yMin);
                yMax = Math.Max(y, yMax);
                xMin = Math.Min(x, xMin);
                xMax = Math.Max(x, xMax);
            }

            HoleDesignData data = BlastContext.Context.SPDesignData.HoleDefaults[_HoleType];

            yMin = Math.Floor(yMin/data.Burden)*data.Burden;
            yMax = Math.Ceiling(yMax/data.Burden)*data.Burden;
            xMin = Math.Floor(xMin / data.Spacing) * data.Spacing;
            xMax = Math.Ceiling(xMax / data.Spacing) * data.Spacing;

            _NumHoles = Convert.ToInt32(Math.Round((xMax - xMin) / data.Spacing));

            // Rows whose burden index is odd are the shifted ones; e.g. yMin = -2 * Burden gives
            // index -2, so the first row is unshifted.
            bool offset = Convert.ToInt32(Math.Round(yMin / data.Burden)) % 2 != 0;

            double cosa, sina;
            // Converts the bearing into a rotation angle; the same angle and transform appear in
            // GetCoordinates, and each point below is built with its inverse (refPt + rotated x,
            // y).
            double bearing = Math.PI / 2 - GetBearing();
            cosa = Math.Cos(bearing);
            sina = Math.Sin(bearing);

            int rowIndex = 0;
            T3DVector refPt = GetReferencePoint();
            for (double y = yMin; y <= yMax; y += data.Burden)
            {
                // The row line spans the whole snapped width, not just the holes found inside the
                // polygon.
                EVPolyline row = new EVPolyline(refPt + new T3DVector(cosa * xMin - sina * y, sina * xMin + cosa * y, 0), refPt + new T3DVector(cosa * xMax - sina * y, sina * xMax + cosa * y, 0));
                bool rowFound = false;
                int colIndex = 0;

                for (double x = xMin; x <= xMax; x += data.Spacing)
                {
                    // In staggered patterns every other row is shifted by half a spacing.
                    double n = offset && data.Staggered ? x + data.Spacing / 2 : x;
                    T3DVector p = refPt + new T3DVector(cosa * n - sina * y, sina * n + cosa * y, 0);
                    // Uses a 1e-05 tolerance in the point-in-polygon test.
                    if (EVGeometricAlgor.Is2DPtInside(_Polygon.CoordsList, p, 1e-05))
                    {
                        _Points.Add(p);
                        _HoleIndex.Add(new Double[] { rowIndex, colIndex });
                        rowFound = true;
                    }

                    colIndex++;
                }

                // When blasting towards the reference point, each row's direction is flipped here
                // and the row order is flipped after trimming.
                if (rowFound && _BlastTowardsRefPoint)
                    row.CoordsList.Reverse();

                _Rows.Add(rowFound ? row : null);
                // The stagger alternates for every grid row, including rows that end up null.
                offset = !offset;
                rowIndex++;
            }

            // remove empty rows at the top and bottom
            while (_Rows.Count > 0 && _Rows[0] == null)
                _Rows.RemoveAt(0);

            while (_Rows.Count > 0 && _Rows[_Rows.Count - 1] == null)
                _Rows.RemoveAt(_Rows.Count - 1);

            if (_BlastTowardsRefPoint)
                _Rows.Reverse();

            // take out the offset so as to have a regular pattern
            if (data.Staggered && _Rows.Count > 0)
            {
                // Moves the first row's start back by half a spacing along the row axis when that
                // row is on an odd burden index, so its start lines up with the unshifted grid.
                double x, y;
                GetCoordinates(_Rows[0].CoordsList[0], out x, out y);
                offset = Convert.ToInt32(Math.Round(y / data.Burden)) % 2 != 0;
                if (offset)
                {
                    x -= data.Spacing / 2;
                    _Rows[0].CoordsList[0] = GetReferencePoint() + new T3DVector(cosa * x - sina * y, sina * x + cosa * y, 0);
                }
            }
        }

        /// <summary>
        /// Maps a world point to local (s, t) for the current reference point and bearing; this
        /// requires HasValidData to be true.
        /// </summary>
        private void GetCoordinates(T3DVector p, out double s, out double t)
        {
            GetCoordinates(p, GetReferencePoint(), GetBearing(), out s, out t);

        }

        private static void GetCoordinates(T3DVector p, T3DVector refPt, double bearing, out double s, out double t)
        {
            double a = Math.PI / 2 - bearing;
            double cosa = Math.Cos(a);
            double sina = Math.Sin(a);
            GetCoordinates(p, refPt, cosa, sina, out s, out t);

        }

        /// <summary>
        /// s is the offset rotated by the angle, measured along the row axis; t is the rotated
        /// offset across it. The bearing is never used directly here, only its cosine and sine.
        /// </summary>
        private static void GetCoordinates(T3DVector p, T3DVector refPt, double a, double b, out double s, out double t)
        {
            s = a * (p.X - refPt.X) + b * (p.Y - refPt.Y);
            t = a * (p.Y - refPt.Y) - b * (p.X - refPt.X);
        }

        /// <summary>
        /// The two branches mirror GetReferencePoint, so origin and bearing always come from the
        /// same source.
        /// </summary>
        private double GetBearing()
        {
            return _UsePointAndBearing ? _Bearing : _LineBearing;
        }

        private T3DVector GetReferencePoint()
        {
            return _UsePointAndBearing ? _ReferencePoint.Coords : _ReferenceLine.CoordsList[0];
        }

        /// <summary>
        /// Requires a polygon, a chosen hole type and the reference entity that the current mode
        /// uses; the other reference may be null.
        /// </summary>
        public bool HasValidData()
        {
            return _Polygon != null && _HoleType != -1 &&
                   ((_UsePointAndBearing && _ReferencePoint != null) ||
                    (!_UsePointAndBearing && _ReferenceLine != null));
        }

        #endregion

    }
}
