/*
 * Edits and reports on a tunnel blast design. It links drilled holes to detonating harness lines
 * and draws new harness lines, mirrors holes across the X = 0 line, and adds point entities where
 * selected polylines and circles cross. It also answers surface queries from the face and end
 * planes and supplies report data sources. Editing commands wrap their changes in one UndoManager
 * transaction and then refresh the views. The shared _Ties and _Harnesses collections hold the
 * harness network. Report collections are cached in fields until ClearCachedData, which
 * BeginReportingSession calls, resets them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Tools;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast : SPBaseBlast, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner, ITieOwner, IVoidCalculatorOwner, IPowderFactorOwner, ISurfaceMgr
    {
        #region Harnesses

        /// <summary>
        /// Links each selected hole to the given harness as one undoable step. The selection is
        /// copied into a list before any tie is added. Holes that ConnectNodeToHarness rejects (no
        /// loading, no initiation points, or no closest point found) are skipped silently.
        /// Afterwards the hook and harness layers are forced visible so the new ties can be seen.
        /// </summary>
        public void LinkSelectedToHarness(SPTHarness harness)
        {
            UndoManager.BeginTransaction(strResources.stLinkToHarness);
            //collect all holes selected
            List<SPTHole> holes = new List<SPTHole>();
            foreach (BaseEntity entity in Selected())
            {
                if (entity is SPTHole)
                    holes.Add(entity as SPTHole);
            }

            foreach (SPTHole hole in holes)
            {
                ConnectNodeToHarness(hole, harness);
            }

            UndoManager.CommitTransaction();
            LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HOOK).Visible = true;
            LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS).Visible = true;
            Invalidate(SPInvalidationSet.INVLD_HOOKUP);
            RefreshViews();
        }

        /// <summary>
        /// Removes hole ties from the harness as one undoable step. Timing is invalidated as well
        /// as hookup because holes lose their harness connection.
        /// </summary>
        public void UnlinkSelectedFromHarness(SPTHarness harness)
        {
            UndoManager.BeginTransaction(strResources.stUnlinkFromHarness);
            // Acts on the whole harness and not on the selection: every tie between this harness's
            // connection points and any hole is deleted.
            DisconnectFromHarness(harness);
            UndoManager.CommitTransaction();
            LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HOOK).Visible = true;
            LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS).Visible = true;
            Invalidate(SPInvalidationSet.INVLD_HOOKUP);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            RefreshViews();
        }

        /// <summary>
        /// Ties one hole to the nearest point on the harness and returns whether a tie was made. An
        /// existing connection point near the closest point is reused; otherwise the harness tie
        /// found there is split. The hole's timing is recomputed at the end.
        /// </summary>
        private bool ConnectNodeToHarness(SPTHole hole, SPTHarness harness)
        {
            if (hole.Loading == null || hole.Loading.NumInitPoints == 0)
                return false;

            SPTie OldTie = null;
            T3DVector ClosePt = new T3DVector();

            // ClosePt is passed in as an empty vector and read afterwards, so this call fills it.
            // It also outputs the harness tie on which that point lies.
            if (!harness.FindClosestPointOnHarness(hole.Coords, ClosePt, out OldTie))
                return false;

            SPHarnessConnectionPoint nearPt = harness.GetNearestConnectionPt(ClosePt);

            // No connection point is near enough, so the harness segment is split at ClosePt and
            // the new point is used.
            if (nearPt == null)            
                nearPt = InsertNodeInHarness(ClosePt, harness, OldTie);            

            // With exactly one initiation point, the tie uses that point's own selector and is
            // bound to it. With several, it takes the selector of the harness tie found above.
            if (hole.InitPoints.Length == 1)
            {
                var initPt = hole.InitPoints[0];
                AddTieToHarness(hole, nearPt, initPt.InitPt.Selector, LayerManager.LayerByID((int) SPTLayers.EDEVIIE_HOOK), initPt.InitPt);
            }
            else
            {
                AddTieToHarness(hole, nearPt, OldTie.Selector, LayerManager.LayerByID((int) SPTLayers.EDEVIIE_HOOK));
            }

            UpdateHoleTiming();
            RefreshViews();
            hole.InvalidateDisplay();
            return true;
        }

        /// <summary>
        /// Walks _Ties by index. The index only advances when a tie is kept, so after a deletion
        /// the same index is checked again. This relies on DeleteTieFromHarness removing the tie
        /// from _Ties.
        /// </summary>
        private void DisconnectFromHarness(SPTHarness harness)
        {
            int t = 0;
            while (t < _Ties.Count)
            {
                var tie = _Ties[t];
                // Matches hole-to-harness ties in either node order, limited to connection points
                // whose Group is this harness.
                if ((tie.Node1 is SPHarnessConnectionPoint && tie.Node2 is SPTHole && tie.Node1.Group == harness)
                    || (tie.Node2 is SPHarnessConnectionPoint && tie.Node1 is SPTHole && tie.Node2.Group == harness))
                    DeleteTieFromHarness(tie);
                else
                    t++;
            }
        }

        /// <summary>
        /// Splits OldTie at ClosePt and returns the new connection point. The tie's end nodes are
        /// read before it is deleted, because they are needed for the two replacement ties. For
        /// example, a segment A–B split at P becomes A–P and P–B, and both keep the old selector.
        /// </summary>
        private SPHarnessConnectionPoint InsertNodeInHarness(T3DVector ClosePt, SPTHarness aHarness, SPTie OldTie)
        {
            BaseNode n1 = OldTie.Node1;
            BaseNode n2 = OldTie.Node2;
            DeleteTieFromHarness(OldTie);

            SPHarnessConnectionPoint nearPt = new SPHarnessConnectionPoint();
            nearPt.Layer = LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS);
            nearPt.Coords.AssignData(ClosePt);
            nearPt.Owner = aHarness.Owner;
            // The new point is stored together with its two neighbours, so the harness records
            // where it sits in the chain.
            aHarness.StoreEntity(nearPt, n1, n2);
            // Marked for add-undo so that undoing the enclosing transaction removes the inserted
            // point.
            UndoManager.MarkForAddUndo(nearPt);

            AddTieToHarness(n1, nearPt, OldTie.Selector, LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS));
            AddTieToHarness(nearPt, n2, OldTie.Selector, LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS));

            return nearPt;
        }

        /// <summary>
        /// Factory used by the base blast, which returns the tunnel-specific harness type.
        /// </summary>
        public override SPHarness NewHarness()
        {
            return new SPTHarness();
        }

        public override int HarnessCount()
        {
            return _Harnesses.Count;
        }



        /// <summary>
        /// Builds a harness line through Pts; Pts must hold at least one point. If the first or
        /// last point lies on an existing harness, that harness is extended instead of a new one
        /// being created. An end point that matched is snapped onto the harness, and the other
        /// points become new connection points. Consecutive points are then chained with ties.
        /// </summary>
        public override void AddHarness(List<T3DVector> Pts, HarnessDesignData harnessData)
        {
            var harnessLayer = LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS);
            SPTHarness harness = null;
            // Look for an existing harness we can use
            foreach (SPTHarness existing in _Harnesses)
            {
                // Only the two end points are tested, and the first harness that matches wins.
                if (existing.IsPointOnHarness(Pts[0]) || existing.IsPointOnHarness(Pts[Pts.Count - 1]))
                {
                    harness = existing;
                    break;
                }
            }
            bool existingFound = (harness != null);
            if (existingFound)
                harnessData.ClosedPath = false; //this could have been a closed path be dont want it to close on an existing harness

            UndoManager.BeginTransaction(strResources.stAddHarness);
            // A new harness takes its name, closed flag and cord resource from harnessData and
            // lives on the harness layer.
            if (harness == null)
            {
                harness = new SPTHarness();
                harness.HarnessName = harnessData.HarnessName;
                harness.Layer = harnessLayer;
                harness.ClosedPath = harnessData.ClosedPath;
                AddEntity(harness);
                harness.CordResource = harnessData.CordResource;
                UndoManager.MarkForAddUndo(harness);
                harnessLayer.Visible = true;
            }

            List<SPHarnessConnectionPoint> points = new List<SPHarnessConnectionPoint>();
            SPHarnessConnectionPoint hConnPt;
            for (int c = 0; c < Pts.Count; c++)
            {
                // Only end points are snapped onto the existing harness. Interior points always
                // become new connection points, even if they happen to lie on a harness.
                if (existingFound && (c == 0 || c == Pts.Count - 1) && harness.IsPointOnHarness(Pts[c]))
                {
                    T3DVector ClosePt = new T3DVector();
                    SPTie OldTie = null;
                    // When no closest point is found, this end point is dropped from the list, so
                    // the new line starts or ends at its neighbour.
                    if (!harness.FindClosestPointOnHarness(Pts[c], ClosePt, out OldTie))
                        continue;

                    SPHarnessConnectionPoint nearPt2 = harness.GetNearestConnectionPt(ClosePt);
                    if (nearPt2 != null)
                        points.Add(nearPt2);
                    else
                    {
                        SPHarnessConnectionPoint nearPt = InsertNodeInHarness(ClosePt, harness, OldTie);
                        points.Add(nearPt);
                    }
                }
                else
                {
                    hConnPt = new SPHarnessConnectionPoint();
                    hConnPt.Layer = harnessLayer;
                    hConnPt.Coords.AssignData(Pts[c]);
                    // New points are flattened to Z = 0. Snapped points keep the Z of the closest
                    // point on the harness.
                    hConnPt.Coords.Z = 0;
                    hConnPt.Owner = harness.Owner;
                    harness.StoreEntity(hConnPt);
                    UndoManager.MarkForAddUndo(hConnPt);
                    hConnPt.InvalidateDisplay();
                    points.Add(hConnPt);
                }
            }

            // One selector built from the cord resource is shared by every tie of this line.
            RMISSelector tieSel = _RMSelectorMgr.AddSurfaceSelector(harnessData.CordResource.GetRID());
            // Ties each point to the next one. Four points give three ties, and a closed new
            // harness adds a fourth from the last point back to the first.
            for (int i = 0; i < points.Count - 1; i++)
            {
                AddTieToHarness(points[i], points[i + 1], tieSel, harnessLayer);
            }

            // If we have a closed harness line point last back to first, if this was not a closing path
            if (!existingFound && harnessData.ClosedPath)
                AddTieToHarness(points[points.Count - 1], points[0], tieSel, harnessLayer);

            UndoManager.CommitTransaction();
            RefreshViews();
        }

        protected override ILayer GetHarnessInitSysLayer()
        {
            return LayerManager.LayerByID((int)SPTLayers.EDEVIIE_HARNESS);
        }

        #endregion

        #region Mirror

        /// <summary>
        /// Mirrors holes across the X = 0 line as one undoable step. The dialog chooses between
        /// selected holes and all holes, and between moving the holes in place and adding mirrored
        /// copies. Cancelling the dialog or having no holes to process changes nothing.
        /// </summary>
        public void CreateMirrorImage()
        {
            bool allHoles;
            bool makeCopy;
            if (!frmCreateMirrorDlg.Execute(AppUtils.MainForm, out allHoles, out makeCopy))
                return;

            List<BaseHole> holesToCopy = Holes().Where(x => x.Selected || allHoles).ToList();
            if (holesToCopy.Count == 0)
                return;

            UndoManager.BeginTransaction(strResources.stCreateMirrorImageUndo);
            foreach (BaseHole hole in holesToCopy)
            {
                BaseHole newHole;
                if (makeCopy)
                {
                    // A copy is detached from its owner and placed on this blast's layer with the
                    // same ID. It is then added and marked for add-undo. Holes mirrored in place
                    // are marked for edit-undo before they change, so undo can restore them.
                    newHole = (BaseHole)hole.Clone();
                    newHole.Owner = null;
                    newHole.Layer = LayerManager.LayerByID(hole.Layer.ID);
                    AddEntity(newHole);
                    UndoManager.MarkForAddUndo(newHole);
                }
                else
                {
                    newHole = hole;
                    UndoManager.MarkForEditUndo(newHole);
                }

                // Moving by -2X sends X to -X. For example, a hole at X = 5 moves by -10 to X =
                // -5.
                double deltaX = -2 * newHole.Coords.X;
                newHole.Move(new T3DVector(deltaX, 0, 0), -1);
                // The bearing is negated to mirror the direction, then wrapped back into the
                // positive range. A bearing of 0.5 becomes -0.5 and then 2π - 0.5 ≈ 5.78.
                newHole.Bearing = -newHole.Bearing;

                // Ensure +ve angles
                if (newHole.Bearing < 0)
                    newHole.Bearing += 2 * Math.PI;

                // Re-drills the hole so its geometry follows the new collar position and bearing.
                newHole.DrillHole();
                newHole.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
            RefreshViews();
        }

        #endregion

        #region Add Intersection Points
        /// <summary>
        /// Adds one point entity on the default layer for each vector in aCol, each marked for
        /// add-undo.
        /// </summary>
        private void AddPointsAtIntersections_AddPoints(List<T3DVector> aCol)
        {
            for (int c = 0; c < aCol.Count; c++)
            {
                var aP = new PointClass(aCol[c], LayerManager.DefaultLayer);
                UndoManager.MarkForAddUndo(aP);
                AddEntity(aP);
            }
        }

        /// <summary>
        /// Adds a point entity at every intersection among the selected polylines and circles.
        /// Mapping polylines and polylines with fewer than two coordinates are ignored. Each
        /// polyline pair, each circle pair and each circle–polyline pair is intersected, and the
        /// same list is reused as the output for every pair.
        /// </summary>
        public void AddPointsAtIntersections()
        {
            if (SelectionCount == 0)
            {
                // Returns before any transaction is opened, so nothing needs aborting here.
                XtraMessageBox.Show(strResources.stNothingSelected);
                return;
            }

            int totalPoints = 0;
            UndoManager.BeginTransaction(strResources.stAddPointsAtIntersections);
            List<T3DVector> list = new List<T3DVector>();
            var polys = new List<PolylineClass>();
            var circs = new List<CircleClass>();
            foreach (var entity in Selected())
            {
                if (entity is PolylineClass && (entity as PolylineClass).PolylineType != PolylineClassType.MAPPING_POLY && (entity as PolylineClass).CoordsList.Count > 1)
                    polys.Add(entity as PolylineClass);
                if (entity is CircleClass)
                    circs.Add(entity as CircleClass);
            }
            
            // Visits each unordered pair once. Three polylines give the pairs (0,1), (0,2) and
            // (1,2), while zero or one polyline gives no pairs.
            for (int c = 0; c < polys.Count - 1; c++)
            {
                for (int i = c + 1; i < polys.Count; i++)
                {
                    EVGeometricAlgor.FindAllIntersectionsLineLine(polys[c], polys[i], list);
                    if (list.Count > 0)
                        AddPointsAtIntersections_AddPoints(list);
                    totalPoints += list.Count;
                }
            }
            for (int c = 0; c < circs.Count - 1; c++)
            {
                for (int i = c + 1; i < circs.Count; i++)
                {
                    EVGeometricAlgor.FindAllIntersectionsCircleCircle(circs[c], circs[i], list);
                    if (list.Count > 0)
                        AddPointsAtIntersections_AddPoints(list);
                    totalPoints += list.Count;
                }
            }
            foreach (var circle in circs)
            {
                foreach (var poly in polys)
                {
                    EVGeometricAlgor.FindAllIntersectionsCircleLine(circle, poly, list);
                    if (list.Count > 0)
                        AddPointsAtIntersections_AddPoints(list);

                    totalPoints += list.Count;
                }
            }
            // The transaction is committed, and the count reported, only when at least one point
            // was added. Otherwise it is aborted, so no empty undo step is left behind.
            if (totalPoints > 0)
            {
                IsDirty = true;
                RefreshViews();
                LayerManager.DefaultLayer.Visible = true;
                UndoManager.CommitTransaction();
                XtraMessageBox.Show(string.Format(strResources.stAddedPointsAtIntersections, totalPoints));
            }
            else
            {
                UndoManager.AbortTransaction();
            }
        }
        #endregion

        #region ISurfaceMgr implementation

        /// <summary>
        /// The blast itself serves as its surface manager.
        /// </summary>
        public override ISurfaceMgr SurfaceMgr
        {
            get { return this; }
        }

        /// <summary>
        /// Only the blast face and the end of tunnel are known; any other surface type gives null.
        /// </summary>
        public ISurface SurfaceByID(SPSurfaceType id)
        {
            if (id == SPSurfaceType.BlastFace)
                return _FacePlane;
            if (id == SPSurfaceType.EndOfTunnel)
                return _EndPlane;
            return null;
        }

        /// <summary>
        /// Always reports true; there is no check here that the face plane exists.
        /// </summary>
        public bool BenchSurfaceAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// Always reports true, whatever floor number is asked for.
        /// </summary>
        public bool FloorSurfaceAvailable(int floor)
        {
            return true;
        }

        /// <summary>
        /// The bench here is the blast face plane.
        /// </summary>
        public bool DrapePointOnBench(T3DVector point)
        {
            return _FacePlane.DrapePointOnSurface(point);
        }

        /// <summary>
        /// Intersects a line from point with the face plane. The line is a unit-length polar vector
        /// built from the bearing and π minus angle. Success means FindLineIntercept returned
        /// SURF_NO_ERROR, and result then holds the intercept.
        /// </summary>
        public bool ProjectPointOnBench(T3DVector point, double angle, double bearing, out T3DVector result)
        {
            // project line from point with angle and bearing
            ISurface aBench = SurfaceByID(SPSurfaceType.BlastFace);
            // SurfaceByID returns _FacePlane for the blast face, so this catches a face plane that
            // has not been set.
            if (aBench == null)
            {
                result = null;
                return false;
            }

            int triFound = -1;
            PolarVector p = new PolarVector(point, bearing, Math.PI - angle, 1);

            return aBench.FindLineIntercept(p, false, out result, ref triFound) == (int)SurfaceError.SURF_NO_ERROR;
        }

        public bool ProjectPointOnBench(T3DVector point, PolarVector p, out T3DVector result)
        {
            // project line along the given vector
            ISurface aBench = SurfaceByID(SPSurfaceType.BlastFace);
            if (aBench == null)
            {
                result = null;
                return false;
            }

            int triFound = -1;
            return aBench.FindLineIntercept(p, false, out result, ref triFound) == (int)SurfaceError.SURF_NO_ERROR;
        }


        /// <summary>
        /// Intersects the same kind of polar line with the end plane. The floor argument is
        /// ignored, because every floor maps to _EndPlane.
        /// </summary>
        public bool DrapePointOnFloor(T3DVector point, double angle, double bearing, out T3DVector result, int floor)
        {
            PolarVector p = new PolarVector(point, bearing, Math.PI - angle, 1);

            int triFound = 0;
            if (_EndPlane.FindLineIntercept(p, true, out result, ref triFound) == (int)SurfaceError.SURF_NO_ERROR)
                return true;
            return false;
        }


        /// <summary>
        /// Same end-plane intercept as above, but with a caller-built vector; floor is ignored here
        /// too.
        /// </summary>
        public bool DrapePointOnFloor(PolarVector vec, out T3DVector result, int floor)
        {
            int triFound = 0;
            if (_EndPlane.FindLineIntercept(vec, true, out result, ref triFound) == (int)SurfaceError.SURF_NO_ERROR)
                return true;
            return false;
        }


        #endregion

        #region INCReportSource implementation

        public string MainWindowBitmapFilename { get; set; }

        /// <summary>
        /// Starts each reporting session from empty caches, so every data source is rebuilt from
        /// the current design.
        /// </summary>
        public void BeginReportingSession()
        {
            ClearCachedData();
        }

        /// <summary>
        /// Built lazily on first read. Setting it to null, as ClearCachedData does, forces
        /// MakeReportItem to run again on the next read.
        /// </summary>
        public RPTHeader ReportData
        {
            get
            {
                if (_ReportData == null)
                    MakeReportItem();
                return _ReportData;
            }
            set => _ReportData = value;
        }

        /// <summary>
        /// Appends the collection for one named report source to dataList. A null name requests
        /// every name in REPORT_SOURCE_NAMES in turn. Consumption, blast summary, hole summary and
        /// scan data are cached after first use. A later call reuses that cache whatever
        /// selectedOnly it passes, until ClearCachedData runs.
        /// </summary>
        public void GetReportDataSources(string sourceReq, List<ReportDataCollection> dataList, bool selectedOnly, object extraData)
        {
            if (sourceReq == null)
            {
                foreach (var sourceName in REPORT_SOURCE_NAMES)
                    GetReportDataSources(sourceName, dataList, selectedOnly, extraData);
                return;
            }

            object dataItem = null;
            ReportDataCollection dataCollection = null;

            var numHoles = 0;

            // Each call, for any source, recounts the holes, including only selected ones when
            // selectedOnly is set. It publishes the total as the NumHoles reporting value.
            foreach (var node in _Nodes)
            {
                if (node is SPTHole hole)
                {
                    var selected = hole.Selected;
                    if (selectedOnly && !selected) continue;
                    numHoles++;
                }
            }
            Reporting.Instance["NumHoles"] = numHoles;

            if (sourceReq == REPORT_SOURCE_NAMES[0]) // RPTHeader.CLASS_NAME
            {
                dataItem = new List<RPTHeader> { ReportData };
                dataCollection = new ReportDataCollection(sourceReq, dataItem);
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[1]) // RPTTunHole.CLASS_NAME
            {
                dataItem = new List<RPTTunHole>();
                var holes = new List<SPTHole>();
                foreach (var node in _Nodes)
                {
                    if (node is SPTHole hole)
                    {
                        if (selectedOnly && !hole.Selected) continue;
                        holes.Add(node as SPTHole);
                    }
                }

                holes.Sort(SPTHole.HoleDelayComparison); // Sort them in blast order
                foreach (var hole in holes)
                {
                    ((List<RPTTunHole>)dataItem).Add((RPTTunHole)hole.ReportData);
                }
                dataCollection = new ReportDataCollection(sourceReq, dataItem);
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[2]) // RPTConsumption.CLASS_NAME
            {
                if (_ConsumptionData == null)
                {
                    dataItem = new List<RPTConsumption>();
                    MakeDataConsumption((List<RPTConsumption>)dataItem, selectedOnly);
                    dataCollection = new ReportDataCollection(sourceReq, dataItem);
                    _ConsumptionData = dataCollection;
                }
                else
                {
                    dataCollection = _ConsumptionData;
                }
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[3]) // RPTTunBlastSummary.CLASS_NAME
            {
                if (_BlastSummaryData == null)
                {
                    dataItem = new List<RPTTunBlastSummary>();
                    MakeBlastSummaryData((List<RPTTunBlastSummary>)dataItem, selectedOnly);
                    dataCollection = new ReportDataCollection(sourceReq, dataItem);
                    _BlastSummaryData = dataCollection;
                }
                else
                {
                    dataCollection = _BlastSummaryData;
                }
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[4]) // RPTProjectHeader.CLASS_NAME
            {
                // Always just make a fresh report header object
                dataItem = new List<RPTProjectHeader> { _Project.MakeReportItem() };
                dataCollection = new ReportDataCollection(sourceReq, dataItem);
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[5]) // RPTTunHoleSummary.CLASS_NAME
            {
                if (_HoleSummaryData == null)
                {
                    dataItem = new List<RPTTunHoleSummary>();
                    MakeHoleSummaryData((List<RPTTunHoleSummary>)dataItem, selectedOnly);
                    dataCollection = new ReportDataCollection(sourceReq, dataItem);
                    _HoleSummaryData = dataCollection;
                }
                else
                {
                    dataCollection = _HoleSummaryData;
                }
            }
            else if (sourceReq == REPORT_SOURCE_NAMES[6]) // RPTTunnelScan.CLASS_NAME
            {
                if (_TunnelScanData == null)
                {
                    dataItem = new List<RPTTunnelScan>();
                    ((List<RPTTunnelScan>)dataItem).Add(_Project.GetScan(this).Scan.ReportData());
                    dataCollection = new ReportDataCollection(sourceReq, dataItem);
                    _TunnelScanData = dataCollection;
                }
                else
                {
                    dataCollection = _TunnelScanData;
                }
            }
            else
            {
                // Names not handled above go to the sample data generator, which adds to dataList
                // itself. dataCollection stays null, so nothing more is added below.
                var sampleGenerator = new ReportSampleDataGenerator();
                sampleGenerator.GetReportDataSources(sourceReq, dataList, selectedOnly, extraData);
            }

            // Only a source this class built or took from cache is appended.
            if (dataCollection != null)
                dataList.Add(dataCollection);
        }

        /// <summary>
        /// Clears each entity's cached report object, the header and all four cached collections,
        /// so the next request rebuilds them.
        /// </summary>
        public void ClearCachedData()
        {
            foreach (var ent in Entities())
                ent.ReportData = null; // Force rebuild of cached object
            ReportData = null;
            _ConsumptionData = null;
            _BlastSummaryData = null;
            _HoleSummaryData = null;
            _TunnelScanData = null;
        }

        public void EndReportingSession()
        {
            // Nothing to do
        }

        /// <summary>
        /// Builds the report header from the file header, blast header, print options and unit
        /// settings.
        /// </summary>
        protected void MakeReportItem()
        {
            var firingDate = "";
            var firingTime = "";
            if (BlastHeader.FiringTime.HasValue)
            {
                // Uses the standard short date ("d") and short time ("t") patterns of the current
                // culture. Both stay empty when no firing time is set.
                firingDate = BlastHeader.FiringTime.Value.ToString("d");
                firingTime = BlastHeader.FiringTime.Value.ToString("t");
            }

            Image logoMain = null;
            // A logo is loaded only when its path is non-empty and the file exists; otherwise the
            // image stays null.
            if (!string.IsNullOrEmpty(PrintOptions.Image1Location) && File.Exists(PrintOptions.Image1Location))
                logoMain = new Bitmap(PrintOptions.Image1Location);

            Image logoSub = null;
            if (!string.IsNullOrEmpty(PrintOptions.Image2Location) && File.Exists(PrintOptions.Image2Location))
                logoSub = new Bitmap(PrintOptions.Image2Location);

            var logoSH = Properties.Resources.SHOTPlusT_Pro_clr;

            _ReportData = new RPTHeader
            {
                Title = FileHeader.Title,
                Author = FileHeader.Author,
                Description = FileHeader.Description,
                Filename = Path.GetFileName(DataFileMgr.Filename),
                Version = AppUtils.ApplicationVersion,
                AppName = AppUtils.ApplicationName,
                Revision = FileHeader.Revision,
                MineName = _Project.FileHeader.Title,
                Location = BlastHeader.Location,
                Customer = BlastHeader.Customer,
                Comment = BlastHeader.Comment,
                ProfileComment = BlastHeader.ProfileComment,
                Shotfirer = BlastHeader.ShotFirer,
                Surveyor = BlastHeader.Surveyer,
                Boretracker = BlastHeader.Boretracker,
                BlastType = BlastHeader.BlastType,
                RockType = BlastHeader.RockType,
                OrderNumber = BlastHeader.OrderNo,
                LengthUnit = UnitsMgr.UnitStr(UnitType.Length),
                DepthUnit = UnitsMgr.UnitStr(UnitType.Depth),
                DiameterUnit = UnitsMgr.UnitStr(UnitType.Diameter),
                WeightUnit = UnitsMgr.UnitStr(UnitType.DeckWeight),
                ProductWeightUnit = UnitsMgr.UnitStr(UnitType.ProductWeight),
                TemperatureUnit = UnitsMgr.UnitStr(UnitType.Temperature),
                AreaUnit = UnitsMgr.UnitStr(UnitType.Area),
                VolumeUnit = UnitsMgr.UnitStr(UnitType.Volume),
                BulkWeightUnit = UnitsMgr.UnitStr(UnitType.BulkWeight),
                PPVUnit = UnitsMgr.UnitStr(UnitType.PPV),
                AirblastUnit = UnitsMgr.UnitStr(UnitType.Airblast),
                FiringTime = BlastHeader.FiringTime?.ToString() ?? "",
                BlastDate = firingDate,
                BlastTime = firingTime,
                Image1 = logoMain,
                Image2 = logoSub,
                RockDensity = 0,
                AppIcon = logoSH,
                SurveyTime = BlastHeader.SurveyTime,
                BoretrackTime = BlastHeader.BoretrackTime,
                Descriptor1 = BlastHeader.Descriptor1,
                Descriptor2 = BlastHeader.Descriptor2,
            };
        }
        #endregion
    }
}
