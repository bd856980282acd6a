/*
 * Creates, reshapes and clears blast entities using the selected holes, polylines and surfaces.
 * Most public methods follow one pattern: a dialog picks a layer or options, targets are gathered
 * from Holes(), Selected() or Nodes, and changes run inside one undo transaction. Each entity is
 * marked for add or edit undo before it is changed, the transaction is committed, and the views
 * are refreshed. The point creators abort instead of committing when no point was made, and
 * several other methods return before opening a transaction when nothing qualifies. Draping sends
 * holes and plain points through two private helpers, and polylines, baselines and texts are
 * draped inline.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using C5;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;

using Calnoza.Utils.IO;

using QuateLio;
using static QuateLio.UndoOperation;
using System.Collections;
using Galmevo.SPCommon.Imports;
using Calnoza.WinForms;

using DevExpress.XtraEditors;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Calnoza.Utils;
using Galmevo.SPCommon.Vibration;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// This is the main blast object, it knows how to load the blast, knows how to manage a list of entities
    /// the core container for SpecialProduct
    /// </summary>
    public partial class SPBlast : SPBaseBlast
    {

        /// <summary>
        /// create points at the toe (design toe or toe point depending on user choice) of all selected holes
        /// </summary>
        public void CreatePointsAtToeEx()
        {
            // Filled by the toe type dialog, which also reports whether every hole should be used
            // instead of only the selected ones; cancelling the dialog ends the method.
            int gradePointType;
            bool useAll;
            if (!frmSelectToePointType.Execute(AppUtils.MainForm, StrResources.stAddPointsSelectLayer, true, out gradePointType, out useAll))
                return;

            // The dialog returns a plain int, which is cast to the enum here. A layer is only set
            // up for Designed and Dipped. For any other value newLayer stays null and neither
            // coordinate branch in the loop runs.
            GradePointType selection = ((GradePointType)gradePointType);
            ILayer newLayer = null;
            if (selection == GradePointType.Designed)
            {
                // Design toe points go to a fixed layer of the survey group (made when missing), not
                // one the user chooses.
                newLayer = (LayerManager as BaseLayerManager).EnsureLayerExists(SPLayerDefs.SURVEY_GROUP, 1001, StrResources.stLayerToePointsDesign);
            }
            // Dipped toe points use their own fixed survey layer (id 1002), which is kept separate
            // from the design layer (id 1001).
            if (selection == GradePointType.Dipped)
            {
                newLayer = (LayerManager as BaseLayerManager).EnsureLayerExists(SPLayerDefs.SURVEY_GROUP, 1002, StrResources.stLayerToePointsDipped);
            }
            // The layer is forced visible with labels hidden so the new points show up right away
            // without label clutter.
            if (newLayer != null)
            {
                newLayer.Visible = true;
                newLayer.ShowLabels = false;
            }

            // One transaction wraps the whole loop, so a single undo removes every point created
            // by this call.
            UndoManager.BeginTransaction(StrResources.stAddPointsAtToe);
            int ptCount = 0;
            foreach (SPHole hole in Holes())
            {
                //Need to respect the "use all" option too
                if (useAll || hole.Selected)
                {
                    PointClass pt = new PointClass();
                    pt.Layer = newLayer;
                    if (selection == GradePointType.Designed)
                    {
                        // Falls back to the hole's ToePt when it has no DesignToe.
                        pt.Coords.AssignData(hole.DesignToe ?? hole.ToePt);
                    }
                    else if (selection == GradePointType.Dipped)
                    {
                        // Dipped uses the bottom of the surveyed boretrak when the hole has one;
                        // otherwise it falls back to ToePt, the same as a hole without survey
                        // data.
                        if (hole.HasBoretrakData())
                        {
                            pt.Coords.AssignData(hole.BottomOfBoretrak());
                        }
                        else
                        {
                            pt.Coords.AssignData(hole.ToePt);
                        }
                    }
                    // The entity is added first and then registered for add undo, so undoing the
                    // transaction removes it again.
                    AddEntity(pt, false);
                    UndoManager.MarkForAddUndo(pt);
                    ptCount++;

                }
            }
            // Zero points happens when useAll is false and no hole is selected; the empty
            // transaction is aborted rather than committed.
            if (ptCount > 0)
                UndoManager.CommitTransaction();
            else
                UndoManager.AbortTransaction();
        }

        /// <summary>
        /// create points at grade for all selected holes
        /// These points could be used as base for creating grade surface later.
        /// </summary>
        public void CreatePointsAtGrade(bool useBoretrak)
        {
            // The user picks a target layer from group 1, with the default layer preselected;
            // cancelling ends the method.
            ILayer newLayer;
            if (
                !frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stAddPointsSelectLayer, LayerManager as BaseLayerManager, 
                    (LayerManager as BaseLayerManager).GroupByID(1), LayerManager.DefaultLayer, true, out newLayer)
            )
                return;

            // Visibility is forced on so the created points can be seen even if the user chose a
            // hidden layer.
            newLayer.Visible = true;

            UndoManager.BeginTransaction(StrResources.stAddPointsAtGrade);
            int ptCount = 0;
            // Unlike the toe variant there is no use-all option here; only selected holes get a
            // point.
            foreach (SPHole hole in Holes())
            {
                if (hole.Selected)
                {
                    PointClass pt = new PointClass();
                    pt.Layer = newLayer;
                    // The boretrak bottom is only used when the caller asks for it and the hole
                    // actually has boretrak data; in every other case the hole's GradePt is used.
                    if (useBoretrak && hole.HasBoretrakData())
                    {
                        pt.Coords.AssignData(hole.BottomOfBoretrak());
                    }
                    else
                    {
                        pt.Coords.AssignData(hole.GradePt);
                    }
                    AddEntity(pt, false);
                    UndoManager.MarkForAddUndo(pt);
                    ptCount++;
                }
            }
            // Same commit-or-abort rule as the toe points: no selected holes means no undo step.
            if (ptCount > 0)
                UndoManager.CommitTransaction();
            else
                UndoManager.AbortTransaction();
        }

        /// <summary>
        /// create points at charge toe for all selected holes with charges
        /// These points could be used later on for highlighting texts of holes with charges just one
        /// on one hole. see SPHoleLayerManager.
        /// </summary>
        public void CreatePointsAtChargeToe()
        {
            // Same layer choice as the grade points: group 1, with the default layer preselected.
            ILayer newLayer;
            if (
                !frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stAddPointsSelectLayer, LayerManager as BaseLayerManager,
                    (LayerManager as BaseLayerManager).GroupByID(1), LayerManager.DefaultLayer, true, out newLayer)
            )
                return;

            newLayer.Visible = true;

            UndoManager.BeginTransaction(StrResources.stAddPointsAtGrade);
            int ptCount = 0;
            // The filter keeps only selected holes that have a computed AutoChargeToe, so holes
            // without charges never produce a point.
            foreach (SPHole hole in Holes().Where(x => x.Selected && (x as SPHole).AutoChargeToe != null))
            {
                // The point takes the hole's AutoChargeToe through an initializer instead of
                // AssignData.
                PointClass pt = new PointClass() 
                { 
                    Layer = newLayer, 
                    Coords = hole.AutoChargeToe
                };
                AddEntity(pt, false);
                UndoManager.MarkForAddUndo(pt);
                ptCount++;
            }
            // Aborts when no selected hole has a charge toe.
            if (ptCount > 0)
                UndoManager.CommitTransaction();
            else
                UndoManager.AbortTransaction();
        }


        /// <summary>
        /// create polyline at boretrak for all selected holes
        /// </summary>
        public void CreatePolylinesOfBoretraks()
        {
            ILayer newLayer;
            // Layer 20 is the preselected choice for boretrak polylines; cancelling ends the
            // method.
            if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, StrResources.stCreatePolylinesOfBoretrakLayer,
                LayerManager as BaseLayerManager, (LayerManager as BaseLayerManager).GroupByID(1),
                LayerManager.LayerByID(20), true, out newLayer))
            {
                return;
            }
            newLayer.Visible = true;

            List<SPHole> holes = new List<SPHole>();
            // Only selected holes with boretrak data are collected; other selected entities and
            // unsurveyed holes are ignored.
            foreach (BaseEntity ent in Selected())
            {
                if (ent is SPHole && (ent as SPHole).HasBoretrakData())
                {
                    holes.Add(ent as SPHole);
                }
            }
            // Returns before the transaction starts, so nothing is left open when no hole
            // qualifies.
            if (holes.Count == 0)
                return;

            UndoManager.BeginTransaction(StrResources.stCreatePolylinesOfBoretrak);
            foreach (SPHole hole in holes)
            {
                PolylineClass newPoly = new PolylineClass(PolylineClassType.Polyline);
                newPoly.Layer = newLayer;
                // Each polyline begins at the hole collar, followed by every boretrak station. For
                // example, a trak with 3 stations gives a 4-vertex polyline. Each vertex is built
                // as a new T3DVector from the source point.
                newPoly.CoordsList.Add(new T3DVector(hole.Coords));
                foreach (T3DVector pt in hole.Boretrack.TrakPolyline)
                {
                    newPoly.CoordsList.Add(new T3DVector(pt));
                }
                AddEntity(newPoly, false);
                UndoManager.MarkForAddUndo(newPoly);
                // Invalidated after being added so the new polyline is drawn.
                newPoly.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// create new points along the selected segments
        /// </summary>
        public void CreateSegmentPoints()
        {
            // Starting interval offered by the dialog; it is passed by ref, so the user's value
            // replaces it.
            double interval = 2.0;

            ILayer newLayer;
            if (
                !frmSelectSegmentIntervals.Execute(AppUtils.MainForm, LayerManager,
                    LayerManager.DefaultLayer, out newLayer, ref interval)
            )
                return;

            List<T3DVector> points = new List<T3DVector>();
            double lastDistance = 0;
            // Only polylines among the selected entities are considered; everything else is
            // skipped.
            foreach (BaseEntity ent in Selected())
            {
                if (ent is PolylineClass)
                {
                    PolylineClass sourcePoly = ent as PolylineClass;
                    // Open polylines are skipped, so only the other polyline types (such as
                    // polygons) are sampled.
                    if (sourcePoly.PolylineType == PolylineClassType.Polyline)
                        continue;

                    // Each consecutive vertex pair is handed to CreatePointsAlongLine.
                    // lastDistance is shared by ref across every call and every selected entity,
                    // so whatever that method keeps in it carries from one segment and one
                    // polyline to the next.
                    for (int i = 0; i < sourcePoly.CoordsList.Count-1; i++)
                    {
                        CreatePointsAlongLine(sourcePoly.CoordsList[i], sourcePoly.CoordsList[i+1], points, interval, ref lastDistance);
                    }

                    // Polygons also get their closing segment, from the last vertex back to the
                    // first.
                    if (sourcePoly.PolylineType == PolylineClassType.Polygon)
                        CreatePointsAlongLine(sourcePoly.CoordsList[sourcePoly.CoordsList.Count - 1], sourcePoly.CoordsList[0], points, interval, ref lastDistance);
                }
            }

            // Returns without a transaction when no points were generated.
            if (points.Count == 0)
                return;

            // All generated points are added in one transaction on the layer chosen in the dialog.
            UndoManager.BeginTransaction(StrResources.stCreateSegmentPointsUndo);
            foreach (T3DVector wPoint in points)
            {
                PointClass newPt = new PointClass(wPoint, newLayer);
                AddEntity(newPt, false);
                UndoManager.MarkForAddUndo(newPt);
                newPt.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
            RefreshViews(false);
        }

        /// <summary>
        /// clear holes' actual data
        /// </summary>
        /// <param name="options">set of operations to be performed</param>
        /// <param name="selectedOnly">true if only selected holes' actuals cleared</param>
        public void ClearActuals(ClearActualsOptions options, bool selectedOnly)
        {
            UndoManager.BeginTransaction(StrResources.stClearActuals);
            // When selectedOnly is false the predicate passes every hole; when it is true, only
            // selected holes pass.
            foreach (SPHole hole in Nodes.OfType<SPHole>().Where(x => x.Selected || !selectedOnly))
            {
                // Marked before ClearActuals runs so that undo restores the actual data as it was
                // before the change.
                UndoManager.MarkForEditUndo(hole);
                hole.ClearActuals(options);
                // Invalidated as an edit so dependent displays pick up the cleared values.
                hole.Invalidate(UndoOperationType.Edit);
            }
            UndoManager.CommitTransaction();
            RefreshViews(false);
        }


        /// <summary>
        /// Turns off manual intercepts on every hole (when all is true) or on the selected holes.
        /// When manualOnly is false it also clears the intercepts themselves; otherwise only the
        /// manual flag is reset. The transaction is committed even when no hole matched.
        /// </summary>
        public void ClearIntercepts( bool manualOnly, bool all) 
        {
            UndoManager.BeginTransaction(StrResources.stClearManualIntercepts);
            foreach (BaseNode node in Nodes)
            {
                if (all || node.Selected)
                {
                    if (node is SPHole)
                    {
                        SPHole hole = node as SPHole;
                        // The hole is marked for undo before UseManualIntercepts is changed, so
                        // both the flag and the cleared intercepts are restored together.
                        UndoManager.MarkForEditUndo(node);
                        hole.UseManualIntercepts = false;
                        if (!manualOnly)
                        {
                            hole.ClearIntercepts(true);
                        }
                        node.Invalidate(UndoOperationType.Edit);
                    }
                }
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Matches each imported string to a hole by its ID and attaches it as a DeviShot boretrak.
        /// Strings with no matching hole are skipped.
        /// </summary>
        public void ImportDeviShotSurpacBoretrakStrings(List<DeviShotSurpacString> strings)
        {
            //let's import the string into our Geo database
            UndoManager.BeginTransaction(StrResources.stImportBoretrak);
            foreach (DeviShotSurpacString world in strings)
            {
                SPHole hole = FindHoleByID(world._HoleID) as SPHole;
                
                if (hole != null)
                {
                    UndoManager.MarkForEditUndo(hole);
                    // The hole collar is moved to the first point of the string, and the same
                    // point list becomes the trak polyline, so the trak starts at the new collar.
                    hole.Coords = world._Points[0];
                    // The record is stamped with today's date as a short date string, and the
                    // string code is used as its ID.
                    hole.AddBoreTrakData(new SPBoreTrack 
                                            { DataDate = DateTime.Now.ToShortDateString(),
                                                DeviceName = "DeviShot",
                                                ID = world._Code,
                                                TrakPolyline = world._Points
                                            } );
                    hole.InvalidateDisplay();
                }
            }
            UndoManager.CommitTransaction();
            // Views are refreshed once after the whole import rather than once per hole.
            RefreshViews(false);
        }


        /// <summary>
        /// Like the DeviShot import, but the device name comes from the caller and the collar is
        /// not moved.
        /// </summary>
        public void ImportDeviDeviceBoretrakStrings(List<DeviDeviceString> strings, string device)
        {
            //let's import the string into our Geo database
            UndoManager.BeginTransaction(StrResources.stImportBoretrak);
            foreach (DeviDeviceString world in strings)
            {
                // Strings whose hole ID is missing, or resolves to a hole that is not an SPHole,
                // are skipped.
                BaseHole baseHole = FindHoleByID(world._HoleID);
                SPHole hole = baseHole as SPHole;
                
                if (hole != null)
                {
                    UndoManager.MarkForEditUndo(hole);
                    // The device polyline holds offsets from the collar, so each station is added
                    // to the hole's Coords; for example, a collar at (100, 200, 50) plus an offset
                    // of (0, 0, -10) gives (100, 200, 40).
                    hole.AddBoreTrakData(new SPBoreTrack
                    {
                        DataDate = DateTime.Now.ToShortDateString(),
                        DeviceName = device,
                        ID = world._Code,
                        TrakPolyline = world._Polyline.Select(x => hole.Coords + x).ToList()  
                    } );
                    hole.InvalidateDisplay();
                }
            }
            UndoManager.CommitTransaction();
            RefreshViews(false);
        }

        
        
        /// <summary>
        /// Clear the specific energy values for the Selected (or all) holes
        /// </summary>
        /// <param name="all"></param>
        public void ClearSpecificEnergy(bool all)
        {
            UndoManager.BeginTransaction(StrResources.stClearSpecificEnergy);
            // Same all-or-selected filter as ClearIntercepts; non-hole nodes are ignored.
            foreach (BaseNode node in Nodes)
            {
                if (all || node.Selected)
                {
                    if (node is SPHole)
                    {
                        SPHole hole = node as SPHole;
                        UndoManager.MarkForEditUndo(node);
                        // Null clears the value; the hole was marked for undo just before, so it
                        // can be restored.
                        hole.SpecificEnergy = null;
                        node.Invalidate(UndoOperationType.Edit);
                    }
                }
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Expand the selected surfaces
        /// </summary>
        public void ExpandSurface()
        {
            // Lazy query over the current selection; it is enumerated again by Any and by the
            // dialog.
            IEnumerable<SPSurfaceClass> surfaces = Selected().OfType<SPSurfaceClass>();

            if (!surfaces.Any())
            {
                XtraMessageBox.Show(StrResources.stExpandSurfaceNothingSelected);
                return;
            }

            // The expansion itself, including any undo handling, is left to the dialog, which
            // receives this blast and the chosen surfaces.
            frmDelaunayExtrapolate.Execute(AppUtils.MainForm, this, surfaces);
            RefreshViews(false);
        }

        /// <summary>
        /// Expand all selected surfaces to the limit of the Polygon
        /// </summary>
        public void ExpandSurfaceToPolygon()
        {
            IEnumerable<SPSurfaceClass> surfaces = Selected().OfType<SPSurfaceClass>();

            if (surfaces.Count() == 0)
            {
                XtraMessageBox.Show(StrResources.stExpandSurfaceNothingSelected);
                return;
            }

            // Only closed polygons count; open polylines in the selection are ignored.
            IEnumerable<PolylineClass> polys = Selected().OfType<PolylineClass>().
                Where(x => x.PolylineType == PolylineClassType.Polygon);

            // Exactly one polygon is required. Having none, or two or more, shows the same message
            // and changes nothing.
            if (polys.Count() != 1)
            {
                XtraMessageBox.Show(StrResources.stExpandSurfaceNoPolygon);
                return;
            }

            UndoManager.BeginTransaction(StrResources.stExpandSurfaceUndo);
            // The polygon's vertices are wrapped once in an EVPolyline and shared by every surface
            // being expanded.
            EVPolyline expandOnto = new EVPolyline(true, polys.First().CoordsList);
            foreach (SPSurfaceClass surface in surfaces)
            {
                UndoManager.MarkForEditUndo(surface);
                // The surface's Delaunay is replaced by the one ExpandSurfaceToPolygon returns;
                // the surface was marked for undo first, so the old triangulation can come back.
                surface.Delaunay = surface.Delaunay.ExpandSurfaceToPolygon(expandOnto);

                surface.Invalidate(UndoOperationType.Edit);
            }
            UndoManager.CommitTransaction();
            // The blast is flagged dirty explicitly after the surfaces are replaced.
            IsDirty = true;
            RefreshViews(false);
        }

        /// <summary>
        /// create a new Delaunay using only the selected polyline.
        /// new one will remove all the points from old delaunay which are outside the selected polyline.
        /// </summary>
        /// <param name="deleteOld"></param>
        /// <param name="useFitLocal"></param>
        public void SimplifySurface(bool deleteOld, bool useFitLocal)
        {
            //need to identify which is the current surface and which is the polyline
            SPSurfaceClass selSurface = null;
            PolylineClass selPolyline = null;
            // If several surfaces or polygons are selected, the last of each in selection order is
            // used. Open polylines are never taken as the boundary.
            foreach (BaseEntity ent in Selected())
            {
                if (ent is SPSurfaceClass)
                    selSurface = ent as SPSurfaceClass;
                if (ent is PolylineClass)
                    if ((ent as PolylineClass).PolylineType != PolylineClassType.Polyline)
                        selPolyline = ent as PolylineClass;
            }
            if (selSurface == null)
            {
                XtraMessageBox.Show(StrResources.stSimplifySurfaceNoneSelected);
                return;
            }

            // Rotated triangulations are rejected before the dialog is shown.
            if (selSurface.Delaunay is EVRotatedDelaunay)
            {
                XtraMessageBox.Show(StrResources.stSimplifySurfaceNotRotated);
                return;
            }

            //fetch required info from dialog
            double decimateSpacing;
            // The dialog supplies the grid spacing used both for sampling and for the local fit
            // radius.
            if (!frmSimplifySurfaceOptions.Execute(AppUtils.MainForm, out decimateSpacing))
                return;

            //now build a new delaunay from the old one using the polyline
            //create the points from the current data
            List<T3DVector> newPt = new List<T3DVector>();
            // When a boundary is selected, the points CreatePolySegment returns along it are kept
            // first, so the new surface holds the boundary as well as the grid.
            if (selPolyline != null)
            {
                List<T3DVector> keepers;
                selSurface.Delaunay.CreatePolySegment(selPolyline.CoordsList, out keepers, selPolyline.PolylineType == PolylineClassType.Polygon);
                foreach (T3DVector tempVec in keepers)
                    newPt.Add(tempVec);
            }
            // The sampling grid covers the boundary's bounding box, or the whole surface's data
            // points when there is no boundary.
            T3DRectPrism bbox = new T3DRectPrism();
            if (selPolyline != null)
            {
                foreach (T3DVector t3v in selPolyline.CoordsList)
                    bbox.Include(t3v);
            }
            else
            {
                foreach (T3DVector t3v in selSurface.Delaunay.DataPoints())
                    bbox.Include(t3v);
            }
            // Grid nodes start at the minimum corner and step by the spacing while strictly below
            // the maximum. For example, MinX 0, MaxX 10 and spacing 3 sample x = 0, 3, 6 and 9.
            for (double x = bbox.MinX; x < bbox.MaxX; x += decimateSpacing)
                for (double y = bbox.MinY; y < bbox.MaxY; y += decimateSpacing)
                {
                    // Test points start with z = 0; the checks below decide whether they are kept.
                    T3DVector testPt = new T3DVector(x, y, 0);
                    // Without a boundary every grid node is tested; with one, only nodes inside it
                    // (2D test, tolerance 0.00001) are tested.
                    if (selPolyline == null || EVGeometricAlgor.Is2DPtInside(selPolyline.CoordsList, testPt, 0.00001))
                    {
                        if (useFitLocal)
                        {
                            //check if we have a solid surround
                            try
                            {
                                // With local fitting, a node is kept only when
                                // FitLocalElevationWorld returns 0 using a radius of five
                                // spacings. EDelaunay exceptions are swallowed, so the node is
                                // simply dropped.
                                if (selSurface.Delaunay.FitLocalElevationWorld(testPt, decimateSpacing * 5, 1, false, true) == 0)
                                    newPt.Add(testPt);
                            }
                            catch (EDelaunay)
                            { }
                        }
                        else
                        {
                            // Otherwise a node is kept when CalcElevation succeeds on the old
                            // surface; temp is the by-ref argument the call requires, starting at
                            // -1.
                            int temp = -1;
                            if (selSurface.Delaunay.CalcElevation(testPt, ref temp))
                                newPt.Add(testPt);
                        }

                    }
                }
            // More than four points are needed to build the new surface; with four or fewer the
            // method ends silently and no transaction is opened.
            if (newPt.Count > 4)
            {
                UndoManager.BeginTransaction(StrResources.stSimplifySurfaceUndo);
                SPSurfaceClass simpleSurface = new SPSurfaceClass();
                simpleSurface.Delaunay = new EVDelaunay(newPt, true);
                // The new surface inherits ActualData and the layer of the source surface.
                simpleSurface.ActualData = selSurface.ActualData;
                simpleSurface.Layer = selSurface.Layer;
                AddEntity(simpleSurface, false);
                UndoManager.MarkForAddUndo(simpleSurface);
                simpleSurface.InvalidateDisplay();
                // The old surface is deleted inside the same transaction, so one undo brings it
                // back and removes the simplified one.
                if (deleteOld)
                    selSurface.Delete(true, false);
                UndoManager.CommitTransaction();
                RefreshViews(false);
            }
        }
        /// <summary>
        /// Create a new surface based on an existing one by decimating the number of points 
        /// </summary>
        public void DecimateSurface()
        {
            SPSurfaceClass baseSurface = null;

            ILayer newLayer;
            double decimateSpacing;
            bool deleteOrig;

            // The last surface in selection order is the one decimated.
            foreach (BaseEntity ent in Selected())
            {
                if (ent is SPSurfaceClass)
                    baseSurface = ent as SPSurfaceClass;
            }
            if (baseSurface == null)
            {
                XtraMessageBox.Show(StrResources.stDecimateSurfaceNoneSelected);
                return;
            }

            if (baseSurface.Delaunay is EVRotatedDelaunay)
            {
                XtraMessageBox.Show(StrResources.stSimplifySurfaceNotRotated);
                return;
            }

            // Besides the spacing, the dialog returns the target layer and whether the original
            // should be deleted; cancelling ends the method.
            if (!frmDecimateSurfaceOptions.Execute(AppUtils.MainForm, LayerManager, LayerManager.DefaultLayer, out newLayer,
                        out decimateSpacing, out deleteOrig))
                return;

            UndoManager.BeginTransaction(StrResources.stDecimateSurfaceUndo);
            // The original is marked for edit undo before any change, because it may be deleted
            // below.
            UndoManager.MarkForEditUndo(baseSurface);
            SPSurfaceClass simpleSurface = new SPSurfaceClass();
            // Decimate can return null; in that case no new surface is added.
            simpleSurface.Delaunay = baseSurface.Delaunay.Decimate(decimateSpacing);
            simpleSurface.ActualData = baseSurface.ActualData;
            if (simpleSurface.Delaunay != null)
            {
                simpleSurface.Layer = newLayer;
                // When the dialog returns no layer, the decimated surface stays on the source
                // surface's layer.
                if (simpleSurface.Layer == null)
                    simpleSurface.Layer = baseSurface.Layer;
                AddEntity(simpleSurface, false);
                UndoManager.MarkForAddUndo(simpleSurface);
                simpleSurface.InvalidateDisplay();
            }
            if (deleteOrig)
                baseSurface.Delete(true, false);
            UndoManager.CommitTransaction();
            RefreshViews(false);
        }

        /// <summary>
        /// Drape onto surface the selected objects
        /// </summary>
        public void DrapeObjectOnSurface()
        {
            Galmevo.EVLibrary.ISurface surface = null;
            List<BasePoint> points = new List<BasePoint>();
            List<PolylineClass> polys = new List<PolylineClass>();
            List<SPBaseline> linktracks = new List<SPBaseline>();
            List<TextClass> texts = new List<TextClass>();
            List<SPHole> holes = new List<SPHole>();

            // The order of the type tests decides which list an entity lands in; an entity that
            // matches several types goes to the first match. The last selected surface or grade
            // peg becomes the drape surface.
            foreach (BaseEntity ent in Selected())
            {
                if (ent is SPSurfaceClass || ent is SPGradePegClass)
                    surface = ent as Galmevo.EVLibrary.ISurface;
                else if (ent is SPHole)
                {
                    holes.Add(ent as SPHole);
                }
                else if (ent is BasePoint)
                    points.Add(ent as BasePoint);
                else if (ent is PolylineClass)
                    polys.Add(ent as PolylineClass);
                else if (ent is SPBaseline)
                    linktracks.Add(ent as SPBaseline);
                else if (ent is TextClass)
                {
                    texts.Add(ent as TextClass);
                }
            }

            // A surface and at least one object to drape are both required.
            if (surface == null || (holes.Count + points.Count + polys.Count + linktracks.Count + texts.Count) == 0)
            {
                XtraMessageBox.Show(StrResources.stDrapePointNoneSelected);
                return;
            }

            UndoManager.BeginTransaction(StrResources.stDrapePointUndo);

            // draping holes needs to use special logic to update the collar
            if (holes.Count > 0)
            {
                // Holes are routed to DrapeHolesOnSurface, which moves their collar rather than
                // just their coordinates.
                DrapeHolesOnSurface(holes, surface);
            }

            // points are just updated with new coords
            if (points.Count > 0)
            {
                DrapePointOnSurface(points, surface);
            }

            foreach (PolylineClass poly in polys)
            {
                // The vertices of an open polyline are passed to the surface one by one and draped
                // where they stand.
                if (poly.PolylineType == PolylineClassType.Polyline)
                {
                    UndoManager.MarkForEditUndo(poly);
                    foreach (T3DVector pt in poly.CoordsList)
                    {
                        surface.DrapePointOnSurface(pt);
                    }
                }
                else
                {
                    List<T3DVector> pts;
                    // Other polyline types are rebuilt from CreatePolySegment; their vertex list
                    // is replaced only when that call returns points, so an empty result leaves
                    // the shape untouched.
                    surface.CreatePolySegment(poly.CoordsList, out pts, poly.PolylineType == PolylineClassType.Polygon);
                    if (pts.Count > 0)
                    {
                        UndoManager.MarkForEditUndo(poly);
                        poly.CoordsList.Clear();
                        foreach (T3DVector pt in pts)
                        {
                            poly.CoordsList.Add(pt);
                        }
                    }
                }
                // Every polyline is invalidated, including those whose vertices were left
                // unchanged.
                poly.InvalidateDisplay();
            }
            foreach (SPBaseline track in linktracks)
            {
                UndoManager.MarkForEditUndo(track);
                // Only the first two coordinates of a baseline are draped.
                surface.DrapePointOnSurface(track.CoordsList[0]);
                surface.DrapePointOnSurface(track.CoordsList[1]);
                track.InvalidateDisplay();
            }
            foreach (TextClass txt in texts)
            {
                UndoManager.MarkForEditUndo(txt);
                // A text is draped through its anchor coordinate.
                surface.DrapePointOnSurface(txt.Coords);
                txt.InvalidateDisplay();
            }
            UndoManager.CommitTransaction();
            RefreshViews(false);
        }

        /// <summary>
        /// Each collar is copied and the copy is draped. Only when the drape succeeds is the hole
        /// marked for undo, its collar set, and a snapshot recorded with the Import source and the
        /// moved-hole caption. Holes outside the surface are left untouched and add nothing to
        /// undo.
        /// </summary>
        private void DrapeHolesOnSurface(List<SPHole> holes, Galmevo.EVLibrary.ISurface surface)
        {
            foreach (SPHole hole in holes)
            {
                T3DVector wp = new T3DVector(hole.Coords);
                if (surface.DrapePointOnSurface(wp))
                {
                    UndoManager.MarkForEditUndo(hole);
                    hole.SetCollar(wp, true);
                    hole.InvalidateDisplay();
                    hole.MakeSnapshot(HoleUpdateSource.Import, null, null, StrResources.stMovedHole, false);
                }
            }
        }
        /// <summary>
        /// Same copy-then-drape pattern for plain points: undo marking and the coordinate update
        /// happen only for points the surface actually covers.
        /// </summary>
        private void DrapePointOnSurface(List<BasePoint> points, Galmevo.EVLibrary.ISurface surface)
        {
            foreach (BasePoint pt in points)
            {
                T3DVector wp = new T3DVector(pt.Coords);
                if (surface.DrapePointOnSurface(wp))
                {
                    UndoManager.MarkForEditUndo(pt);
                    // The draped copy is written back into the point's existing Coords with
                    // AssignData.
                    pt.Coords.AssignData(wp);
                    pt.InvalidateDisplay();
                }
            }
        }
    }
}
