/*
 * These are selection-driven editing commands for a blast. They build a merged exclusion boundary
 * around holes and run the timing check, reporting its warnings. They turn selected entities into
 * points, group or chain their vertices into one polyline, convert circles to polygons and snap
 * holes onto points, plus a family of find-and-select helpers. The editing commands mostly follow
 * one order: read the selection, open an undo transaction, add and mark new entities, optionally
 * select and delete the originals, then commit or abort and leave the new objects selected. Each
 * find-all helper clears the selection, runs a query with no candidate restriction, selects the
 * result and returns its count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using C5;
using System.Windows.Forms;
using QuateLio;


namespace Galmevo.SPCommon
{
    /// <summary>
    /// Abstract class used as a base for SPBlast and SPXBlast.
    /// Contains methods and members that are common to both blasts.
    /// </summary>
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint, IResourceOwner, IHoleVisibilityOwner
    {
        #region Methods
        /// <summary>
        /// Builds one circle template centred on the origin, translates a copy to every hole
        /// collar, and unions the copies with Clipper into outer rings. It returns null when there
        /// are no holes or the union is empty. With draping on and a surface given, each ring keeps
        /// only the points the surface accepts. Otherwise every ring is flattened to the mean
        /// collar elevation.
        /// </summary>
        public List<EVPolyline> GetExclusionZoneFaster(IEnumerable<BaseHole> holes, double radius, bool drapeOnSurface = false, ISurface surface = null)
        {
            var circle = new List<T3DVector>();
            // A step of 0.1256 radians gives roughly 50 vertices per circle; a larger step would
            // make the rings coarser.
            for (double angle = 0; angle < (2 * Math.PI); angle += 0.1256)
            {
                circle.Add(new T3DVector(radius * Math.Cos(angle), radius * Math.Sin(angle), 0));
            }
            // Template points have Z 0, so each translated circle sits at its own hole's collar
            // elevation before the union.
            var polys = holes.Select(x => new EVPolyline(true, circle.Select(y => x.Coords + y))).ToList();
            // This return must come before the Average call below, because Average throws on an
            // empty sequence.
            if (polys.Count == 0) return null;
            var lists = EVLibrary.Clipper.ClipperInterface.UnionMany(polys);
            if (lists.Count == 0) return null;
            double aveZ = holes.Average(x => x.Coords.Z);
            if (drapeOnSurface && surface != null)
            {
                List<EVPolyline> drapedPolys = new List<EVPolyline>();
                foreach (var list in lists)
                {
                    List<T3DVector> pts = new List<T3DVector>();
                    foreach (T3DVector pt in list)
                    {
                        // Only points for which DrapePointOnSurface reports success are collected;
                        // the rest of the ring is skipped.
                        if (surface.DrapePointOnSurface(pt))
                            pts.Add(pt);
                    }
                    // A ring needs at least three surviving points to stay closed. Rings with
                    // fewer are dropped, so the result can be an empty list but not null on this
                    // path.
                    if (pts.Count > 2)
                        drapedPolys.Add(new EVPolyline(true, pts));
                }
                return drapedPolys;
            }
            // For example, collars at Z 100 and Z 104 give every returned vertex Z 102, whatever
            // the collar heights within each ring.
            return lists.Select(x => EVPolyline.UseAverageZ(true, x, aveZ)).ToList();
        }
        #endregion
        /// <summary>
        /// Forces a timing recalculation that fills the warning list and shows each warning in its
        /// own modal box. It returns true only when the recalculation produced no warnings.
        /// </summary>
        public bool ValidateEBS()
        {
            List<string> warnings = new List<string>();
            _TimingCalc.ForceCalculation(warnings);
            bool ok = true;
            foreach (string warn in warnings)
            {
                XtraMessageBox.Show(AppUtils.MainForm, warn, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Create new vertex objects at each selected point.  Delete old points, if asked for.
        /// </summary>
        public void ConvertToPoints(bool deleteOld)
        {
            // Returns before any undo transaction is opened, so nothing needs aborting.
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return;
            }

            var newPoints = new List<BaseEntity>();
            UndoManager.BeginTransaction(StrResources.stUngroupEntities);
            var oldObjects = new List<BaseEntity>();
            // The selection is copied into a list first, so the loop works on a fixed snapshot
            // while new points are added to the document.
            var entities = new List<BaseEntity>();
            foreach (BaseEntity ent in Selected())
                entities.Add(ent);
            foreach (BaseEntity ent in entities)
            {
                // ICoordinate is tested before ICoordinateList. An entity exposing both yields one
                // point, not one per vertex.
                if (ent is ICoordinate)
                {
                    oldObjects.Add(ent);
                    PointClass point = new PointClass();
                    point.Layer = ent.Layer;
                    // The new point gets the source's layer and its coordinate values through
                    // AssignData.
                    point.Coords.AssignData((ent as ICoordinate).Coords);
                    AddEntity(point, true);
                    point.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
                    newPoints.Add(point);
                    UndoManager.MarkForAddUndo(point);
                }
                else if (ent is ICoordinateList)
                {
                    oldObjects.Add(ent);
                    foreach (T3DVector vertex in (ent as ICoordinateList).CoordsList)
                    {
                        PointClass point = new PointClass();
                        point.Layer = ent.Layer;
                        point.Coords.AssignData(vertex);
                        AddEntity(point, true);
                        point.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
                        newPoints.Add(point);
                        UndoManager.MarkForAddUndo(point);
                    }
                }
                else if (ent is CompositePolyline)
                {
                    CompositePolyline cpl = ent as CompositePolyline;
                    oldObjects.Add(ent);
                    foreach (EVPolyline plLine in cpl.Lines)
                    {
                        foreach (T3DVector vertex in plLine.CoordsList)
                        {
                            PointClass point = new PointClass();
                            point.Layer = ent.Layer;
                            point.Coords.AssignData(vertex);
                            AddEntity(point, true);
                            point.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
                            newPoints.Add(point);
                            UndoManager.MarkForAddUndo(point);
                        }
                    }
                }
            }
            // The selection is cleared and then set to just the originals, so Delete(true) removes
            // only those and none of the new points.
            SelectNone();
            if (deleteOld && oldObjects.Count > 0)
            {
                foreach (var ent in oldObjects)
                {
                    ent.Selected = true;
                }
                Delete(true);
            }
            SelectNone();
            // If no point was created (for example, the selection held nothing with coordinates),
            // the transaction is aborted. The mass add/delete notification below is still posted
            // in either case.
            if (newPoints.Count > 0)
            {
                UndoManager.CommitTransaction();
                foreach (BaseEntity ent in newPoints)
                    ent.Selected = true;
            }
            else
                UndoManager.AbortTransaction();

            NotificationMgr.PostNotification(new NotificationMassAddDelete());
        }

        /// <summary>
        /// Combine all selected vertices and polyline points into one polyline.  Delete old polylines and points, if asked for.
        /// </summary>
        public void GroupPoints(bool deleteOld)
        {
            if (SelectionCount == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return;
            }

            // Unlike ConvertToPoints, this collects vertices into one list and adds a single
            // entity only after the loop.
            UndoManager.BeginTransaction(StrResources.stGroupEntities);
            bool polyCreated = false;
            var oldObjects = new List<BaseEntity>();
            PolylineClass newPoly = new PolylineClass(PolylineClassType.Points);
            // The new polyline takes the layer of the first selected entity, even if that entity
            // contributes no vertices.
            bool firstEnt = true;
            foreach (BaseEntity ent in Selected())
            {
                if (firstEnt)
                {
                    newPoly.Layer = ent.Layer;
                    firstEnt = false;
                }
                // Here ICoordinateList is tested before ICoordinate, the reverse of
                // ConvertToPoints. An entity exposing both contributes all its list vertices.
                if (ent is ICoordinateList)
                {
                    oldObjects.Add(ent);
                    foreach (T3DVector vertex in (ent as ICoordinateList).CoordsList)
                    {
                        // A new T3DVector is built from each vertex instead of adding the source
                        // vertex object to the new polyline.
                        var pl = new T3DVector(vertex);
                        newPoly.CoordsList.Add(pl);
                        polyCreated = true;
                    }
                }
                else if (ent is ICoordinate)
                {
                    oldObjects.Add(ent);
                    var pl = new T3DVector((ent as ICoordinate).Coords);
                    newPoly.CoordsList.Add(pl);
                    polyCreated = true;
                }
                else if (ent is CompositePolyline)
                {
                    oldObjects.Add(ent);
                    CompositePolyline cpl = ent as CompositePolyline;
                    foreach (EVPolyline plLine in cpl.Lines)
                    {
                        foreach (T3DVector vertex in plLine.CoordsList)
                        {
                            newPoly.CoordsList.Add(new T3DVector(vertex));
                            polyCreated = true;
                        }
                    }
                }
            }
            SelectNone();
            if (deleteOld && oldObjects.Count > 0)
            {
                foreach (var ent in oldObjects)
                {
                    ent.Selected = true;
                }
                Delete(true);
            }
            SelectNone();
            // The polyline is added after any originals are deleted and becomes the only selected
            // entity. With no vertices collected, the transaction is aborted instead.
            if (polyCreated)
            {
                AddEntity(newPoly);
                newPoly.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
                newPoly.Selected = true;
                UndoManager.MarkForAddUndo(newPoly);
                UndoManager.CommitTransaction();
            }
            else
                UndoManager.AbortTransaction();
            RefreshViews();
        }
        /// <summary>
        /// Combine a group of selected points into a closed or open polyline.
        /// </summary>
        public void FormPolyline(PolylineClassType lineType, bool deleteOld)
        {
            // Vertex-list entities and single-coordinate entities are split apart. ICoordinateList
            // wins when an entity exposes both.
            List<BaseEntity> coordLists = new List<BaseEntity>();
            List<BaseEntity> points = new List<BaseEntity>();
            foreach (BaseEntity e in Selected())
            {
                if (e is ICoordinateList)
                    coordLists.Add(e);
                else if (e is ICoordinate)
                    points.Add(e);
            }
            PolylineClass group1 = null;
            if (points.Count > 0)
            {
                // Loose points are gathered, in selection order, into a temporary Points polyline
                // that is never added to the document. Appended last, it is chained like any other
                // vertex list.
                group1 = new PolylineClass(PolylineClassType.Points);
                foreach (BaseEntity e in points)
                    group1.CoordsList.Add(new T3DVector((e as ICoordinate).Coords));
                coordLists.Add(group1);
            }
            // The empty check is made only after the split, because the selection may hold
            // entities that are neither lists nor points.
            if (coordLists.Count == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return;
            }
            UndoManager.BeginTransaction(StrResources.stGroupEntities);
            // The real points can go now, since group1 holds new vectors built from their
            // coordinates.
            if (deleteOld)
                foreach (BaseEntity e in points)
                    e.Delete(true, false);
            PolylineClass newPoly = new PolylineClass(lineType);
            // The layer comes from the last list, which is group1 whenever loose points were
            // selected. The default layer is used when that entry has none.
            newPoly.Layer = coordLists[coordLists.Count - 1].Layer;
            if (newPoly.Layer == null)
                newPoly.Layer = LayerManager.DefaultLayer;
            // The first list seeds the result in its own order. Every later list is attached to
            // whichever end of the growing polyline is nearest.
            BaseEntity ent0 = coordLists[0];
            for (int i = 0; i < (ent0 as ICoordinateList).CoordsList.Count; i++)
                newPoly.CoordsList.Add(new T3DVector((ent0 as ICoordinateList).CoordsList[i]));
            if (deleteOld)
                ent0.Delete(true, false);
            coordLists.RemoveAt(0);
            // Greedy chaining: each pass compares the new polyline's first and last vertex with
            // both ends of every remaining list, takes the single closest pairing, splices that
            // list in and removes it. Ties keep the earlier list because the comparisons are
            // strict.
            while (coordLists.Count > 0)
            {
                int nextList = 0;
                // 1e308 serves as an upper bound that any real distance beats.
                double minimumDist = 1e308;
                int startOfNextCL = 0;
                // 0 means the chosen list is prepended. The current vertex count means it is
                // appended at the end; that index stays fixed while the list is spliced in.
                int insertIndices = 0;
                for (int i = 0; i < coordLists.Count; i++)
                {
                    BaseEntity e = coordLists[i];
                    var nextVertexList = (e as ICoordinateList).CoordsList;
                    // Empty lists are never chosen while a non-empty one remains. If only empty
                    // ones are left, index 0 is taken, inserts nothing and is removed, so the loop
                    // still ends.
                    if (nextVertexList.Count == 0)
                        continue;
                    double d = newPoly.CoordsList[0].MagnOfDifference(nextVertexList[0]);
                    if (d < minimumDist)
                    {
                        minimumDist = d;
                        nextList = i;
                        startOfNextCL = 0;
                        insertIndices = 0;
                    }
                    d = newPoly.CoordsList[0].MagnOfDifference(nextVertexList[nextVertexList.Count - 1]);
                    if (d < minimumDist)
                    {
                        minimumDist = d;
                        nextList = i;
                        startOfNextCL = nextVertexList.Count - 1;
                        insertIndices = 0;
                    }
                    d = newPoly.CoordsList[newPoly.CoordsList.Count - 1].MagnOfDifference(nextVertexList[nextVertexList.Count - 1]);
                    if (d < minimumDist)
                    {
                        minimumDist = d;
                        nextList = i;
                        startOfNextCL = nextVertexList.Count - 1;
                        insertIndices = newPoly.CoordsList.Count;
                    }
                    d = newPoly.CoordsList[newPoly.CoordsList.Count - 1].MagnOfDifference(nextVertexList[0]);
                    if (d < minimumDist)
                    {
                        minimumDist = d;
                        nextList = i;
                        startOfNextCL = 0;
                        insertIndices = newPoly.CoordsList.Count;
                    }
                }
                BaseEntity nextList1 = coordLists[nextList];
                var nextVertexList1 = (nextList1 as ICoordinateList).CoordsList;
                // Orientation trace for list [A,B,C] and polyline [P0..Pn]. A nearest P0: forward
                // inserts at 0 give [C,B,A,P0..], so A touches P0. C nearest Pn: forward inserts
                // at the fixed end index give [..Pn,C,B,A]. The other two pairings insert in
                // reverse, so the near end still lands next to the polyline.
                if ((startOfNextCL == 0 && insertIndices == 0) || (startOfNextCL == nextVertexList1.Count - 1 && insertIndices != 0))
                {
                    for (int i = 0; i < nextVertexList1.Count; i++)
                        newPoly.CoordsList.Insert(insertIndices, new T3DVector(nextVertexList1[i]));
                }
                else
                {
                    for (int i = nextVertexList1.Count - 1; i >= 0; i--)
                        newPoly.CoordsList.Insert(insertIndices, new T3DVector(nextVertexList1[i]));
                }
                // group1 was never added to the document, so it is skipped. When deleteOld is set,
                // the real points it came from were already deleted above.
                if (deleteOld && coordLists[nextList] != group1)
                    coordLists[nextList].Delete(true, false);
                // The list is removed whether or not it was deleted, so each pass shrinks the set
                // by exactly one.
                coordLists.RemoveAt(nextList);
            }
            // Types are downgraded by vertex count. Two vertices requested as a polygon become an
            // open polyline, and one vertex becomes Points.
            if (newPoly.CoordsList.Count < 3)
                newPoly.PolylineType = PolylineClassType.Polyline;
            if (newPoly.CoordsList.Count < 2)
                newPoly.PolylineType = PolylineClassType.Points;
            AddEntity(newPoly);
            newPoly.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
            SelectNone();
            newPoly.Selected = true;
            UndoManager.MarkForAddUndo(newPoly);
            UndoManager.CommitTransaction();
            RefreshViews();
        }
        /// <summary>
        /// Convert all selected circles into closed polygons on the circles' layers.  Delete old circles, if asked for.
        /// </summary>
        public void ConvertCirclesToPolygons(bool deleteOld)
        {
            ILayer line3Layer = LayerManager.LayerByID(20); //3 lines
            // Only CircleClass entities are converted; any other selected entities are ignored.
            List<CircleClass> circles = Selected().OfType<CircleClass>().ToList();
            if (circles.Count == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return;
            }
            var oldObjects = new List<BaseEntity>();
            List<PolylineClass> newLines = new List<PolylineClass>();
            UndoManager.BeginTransaction(StrResources.stConvertCircles);
            foreach (CircleClass circle in circles)
            {
                oldObjects.Add(circle);
                PolylineClass polyLine = new PolylineClass(PolylineClassType.Polygon, circle.Layer);
                // The polygon reuses the circle's own vertex list, rebuilt as new T3DVector
                // objects, so its resolution matches the circle's.
                polyLine.CoordsList.AddRange(circle.CoordsList.Select(x => new T3DVector(x)));
                AddEntity(polyLine);
                UndoManager.MarkForAddUndo(polyLine);
                // New polygons stay unselected while the loop runs and are selected together after
                // the commit.
                polyLine.Selected = false;
                polyLine.InvalidateDisplay();	//Added for AddEntitys Invalidations which were removed
                newLines.Add(polyLine);
            }
            if (deleteOld && oldObjects.Count > 0)
            {
                DeleteRange(oldObjects, true);
            }
            // No abort path is needed, because at least one circle exists and so at least one
            // polygon was added.
            UndoManager.CommitTransaction();
            SelectRange(newLines, true);
        }

        /// <summary>
        /// Move selected holes onto selected points
        /// </summary>
        public void MoveSelectedHolesToPoints()
        {
            // The transaction opens before the point check, so the empty case has to abort it.
            UndoManager.BeginTransaction(StrResources.stUndoMoveHoles);
            List<PointClass> points = Selected().OfType<PointClass>().ToList();
            if (points.Count == 0)
            {
                UndoManager.AbortTransaction();
                XtraMessageBox.Show(StrResources.stErrNoPointsToMove);
                return;
            }
            // Each selected hole, in node order, takes the nearest remaining point by 3D distance,
            // and that point is then used up. With two selected holes and one point, only the
            // first hole moves. The pairing depends on hole order and is not a global best match.
            foreach (SPHole hole in _Nodes.Where(x => x.Selected).OfType<SPHole>())
            {
                PointClass closestPoint = points[0];
                double dist = T3DVector.Distance3D(points[0].Coords, hole.Coords);
                for (int i = 1; i < points.Count; i++)
                {
                    double tempDist = T3DVector.Distance3D(points[i].Coords, hole.Coords);
                    if (tempDist < dist)
                    {
                        dist = tempDist;
                        closestPoint = points[i];
                    }
                }
                // The edit undo is marked before SetCollar, so undo restores the pre-move state.
                UndoManager.MarkForEditUndo(hole);
                hole.SetCollar(closestPoint.Coords, true);
                // Intercept and strata-surface data are invalidated after the collar changes,
                // before DrillHole and AfterMove run on the new position.
                hole.Invalidate(SPInvalidationSet.INVLD_INTERCEPTS);
                hole.Invalidate(SPInvalidationSet.INVLD_STRATA_SURF);
                hole.CollarLocked = true;
                hole.DrillHole();
                hole.AfterMove();
                points.Remove(closestPoint);
                // Stopping here leaves any further selected holes where they were.
                if (points.Count == 0)
                    break;
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Selects all the holes with a given name.
        /// </summary>
        /// <param name="holeID">Name of hole being searched for.</param>
        /// <param name="allowWildcards">If true, holeID can have wildcards (? and *).</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllMatchingHolesByID(string holeID, bool allowWildcards = false, bool visibleOnly = false)
        {
            SelectNone();
            // null is passed as the candidate set; FindNextMatchingHoleByID passes the selected
            // holes in that position instead.
            List<BaseHole> found = FindMatchingHolesByID(holeID, allowWildcards, null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Selects all the holes with a given EBS initiator ID.
        /// </summary>
        /// <param name="id">EBS initiator id being searched for.</param>
        /// <param name="allowWildcards">If true, id can have wildcards (? and *).</param>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <param name="findType">Type of ID being searched for (EBS initiator, wireless booster or wireless DRX)</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllMatchingHolesByEBSInitID(string id, bool allowWildcards = false, bool visibleOnly = false, FindHoleMode findType = FindHoleMode.ByEBSInitID)
        {
            SelectNone();
            List<BaseHole> found;
            // Each mode calls its own query. Only the EBS initiator query gets an explicit mode
            // argument.
            switch (findType)
            {
            case FindHoleMode.ByEBSInitID:
                found = FindMatchingHolesByEBSInitID(id, allowWildcards, null, visibleOnly, FindHoleMode.ByEBSInitID);
                break;
            case FindHoleMode.ByWirelessBoosterID:
                found = FindMatchingHolesByWirelessBoosterID(id, allowWildcards, null, visibleOnly);
                break;
            case FindHoleMode.ByWirelessDrxID:
                found = FindMatchingHolesByWirelessDrxID(id, allowWildcards, null, visibleOnly);
                break;
            // An unrecognised mode returns 0 with the selection already cleared, so nothing
            // remains selected.
            default:
                return 0;
            }
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Selects all the holes satisfying the given criteria.
        /// </summary>
        public int FindAllMatchingHoles(Func<BaseHole, bool> predicate, bool visibleOnly = false)
        {
            SelectNone();
            // The predicate is passed through unchanged, so any hole test can reuse this clear,
            // select and count pattern.
            List<BaseHole> found = FindMatchingHoles(predicate, null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Selects all holes which have has charge profiles which consist of no charge at all.
        /// </summary>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllEmptyHoles(bool visibleOnly = false)
        {
            SelectNone();
            List<BaseHole> found = FindEmptyHoles(null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Select all holes which have at least 1 charge interval.
        /// </summary>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllHolesWithChargingData(bool visibleOnly = false)
        {
            SelectNone();
            List<BaseHole> found = FindHolesWithChargingData(null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Select all holes which are marked as misfired.
        /// </summary>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllMisfiredHoles(bool visibleOnly = false)
        {
            SelectNone();
            List<BaseHole> found = FindMisfiredHoles(null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Select all holes which have unprogrammed EBS initiators.
        /// </summary>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllHolesWithUnprogrammedEBSInits(bool visibleOnly = false)
        {
            SelectNone();
            List<BaseHole> found = FindHolesWithUnprogrammedEBSInits(null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Select all holes which have no initiators.
        /// </summary>
        /// <param name="visibleOnly">If true, only visible holes are returned</param>
        /// <returns>Number of holes found.</returns>
        public int FindAllHolesNoInitiators(bool visibleOnly = false)
        {
            SelectNone();
            List<BaseHole> found = FindHolesWithNoInitiators(null, visibleOnly);
            SelectRange(found, true);
            return found.Count;
        }

        /// <summary>
        /// Next/Previous methods for finding matching holes.
        /// </summary>
        /// <returns>Tuple whose 1st element will be a 1-based index designating which hole in the sequence has been selected
        /// (0 is none), and whose 2nd element is a count how many there are in the sequence altogether.</returns>
        public Tuple<int, int> FindNextMatchingHoleByID(string holeID, bool allowWildcards = false, bool visibleOnly = false)
        {
            // found is the full ordered match list and count is its size; the returned position is
            // measured against it.
            List<BaseHole> found = FindMatchingHolesByID(holeID, allowWildcards, null, visibleOnly);
            int count = found.Count;
            int currentIndex = -1;
            // The selected holes that also match are walked in reverse, and the first one located
            // in found sets the current position. Later selected matches therefore take priority.
            foreach (BaseHole hole in FindMatchingHolesByID(holeID, allowWildcards, Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                currentIndex = found.LastIndexOf(hole);
                if (currentIndex >= 0)
                {
                    // Everything up to and including the current hole is dropped, so the first
                    // remaining entry is the next match.
                    if (found.Count > currentIndex + 1)
                        found = found.Skip(currentIndex + 1).ToList();
                    else
                        currentIndex = -1;	//if selected hole was last in sequence,
                    break;					//return none selected.
                }
            }
            // Only one hole stays selected afterwards: the next match, or none if there are no
            // matches.
            SelectNone();
            BaseHole newHole = found.FirstOrDefault();
            // With no matches at all, 0 is reported for the position.
            if (newHole == null)
                currentIndex = 0;
            else
            {
                // currentIndex is the 0-based index of the hole that was selected, so the next
                // hole's 1-based position is currentIndex plus 2. With five matches and index 1
                // selected, the result is (3, 5). When no selected hole matched, or it was last,
                // currentIndex is -1 and found is whole, so the first match is selected and
                // reported as 1.
                currentIndex += 2;
                newHole.Selected = true;
            }
            return new Tuple<int, int>(currentIndex, count);
        }
    }
}
