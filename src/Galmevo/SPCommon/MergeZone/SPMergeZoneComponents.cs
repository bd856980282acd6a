using System.Collections.Generic;
using System;
using System.Drawing;
using System.IO;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.MergeZone
{
    #region calculator class******************************************************************

    /// <summary>
    /// Calculator class for SPMergeZoneCalculator 
    /// Parameters governing various aspects of calculation can be set/returned through properties
    /// at a later time it may be desirable to allow the parameters to be editable within the Application by using a dialog i.e. this gives the software cusomization abilities
    /// In this case the values need to be persistent (stored to and retrieved from .udf file, so that the state operates correctly in future sessions)
    /// </summary>
    internal class SPMergeZoneCalculator 
    {
        #region constants and variables***********************************************************

        /// <summary>
        /// how much more do holes repel than constraints attract 
        /// </summary>
        private double HOLE_FORCE_MULTIPLIER = 1;
        /// <summary>
        /// Iteration stops once the summed step length of all unlocked holes drops below this
        /// value, in coordinate units per iteration.
        /// </summary>
        private double CUT_OFF_ENERGY = 0.02;
        /// <summary>
        /// Calculate runs up to MAX_ITERATIONS + 1 iterations, because the loop condition is &lt;=
        /// and iterations starts at 0.
        /// </summary>
        private int    MAX_ITERATIONS = 1000;

        private List<SPMergeZoneHole> _Holes;
        private PolylineClass         _Poly; // external boundary of site (if area display mode is entire site then this == inset)
        private List<EVPolyline>      _Constraints = new List<EVPolyline>(); // here there is just one constraint poly
        /// <summary>
        /// This is rebuilt on every iteration of Calculate, so it always reflects the hole
        /// positions from before the latest move.
        /// </summary>
        public  EVDelaunay            _Delaunay;

        // metrics around area
        private double _MinArea;
        private double _MaxArea;
        private double _AveArea;
        private int[]  _AreaBins;
        private double _StartTic;
        private double _TicIncr;

        #endregion

        /// <summary>
        /// Constructor     
        /// </summary>
		public SPMergeZoneCalculator(List<SPMergeZoneHole> holes, PolylineClass poly, PolylineClass bounds)
		{
			_Holes = holes;
            _Poly  = poly;
            MakeConstraint(bounds);
		}

        #region properties*************************************************************************

        public List<SPMergeZoneHole> Holes  {get { return _Holes; }}
        public int[] AreaBins               {get { return _AreaBins; }}
        public double StartTic              {get { return _StartTic; }}
        public double TicIncr               {get { return _TicIncr; }}
        public double MinArea               {get { return _MinArea; }}
        public double MaxArea               {get { return _MaxArea; }}
        public double AveArea               {get { return _AveArea; } set { _AveArea = value; } }

        /// <summary>
        /// Object which has calculated and organized all the stuff , we need to access this in order to draw stuff in view
        /// </summary>
        public EVDelaunay Delaunay  {get {return _Delaunay;}}

        #endregion

        #region public methods*********************************************************************

        /// <summary>
        /// tests to see whether hole passes criteria defined by display mode
        /// Used to determine whether voronoi stuff should hang off hole as well
        /// as determine inclusion in metrics
        /// </summary>
        private bool HoleIncluded(SPMergeZoneHole hole, CalculatorDisplayMode displayMode)
        {
            switch (displayMode)
            {
                case CalculatorDisplayMode.AllHoles:
                    return true;

                case CalculatorDisplayMode.WithinPolygon:
                    // With no polygon every hole counts, and the 0.0001 tolerance decides whether
                    // points on the edge count as inside.
                    return _Poly == null || EVGeometricAlgor.Is2DPtInside(_Poly.CoordsList, hole.Coords, 0.0001);

                case CalculatorDisplayMode.UnlockedHoles:
                    return !hole.IsLocked;

                case CalculatorDisplayMode.UnlockedPlusOne:
                    // Neighbour is only set by SetNeighbours after Calculate converges, so before
                    // that this mode acts like UnlockedHoles.
                    return !hole.IsLocked || hole.Neighbour;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Flags every hole adjacent in the triangulation to an unlocked hole, and the unlocked
        /// holes themselves can be flagged too. All flags are cleared first, so stale neighbours
        /// from an earlier run are dropped.
        /// </summary>
        private void SetNeighbours()
        {
            foreach (SPMergeZoneHole h in _Holes)
            {
                h.Neighbour = false;
            }

            for (int index = 0; index < _Delaunay.NumPoints; index++)
            {
                // Only tagged points carry a hole payload, and any other points in the
                // triangulation are skipped.
                if (_Delaunay.GetPt(index) is Tagged3DVectorPayload)
                {
                    SPMergeZoneHole h = (_Delaunay.GetPt(index) as Tagged3DVectorPayload)._Payload as SPMergeZoneHole;
                    if (!h.IsLocked)
                    {
                        List<T3DVector> v;
                        _Delaunay.GetTriangleListX(index, out v);
                        foreach (T3DVector pt in v)
                        {
                            if (pt is Tagged3DVectorPayload && (pt as Tagged3DVectorPayload)._Payload is SPMergeZoneHole)
                            {
                                ((pt as Tagged3DVectorPayload)._Payload as SPMergeZoneHole).Neighbour = true;
                            }
                        }
                    }
                }
            }
        }
         
        /// <summary>
        /// create poly out of bounds in order to provide constraint for delaunay
        /// </summary>
        private void MakeConstraint(PolylineClass poly)
        {
            _Constraints.Clear();
            if (poly == null)
            {
                return; //no constraint then
            }

            // The Delaunay treats the boundary as closed only when the source polyline is Closed.
            EVPolyline p = new EVPolyline(poly.PolylineType == PolylineClassType.Polygon, poly.CoordsList);
            _Constraints.Add(p);
        }

        /// <summary>
        /// Takes Voronoi cells produced by delaunay triangulation and calculates metrics
        /// </summary>
        public void Metrics(CalculatorDisplayMode displayMode, double min, double max)
        {
            // These are seeded with the extremes so the first accepted area sets both min and max.
            _MinArea = double.MaxValue;
            _MaxArea = double.MinValue;
            int minIndex = -1;
            int maxIndex = -1;
            int areaCount = 0;
            double areaTotal = 0;

            for (int index = 0; index < _Delaunay.NumPoints; index++)
            {
                if (_Delaunay.GetPt(index) is Tagged3DVectorPayload)
                {
                    SPMergeZoneHole h = (_Delaunay.GetPt(index) as Tagged3DVectorPayload)._Payload as SPMergeZoneHole;
                    // Every tagged hole is reset here, so holes excluded by the display mode end
                    // up with no cell, no colour and zero area.
                    h.Voronoi.Clear();
                    h.VoronoiColor = Color.Empty;
                    h.VoronoiArea = 0;

                    if (HoleIncluded(h, displayMode))
                    {
                        bool promiscuous;
                        double area = _Delaunay.VoronoiArea(index, out promiscuous);

                        // Cells flagged promiscuous by VoronoiArea are left out of all metrics and
                        // keep zero area, so they are neither coloured nor binned below.
                        if (!promiscuous)
                        {
                            areaCount++;
                            areaTotal += area;

                            if (area < _MinArea)
                            {
                                minIndex = index;
                                _MinArea = area;
                            }

                            if (area > _MaxArea)
                            {
                                maxIndex = index;
                                _MaxArea = area;
                            }

                            h.Voronoi.AddRange(_Delaunay.GetVoronoiPolygon(index));
                            h.VoronoiArea = area;
                            // VoronoiBorder marks cells whose area falls outside the user range
                            // [min, max], and ShowBorder outlines them in black.
                            h.VoronoiBorder = area < min || area > max;
                            h.InvalidateDisplay();
                        }
                    }
                }
            }

            // With no valid cells, min and max stay at their seed values, so binning is skipped
            // and AreaBins is empty.
            if (areaCount == 0)
            {
                _AreaBins = new int[0];
                Console.WriteLine(StrResources.stMergeZoneNoMetrics);
                return;
            }

            _AveArea = areaTotal / areaCount;
            Console.WriteLine(string.Format(StrResources.stMergeZoneAverageArea, UnitsMgr.DisplayStrWithUnits(_AveArea, UnitType.Area, "f3")));
            Console.WriteLine(string.Format(StrResources.stMergeZoneMinimumArea, UnitsMgr.DisplayStrWithUnits(_MinArea, UnitType.Area, "f3")));
            Console.WriteLine(string.Format(StrResources.stMergeZoneMaximumArea, UnitsMgr.DisplayStrWithUnits(_MaxArea, UnitType.Area, "f3")));
            Console.WriteLine("");

            //calc bins
            int numBins;
            int maxTics;
            // The aim is about 10 bins, but ScaleData decides the actual numBins, StartTic and
            // TicIncr.
            Utilities.ScaleData(_MinArea, _MaxArea, 10, out _StartTic, out _TicIncr, out numBins, out maxTics);
            _AreaBins = new int[numBins];

            // Binning uses the polygon test rather than the display mode, and zero area skips
            // holes that got no valid cell.
            foreach (SPMergeZoneHole h in _Holes)
            {
                if (_Poly == null || EVGeometricAlgor.Is2DPtInside(_Poly.CoordsList, h.Coords, 0.0001))
                {
                    double area = h.VoronoiArea;
                    if(area != 0)
                    {
                        h.VoronoiColor = Utilities.GetColorInRange(area, _MinArea, _MaxArea, Color.Red, Color.Blue);

                        // For example, with min 10, max 30, 10 bins and area 30, this gives 10,
                        // which is clamped to 9 on the next line. The index is truncated, so
                        // each bin covers its own range. When all areas are equal,
                        // every hole falls in bin 0.
                        int index = _MaxArea > _MinArea ? (int)Math.Floor((area - _MinArea) * numBins / (_MaxArea - _MinArea)) : 0;
                        index = Math.Max(0, Math.Min(index, numBins - 1));
                        _AreaBins[index] += 1;
                    }
                }
            }
        }

        /// <summary>
        /// check to see if state valid for calculation
        /// </summary>
        public bool Validate(out string errorMsg)
        {
            if (_Holes.Count == 0)
            {
                errorMsg = StrResources.stMergeZoneNoHoles;
                return false;
            }
            
            errorMsg = "";
            return true;
        }

        /// <summary>
        /// do it!
        /// iterates until residual force is below specified metric
        /// each iteration the algorithm modulates the calc variables so that convergence happens ever more quickly until a limit is reached
        /// </summary>
        public bool Calculate(BaseEntityOwner owner, bool useSound, out string errorMsg)
        {
            try
            {
                int iterations = 0;
                bool converged = false;
                do
                {
                    // The triangulation is rebuilt from the current hole coordinates before forces
                    // are computed, and 0.1 is passed through to EVDelaunay.
                    _Delaunay = new EVDelaunay(_Holes, _Constraints, 0.1);

                    double v;
                    CalculateOneIteration(out v);
                    // Convergence is tested before any refresh, so the final state is redrawn only
                    // by the caller.
                    if (v < CUT_OFF_ENERGY)
                    {
                        converged = true;
                        break;
                    }

                    // firstForce is never reset, so it keeps the first nonzero residual seen by
                    // this calculator across Calculate calls.
                    if (firstForce == 0)
                    {
                        firstForce = v;
                    }

                    if(iterations % 4 == 0)
                    {
                        if (useSound && firstForce != 0)
                        {
                            // The beep is based on the current residual relative to the first
                            // residual and the cut-off. The 20 ms sleep spaces out consecutive
                            // beeps.
                            SoundManager.PlayBeep(v, firstForce, CUT_OFF_ENERGY);
                            System.Threading.Thread.Sleep(20);
                        }
                    }

                    if(iterations % 10 == 0)
                    {
                        // The views and the console residual are refreshed every 10 iterations to
                        // show progress.
                        owner.Invalidate(SPInvalidationSet.INVLD_ALL);
                        owner.RefreshViews();
                        Console.WriteLine(string.Format(StrResources.stMergeZoneResidual, v));
                    }
                    iterations++;
                } while (iterations <= MAX_ITERATIONS);

                if (!converged)
                {
                    throw new Exception(StrResources.stMergeZoneExceededIterations);
                }

                // Neighbours are computed from the last triangulation, which was built before the
                // final move.
                SetNeighbours();
                errorMsg = "";
                return true;
            }
            catch (Exception e)
            {
                errorMsg = e.Message;
                return false;
            }
        }


        #region status variables******************************************************************

        // Status variables that are used by the calculation functions kept here, and not passed as parameters all over the place 
        private double firstForce;

        #endregion


        /// <summary>
        /// Calculate one iteration of the relaxation/minimisation algorithm
        /// The total holeForce which acts on the system is also returned.
        /// </summary>
        public void CalculateOneIteration(out double totalForce)
        {
            // All steps are computed before any hole moves, so every hole sees the same
            // triangulation. Moving holes inside this loop would make the result depend on list
            // order.
            List<T3DVector> holeForce = new List<T3DVector>();

            foreach (SPMergeZoneHole h in _Holes)
            {
                if (!h.IsLocked)
                {
                    holeForce.Add(CalculateEnergy(h));
                }
            }

            totalForce = 0;
            foreach(T3DVector t in holeForce)
            {
                totalForce += t.Magnitude();
            }

            // holeForce holds only unlocked holes, in _Holes order, so the second pass must skip
            // locked holes in the same way to keep the indices aligned.
            int index = 0;
            foreach (SPMergeZoneHole h in _Holes)
            {
                if (!h.IsLocked)
                {
                    h.Coords.AddVector(holeForce[index]);
                    h.HasMoved = true;
                    index += 1;
                }
            }
        }

        /// <summary>
        /// Returns a step of 10% of the way from the hole to the centroid of its surrounding
        /// triangle points, which is a damped Lloyd-style move toward the cell centre. Z is zeroed
        /// so holes only move in plan.
        /// </summary>
        private T3DVector CalculateEnergy(SPMergeZoneHole hole)
        {
            int indx = -1;
            for (int index = 0; index < _Delaunay.NumPoints; index++)
            {
                Tagged3DVector t = _Delaunay.GetPt(index);
                if (t is Tagged3DVectorPayload && (t as Tagged3DVectorPayload)._Payload == hole)
                {
                    indx = index;
                    break;
                }
            }

            // A hole missing from the triangulation, or one with no triangle list, gets a zero
            // step and does not move.
            if(indx == -1)
            {
                return new T3DVector();
            }

            List<T3DVector> triList;
            if (!_Delaunay.GetTriangleListX(indx, out triList))
            {
                return new T3DVector();
            }

            T3DVector v = new T3DVector(EVGeometricAlgor.Centroid(triList));
            v.SubVector(hole.Coords);
            v.Scale(0.1);
            v.Z = 0;

            return v;
        }


        /// <summary>
        /// Calculate the holeForce vector for a particular hole on the entire system.
        /// </summary>
        private T3DVector CalculateEnergyRepulsion(SPMergeZoneHole hole)
        {
            T3DVector holeForce = new T3DVector();

            foreach (SPMergeZoneHole next in _Holes)
            {
                if ((object)next != (object)hole)
                {
                    T3DVector r_ij = hole.Coords.Sub(next.Coords);
                    // The scale is a 1/r³ factor applied to r, which gives a push of magnitude
                    // 1/r² away from each other hole. Coincident holes give r = 0, which divides
                    // by zero.
                    r_ij.Scale(HOLE_FORCE_MULTIPLIER / Math.Pow(r_ij.Magnitude2D(), 3));
                    holeForce.AddVector(r_ij);
                }
            }
            holeForce.Z = 0;

            return holeForce;
        }

        #endregion
    }

    #endregion

    #region SPMergeZoneHole class***************************************************************

    /// <summary>
    /// SPMergeZoneHole class is the base point class use to keep track of the calculation status.
    /// Derived from a base point.
    /// </summary>
    public class SPMergeZoneHole : BaseEntity, ICoordinate
    {
        private BaseHole _Hole; // reference to actual hole that this is representing
        private T3DVector _Coords = new T3DVector(); // current location of hole for display & analysis
        private StatusType _Status = StatusType.Floating;

        private bool _HasMoved;
        /// <summary>
        /// Set by the calculator for holes adjacent to an unlocked hole, and used by the
        /// UnlockedPlusOne display mode.
        /// </summary>
        private bool _Neighbour; // is this hole a neighbour of a locked or selected hole (if so allow it to move in move only all mode
        private double _VoronoiArea;
        private bool _VoronoiBorder;

        private List<T3DVector> _Voronoi = new List<T3DVector>(); 
        private Color _VoronoiColor = Color.Empty;

        #region Constructors etc

        public SPMergeZoneHole()
        {
        }

        public SPMergeZoneHole(T3DVector coords, ILayer layer)
        {
            _Hole = null;
            // The coordinates are copied, so moving this hole never moves the vector passed in.
            _Coords.AssignData(coords);
            _Layer = layer as BaseLayer;
        }

        public SPMergeZoneHole(BaseHole hole)
        {
            _Hole = hole;
            _Coords.AssignData(hole.Coords);
        }

        #endregion

        #region properties*************************************************************************

        public BaseHole      Hole            {get {return _Hole;}}
        /// <summary>
        /// This is null for holes placed with the tool, which have no source hole, so callers must
        /// handle null.
        /// </summary>
        public T3DVector     OriginalCoords  {get {return (_Hole != null ? _Hole.Coords : null);}}
        public T3DVector     Coords          {get {return _Coords;}}

        public bool          IsLocked        {get {return _Status == StatusType.Locked;}}

        public bool          HasMoved        {get {return _HasMoved; } set {_HasMoved = value; } }
        public bool          Neighbour       {get {return _Neighbour; } set {_Neighbour = value; } }
        public List<T3DVector>Voronoi        {get {return _Voronoi; } }
        public Color         VoronoiColor    {get {return _VoronoiColor; } set {_VoronoiColor = value; } }
        public double        VoronoiArea     {get {return _VoronoiArea; } set {_VoronoiArea = value; } }
        public bool          VoronoiBorder   {get {return _VoronoiBorder; } set {_VoronoiBorder = value; } }

        #endregion

        #region public methods*********************************************************************

        public void SetLock(bool b)  
        {
            if (b)
            {
                _Status = StatusType.Locked;
            }
            else
            {
                _Status = StatusType.Floating;
            }
        }

        /// <summary>
        /// move hole back to original position before any adjustments were made
        /// </summary>
        public void ResetPosition()
        {
            if (_Hole != null)
            {
                // The position is restored from the source hole, while tool-placed holes stay
                // where they are but still lose their cell data.
                _Coords.AssignData(_Hole.Coords);
            }

            _Voronoi.Clear();
            _VoronoiColor = Color.Empty;
            _VoronoiArea = 0;
            _HasMoved = false;
        }

        #endregion

        #region overridden methods*****************************************************************
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new SPMergeZoneHoleViewObject(this, viewer);
            }

            return null;
        }

        public override T3DVector GetOrigin()
        {
            // A copy is returned so callers cannot move the hole through the origin vector.
            return new T3DVector(_Coords);
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            //Voronoi may have moved so include it 
            //Entity may have moved too!
            yield return _Coords;
            if (_Hole != null)
            {
                yield return _Hole.Coords;
            }
        }

        public override int GripCount()
        {
            return 1;
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
        }

        public override T3DVector GetGrip(int grip)
        {
            return _Coords;
        }

        public override object Clone()
        {
            SPMergeZoneHole hole = new SPMergeZoneHole();
            hole.AssignData(this);
            return hole;
        }

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);

            SPMergeZoneHole h = anObj as SPMergeZoneHole;
            if (h == null)
                throw new ArgumentException("Attempted AssignData from non SPMergeZoneHole object");

            _Hole = h._Hole;
            // The coordinates are cloned so the copy and the source move independently, while
            // _Hole is shared. Cell data, HasMoved and Neighbour are not copied.
            _Coords = h._Coords.Clone() as T3DVector;
            _Status = h._Status;
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            //no printing option
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotation, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotation, provUndo);

            aMoveTrans.ApplyTransform(_Coords);
            MovedFlag = true;
        }

        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);

            // Only grip 0 moves the point, since there is only one grip.
            if (grip < 1)
                _Coords.AddVector(offset);

            AfterMove();
            // Any cell computed before the move is stale, so it is cleared until metrics run
            // again.
            _Voronoi.Clear();
            _VoronoiColor = Color.Empty;
            _VoronoiArea = 0;
        }

        /// <summary>
        /// Get the Holes TextBlock object
        /// </summary>
        public TextBlock GetLeftTextBlock(Color foreColor, Color backColor)
        {
            if (_Hole == null)
            {
                return null;
            }

            TextBlock tb = TextBlock.CreateLeftBlock();
            tb.Add(_Hole.HoleID, foreColor, backColor);
            return tb;
        }

        public override void AddInformation(List<string> info, int grip)
        {
            base.AddInformation(info, grip);

            if (_VoronoiArea != 0)
            {
                info.Add(string.Format(StrResources.stMergeHoleInfo1, UnitsMgr.DisplayStrWithUnits(_VoronoiArea, UnitType.Area, "f1")));
            }
        }

        /// <summary>
        /// Status string for hole point for status bar
        /// </summary>
        public override string GetStatusString()
        {
            if (_VoronoiArea != 0)
            {
                return string.Format(StrResources.stMergeHoleInfo1, UnitsMgr.DisplayStrWithUnits(_VoronoiArea, UnitType.Area, "f1"));
            }

            return StrResources.stMergeHoleInfo2;
        }

        #endregion

        #region private class**********************************************************************

        private enum StatusType
        {
            Floating,
            Locked
        }

        #endregion
    }
    #endregion

    #region SPMergeZoneHole tool*****************************************************************
    /// <summary>
    /// SPMergeZoneHoleTool (tool which creates SPMergeZoneHole objects for a collection of holes). Derived from the PointTool
    ///
    /// </summary>
	internal class SPMergeZoneHoleTool : PointTool
	{
        #region constructors
        /// <summary>
        /// SPMergeZoneHoleTool Constructor
		/// </summary>
        public SPMergeZoneHoleTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMergeHoleTool;
            _ToolHint = StrResources.stMergeHoleToolHint;            
        }

        /// <summary>
        /// SPMergeZoneHoleTool Constructor
        /// </summary>
        public SPMergeZoneHoleTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stMergeHoleTool;
            _ToolHint = StrResources.stMergeHoleToolHint;
        }

        #endregion

        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                // A new cursor is built from the resource each time the property is read.
                Stream s = new MemoryStream(Properties.Resources.HoleTool); 
                return new System.Windows.Forms.Cursor(s);
            }
        }

        public override void MarkPoint(T3DVector coords)
        {
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddHole);

            // Holes placed by hand go on the default layer with no source hole, so they have no
            // original position or label.
            SPMergeZoneHole point = new SPMergeZoneHole(coords, _Manager.EntityOwner.LayerManager.DefaultLayer);
            _Manager.EntityOwner.AddEntity(point);
            // The layer is forced visible so a new hole is never added out of sight.
            point.Layer.Visible = true;
            // The add is marked for undo inside the transaction, so a single undo removes the
            // hole.
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(point);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews();
        }
    }
    #endregion
}
