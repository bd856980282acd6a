/*
 * Runs the surface commands of the blast design: clipping a surface to a polygon, building minimum
 * and maximum surfaces from two others, finding where lines, grade pegs and other surfaces meet a
 * surface, shifting hole EBS delay increments, and laying out a bench polyline over the drill
 * bench surface. Most commands take their inputs from the current selection, show a message and
 * return when the selection does not fit, and ask for a target layer through frmSelectLayerDlg
 * before changing anything. New entities are added inside an UndoManager transaction in a fixed
 * order: AddEntity, MarkForAddUndo, InvalidateDisplay, CommitTransaction, then RefreshViews
 * redraws. ProjectPolyOntoSurface is a private helper called by CreateSurfaceBenchLayoutPolyline,
 * which adds both resulting polylines in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using DevExpress.XtraEditors;
using Galmevo.WinForms;
using QuateLio;
using QuateLio.Forms;
using Calnoza.WinForms;
using static QuateLio.UndoOperation;

namespace Galmevo.SPCommon
{
    public partial class SPBlast
    {
        #region Surface Operations

        /// <summary>
        /// Clip a surface to a polygon
        /// </summary>
        public void CreateNewSurfaceInsidePolygon(bool extrapolate, ILayer layer, bool keepOriginals)
        {
            // Only the first selected surface and the first selected polyline of type Polygon are
            // used; open polylines are ignored, and extra surfaces or polygons have no effect.
            SPSurfaceClass surface = this.Selected().OfType<SPSurfaceClass>().FirstOrDefault();
            PolylineClass poly = this.Selected().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polygon)
                                               .FirstOrDefault();

            if (surface == null || poly == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stClipSurfaceNoneSelected);
                return;
            }
            // Rotated surfaces are turned away before any work is done, so no clone is made and no
            // undo transaction is opened for them.
            if (surface.Delaunay is EVRotatedDelaunay)
            {
                XtraMessageBox.Show(Properties.StrResources.stSimplifySurfaceNotRotated);
                return;
            }

            // Clipping works on a clone, so the selected surface's own triangulation is not passed
            // to the clipping call, whether or not the original is kept afterwards.
            EVDelaunay deln = (EVDelaunay)surface.Delaunay.Clone();

            // Do clipping in delaunay class
            List<T3DVector> data = deln.ClipToPolygon_NoExtrapolate(poly.CoordsList);
            // Fewer than four points counts as too few; for example, 3 returned points stop the
            // command here, before any undo transaction exists, so nothing needs rolling back.
            if (data == null || data.Count <= 3)
            {
                XtraMessageBox.Show(Properties.StrResources.stClipSurfaceNotEnoughPoints);
                return;
            }

            // The new surface and the optional deletion of the original share one transaction, so
            // a single undo removes the clipped copy and brings the original back.
            UndoManager.BeginTransaction(Properties.StrResources.stClipSurfaceUndo);

            SPSurfaceClass newSurface = new SPSurfaceClass();
            // The clipped points are triangulated afresh into a new EVDelaunay; HideTriangles then
            // uses the same polygon outline, which needs this Delaunay to exist first.
            newSurface.Delaunay = new EVDelaunay(data, true);
            newSurface.Layer = layer;
            newSurface.Delaunay.HideTriangles(poly.CoordsList);
            // The target layer is switched on so the new surface shows after RefreshViews.
            layer.Visible = true;

            AddEntity(newSurface, false);
            UndoManager.MarkForAddUndo(newSurface);
            newSurface.InvalidateDisplay();

            // The original is deleted inside the open transaction, after the new surface has been
            // added and marked for undo.
            if (keepOriginals == false)
            {
                surface.Delete(true, false);
            }
            UndoManager.CommitTransaction();
            this.RefreshViews(false);
        }

        /// <summary>
        /// Find surface minimum. Create a new surface and delaunay to bottom out delaunay 1 into 2)
        /// so delaunay 1 will be above delaunay 2 
        /// </summary>
        public void FindSurfaceMinimum()
        {
            // Exactly two surfaces are required; one surface, or three or more, gives the same
            // message and nothing is created.
            if (Selected().OfType<SPSurfaceClass>().Count() != 2)
            {
                XtraMessageBox.Show(Properties.StrResources.stSelectTwoSurfaces);
                return;
            }
            // Which surface is first follows the order in which Selected enumerates them; each
            // ElementAt call enumerates the selection again.
            SPSurfaceClass surface1 = Selected().OfType<SPSurfaceClass>().ElementAt(0);
            SPSurfaceClass surface2 = Selected().OfType<SPSurfaceClass>().ElementAt(1);
            ILayer selLayer;
            // The layer list is limited to the SURFACE group and starts on the first surface's
            // layer; cancelling returns without opening a transaction.
            if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stCreateDelaunaySelectLayer, LayerManager as BaseLayerManager,
                                            (LayerManager as BaseLayerManager).GroupByID(LayerGroups.SURFACE), surface1.Layer, true, out selLayer))
            {
                UndoManager.BeginTransaction(Properties.StrResources.stTwoSurfaceOperation + " min");
                SPSurfaceClass newiso = new SPSurfaceClass();
                // DelaunayMaths.Min builds the Delaunay for the new surface from both inputs;
                // neither selected surface is deleted here, so both remain in the drawing beside
                // the result.
                newiso.Delaunay = DelaunayMaths.Min(surface1.Delaunay, surface2.Delaunay); 
                newiso.Layer = selLayer;
                // The chosen layer is made visible through the new surface so the result can be
                // seen after the refresh.
                newiso.Layer.Visible = true;
                AddEntity(newiso, false);
                UndoManager.MarkForAddUndo(newiso);
                newiso.InvalidateDisplay();
                UndoManager.CommitTransaction();
                this.RefreshViews(false);
            }
        }

        /// <summary>
        /// Find surface maximum. Create a new surface and delaunay to top out delaunay 1 into 2)
        /// so delaunay 1 will be below delaunay 2 
        /// </summary>
        public void FindSurfaceMaximum()
        {
            // Same selection rule as FindSurfaceMinimum: exactly two surfaces, otherwise a message
            // and no change.
            if (Selected().OfType<SPSurfaceClass>().Count() != 2)
            {
                XtraMessageBox.Show(Properties.StrResources.stSelectTwoSurfaces);
                return;
            }

            SPSurfaceClass surface1 = Selected().OfType<SPSurfaceClass>().ElementAt(0);
            SPSurfaceClass surface2 = Selected().OfType<SPSurfaceClass>().ElementAt(1);
            ILayer selLayer;
            // As in FindSurfaceMinimum, the dialog offers SURFACE layers, defaults to the first
            // surface's layer, and a cancel leaves the drawing untouched.
            if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stCreateDelaunaySelectLayer, LayerManager as BaseLayerManager,
                                          ( LayerManager as BaseLayerManager).GroupByID(LayerGroups.SURFACE), surface1.Layer, true, out selLayer))
            {
                UndoManager.BeginTransaction(Properties.StrResources.stTwoSurfaceOperation + " max");

                SPSurfaceClass newSurface = new SPSurfaceClass();
                // DelaunayMaths.Max supplies the new Delaunay; the rest of the sequence matches
                // the minimum command, only the undo caption suffix differs (" max" instead of "
                // min").
                newSurface.Delaunay = DelaunayMaths.Max(surface1.Delaunay, surface2.Delaunay);
                newSurface.Layer = selLayer;
                newSurface.Layer.Visible = true;
                AddEntity(newSurface, false);
                UndoManager.MarkForAddUndo(newSurface);
                newSurface.InvalidateDisplay();
                UndoManager.CommitTransaction();
                this.RefreshViews(false);
            }
        }

        #endregion
       
        #region Intercept

        /// <summary>
        /// Create Line Surface Intecept. Find point of intercept between line and
        /// selected surface. Message if no line or surface or bad selection.
        /// Add point to drawing.
        /// </summary>
        public void CreateLineSurfaceIntercept()
        {
            SPSurfaceClass surface = null;
            PolylineClass line = null;

            // If several surfaces or polylines are selected, the last of each in selection order
            // is kept, unlike CreateNewSurfaceInsidePolygon, which takes the first; a polyline of
            // any type counts.
            foreach (BaseEntity ent in this.Selected())
            {
                if (ent is SPSurfaceClass)
                {
                    surface = ent as SPSurfaceClass;
                }
                else if (ent is PolylineClass)
                {
                    line = ent as PolylineClass;
                }
            }
            if (surface == null || line == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stLineSurfaceInterceptNoneSelected);
                return;
            }
            // Only a single segment is accepted: a polyline with more than two vertices is
            // refused, and the first two vertices define the line.
            if (line.CoordsList.Count > 2)
            {
                XtraMessageBox.Show(Properties.StrResources.stLineSurfaceInterceptSingleSegmentLine);
                return;
            }
            // The line runs from the first vertex to the second, and that vector is what
            // FindLineIntercept tests against the triangulation.
            PolarVector tempVector = new PolarVector(line.CoordsList[0], line.CoordsList[1]);
            // area is handed to FindLineIntercept by reference; this method does not read it
            // afterwards.
            int area = 0;
            T3DVector foundVector = default;
            surface.Delaunay.FindLineIntercept(tempVector, false, ref foundVector, ref area);
            // A null foundVector after the call is taken as no intersection; a non-null one holds
            // the intercept coordinates.
            if (foundVector != null)
            {
                ILayer selLayer;
                // Ask for layer to draw intercept on
                if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stLineSurfaceInterceptNewLayer, LayerManager as BaseLayerManager,
                                             (LayerManager as BaseLayerManager).GroupByID(LayerGroups.DRAWING), 
                                              LayerManager.DefaultLayer, true, out selLayer))
                {
                    // Add a new interception point and select it to display it
                    UndoManager.BeginTransaction(Properties.StrResources.stLineSurfaceInterceptUndo);

                    // The intercept coordinates are assigned into the new point's Coords, and the
                    // point goes on the layer picked in the DRAWING group dialog.
                    PointClass icept = new PointClass();
                    icept.Coords.AssignData(foundVector);
                    icept.Layer = selLayer;
                    AddEntity(icept, false);
                    UndoManager.MarkForAddUndo(icept);
                    icept.InvalidateDisplay();

                    UndoManager.CommitTransaction();
                }
            }
            else
            {
                XtraMessageBox.Show(Properties.StrResources.stLineSurfaceInterceptNoIntersection);
            }
            // The refresh runs on every path past the checks: point added, dialog cancelled, or no
            // intersection found.
            this.RefreshViews(false);
        }

        /// <summary>
        /// Find GradePeg and Surface Intercept. Find intersection of grade peg and
        /// a selected surface. Draw the found intersection as a polyline on the drawing.
        /// if the grade peg hits the surface at more than 1 location.
        /// Show an error dialog if there is no grade peg or surface or a bad selection.
        /// </summary>
        public void FindIntersectionGradePegWithSurface()
        {
            // Find the selected surface and grade peg from selection first
            SPSurfaceClass surface = null;
            SPGradePegClass grade = null;
            // Same last-one-wins scan as the line intercept, here picking up the surface and the
            // grade peg.
            foreach (BaseEntity ent in this.Selected())
            {
                if (ent is SPSurfaceClass)
                {
                    surface = ent as SPSurfaceClass;
                }
                else if (ent is SPGradePegClass)
                {
                    grade = ent as SPGradePegClass;
                }
            }
            if (surface == null || grade == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stGradePegSurfaceInterceptNoneSelected);
                return;
            }
            // The layer is asked for before anything is computed, so cancelling skips the
            // intercept search entirely and does not refresh.
            ILayer selLayer;
            // Ask for layer to draw intercept on
            if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stGradePegSurfaceInterceptNewLayer, LayerManager as BaseLayerManager,
                                         (LayerManager as BaseLayerManager).GroupByID(LayerGroups.DRAWING), 
                                          LayerManager.DefaultLayer, true, out selLayer))
            {
                // Set the intercept line and find all vertices of found
                // interception points
                PolarVector icept = new PolarVector();
                // The direction vector starts at the grade peg's own coordinates.
                icept.AssignStart(grade.Coords);
                // A peg with zero dip gets angles (0, 0, 1), so its bearing is replaced by 0;
                // otherwise its own bearing and dip are used with length 1. For example, bearing
                // 1.2 and dip 0 give (0, 0, 1), while bearing 1.2 and dip 0.3 give (1.2, 0.3, 1).
                if (grade.Dip == 0)
                {
                    icept.AssignFromAngles(0, 0, 1);
                }
                else
                {
                    icept.AssignFromAngles(grade.Bearing, grade.Dip, 1);
                }
                List<T3DVector> points;
                // Success needs a return code of 0 and at least one point; because of the
                // short-circuit, points is only counted when the code is 0, and a 0 with an empty
                // list is reported as no intersection.
                if (surface.Delaunay.FindPlaneIntercept(icept, out points) == 0 && points.Count > 0)
                {
                    UndoManager.BeginTransaction(Properties.StrResources.stIntersectionSurfaceGradePoint);
                    // Create a new polyline on the screen set to the point
                    // and select it to show it
                    PolylineClass newPoly = new PolylineClass(PolylineClassType.Polyline);
                    // All returned points go into one open polyline in the order
                    // FindPlaneIntercept returned them.
                    newPoly.CoordsList.AddRange(points);
                    newPoly.Layer = selLayer;
                    AddEntity(newPoly, false);
                    UndoManager.MarkForAddUndo(newPoly);
                    newPoly.InvalidateDisplay();
                    UndoManager.CommitTransaction();
                }
                else
                {
                    XtraMessageBox.Show(Properties.StrResources.stGradePegSurfaceInterceptNoIntersection);
                }
                // The refresh runs whether or not an intersection was found, but only when the
                // layer dialog was accepted.
                this.RefreshViews(false);
            }
        }

        /// <summary>
        /// Find Intersection surface. Find intersections of two surfaces. 
        /// Draw the found intersection as a polyline on the drawing.
        /// Show an error dialog if there are no surfaces or a bad selection.
        /// </summary>
        public void FindInterceptTwoSurfaces(bool newAlgorithm)
        {
            // Find the two selected surfaces from selection first
            SPSurfaceClass surface1 = null;
            SPSurfaceClass surface2 = null;
            // The first selected surface becomes surface1 and each later one overwrites surface2;
            // with surfaces A, B and C selected in that order, A is intersected with C and B is
            // ignored.
            foreach (BaseEntity ent in this.Selected())
            {
                if (ent is SPSurfaceClass)
                {
                    if (surface1 == null)
                        surface1 = ent as SPSurfaceClass;
                    else
                        surface2 = ent as SPSurfaceClass;
               }
            }
            if (surface1 == null || surface2 == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stInterceptTwoSurfacesNoneSelected);
                return;
            }
            else if ((surface1.Delaunay is EVRotatedDelaunay) || (surface2.Delaunay is EVRotatedDelaunay))
            {
                // A rotated surface on either side stops the command before the layer dialog is
                // shown.
                XtraMessageBox.Show(Properties.StrResources.stInterceptTwoSurfacesRotatedSurfaces);
                return;
            }
            else
            {
                ILayer selLayer;
                // Ask for layer to draw intercept on
                if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stInterceptTwoSurfacesNewLayer, LayerManager as BaseLayerManager,
                                             (LayerManager as BaseLayerManager).GroupByID(LayerGroups.DRAWING), LayerManager.DefaultLayer, true, out selLayer))
                {
                    int rtn;
                    List<T3DVector> coords;
                    // The progress form is a marquee with no cancel button and stays up only while
                    // CreateIntersection runs; the using block disposes it before the result is
                    // added or an error is shown.
                    using (frmProgressBar p = new frmProgressBar())
                    {
                        p.IsMarquee = true;
                        p.CanCancel = false;
                        p.Show(AppUtils.MainForm);

                        // Set the intercept line and find all vertices of found
                        // interception points
                        rtn = surface1.Delaunay.CreateIntersection(surface2.Delaunay, out coords, newAlgorithm);
                    }

                    // The polyline is created only when the call returns 0 and gives a non-empty,
                    // non-null point list; any other combination goes to the message branch.
                    if (rtn == 0 && coords != null && coords.Count > 0)
                    {
                        UndoManager.BeginTransaction(Properties.StrResources.stInterceptTwoSurfacesUndo);

                        // Create a new polyline on the screen set to the point
                        // and select it to show it
                        PolylineClass newPoly = new PolylineClass(PolylineClassType.Polyline);
                        newPoly.CoordsList.AddRange(coords);
                        newPoly.Layer = selLayer;
                        AddEntity(newPoly, false);
                        UndoManager.MarkForAddUndo(newPoly);
                        newPoly.InvalidateDisplay();
                        UndoManager.CommitTransaction();
                    }
                    else
                    {
                        string msg;

                        // An empty but non-null point list takes precedence over the return code,
                        // so rtn -2 with zero points shows Error1. Codes -1 to -4 each have their
                        // own text; anything else, such as rtn 0 with a null list or rtn -5, shows
                        // Error6.
                        if (coords != null && coords.Count == 0)
                            msg = Properties.StrResources.stInterceptTwoSurfacesError1;
                        else if (rtn == -1)
                            msg = Properties.StrResources.stInterceptTwoSurfacesError2;
                        else if (rtn == -2)
                            msg = Properties.StrResources.stInterceptTwoSurfacesError3;
                        else if (rtn == -3)
                            msg = Properties.StrResources.stInterceptTwoSurfacesError4;
                        else if (rtn == -4)
                            msg = Properties.StrResources.stInterceptTwoSurfacesError5;
                        else
                            msg = Properties.StrResources.stInterceptTwoSurfacesError6;

                        XtraMessageBox.Show(msg);
                    }
                    // The views are refreshed after success or failure, provided the layer dialog
                    // was accepted.
                    this.RefreshViews(false);
                }
            }
        }

        /// <summary>
        /// Intersects one user-chosen main surface with every other selected surface and adds one
        /// polyline per pair that yields points. At least two surfaces must be selected and none
        /// may be rotated.
        /// </summary>
        public void FindInterceptMultipleSurfaces()
        {
            // Find the selected surfaces from selection first
            List<SPSurfaceClass> surfaces = Selected().OfType<SPSurfaceClass>().ToList();
            if (surfaces.Count < 2)
            {
                XtraMessageBox.Show(Properties.StrResources.stInterceptTwoSurfacesNoneSelected);
                return;
            }

            // The rotation check covers every selected surface, not only the one chosen later as
            // the main surface.
            if (surfaces.Any(x => x.Delaunay is EVRotatedDelaunay))
            {
                XtraMessageBox.Show(Properties.StrResources.stInterceptTwoSurfacesRotatedSurfaces);
                return;
            }

            // The layer is chosen first and the main surface second; cancelling either dialog
            // returns without any change or refresh.
            if (!frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stInterceptTwoSurfacesNewLayer, LayerManager as BaseLayerManager,
                                          (LayerManager as BaseLayerManager).GroupByID(LayerGroups.DRAWING), LayerManager.DefaultLayer, true, out ILayer selLayer))
                return;

            // The list box shows the selected surfaces in list order, so the indexes returned in
            // idx point straight into surfaces.
            if (!frmListBoxInput.Execute(AppUtils.MainForm, Properties.StrResources.stInterceptTwoSurfacesCaption, surfaces.ToArray(), true, false,
                                         out int[] idx, Properties.StrResources.stInterceptTwoSurfacesPrompt))
                return;

            using (frmProgressBar p = new frmProgressBar())
            {
                p.IsMarquee = true;
                p.CanCancel = false;
                p.Show(AppUtils.MainForm);

                // Only the first returned index is used; for example, idx = {2} with four surfaces
                // makes the third surface the main one, intersected with the other three.
                SPSurfaceClass mainSurface = surfaces[idx[0]];

                foreach (var item in surfaces)
                {
                    // The comparison is by reference, so only the main surface object itself is
                    // skipped.
                    if (item != mainSurface)
                    {
                        // Set the intercept line and find all vertices of found
                        // interception points
                        int rtn = mainSurface.Delaunay.CreateIntersection(item.Delaunay, out List<T3DVector> coords, true);

                        if (rtn == 0 && coords != null && coords.Count > 0)
                        {
                            // Each successful pair gets its own transaction, so each polyline is
                            // undone separately and a later failure leaves earlier polylines in
                            // place.
                            UndoManager.BeginTransaction(Properties.StrResources.stInterceptTwoSurfacesUndo);

                            // Create a new polyline on the screen set to the point
                            // and select it to show it
                            PolylineClass newPoly = new PolylineClass(PolylineClassType.Polyline);
                            newPoly.CoordsList.AddRange(coords);
                            newPoly.Layer = selLayer;
                            AddEntity(newPoly, false);
                            UndoManager.MarkForAddUndo(newPoly);
                            newPoly.InvalidateDisplay();
                            UndoManager.CommitTransaction();
                        }
                        else
                        {
                            string msg;

                            // Same message mapping as FindInterceptTwoSurfaces; a message is shown
                            // for each failed pair while the progress form is still open, so four
                            // surfaces that all fail give three messages.
                            if (coords != null && coords.Count == 0)
                                msg = Properties.StrResources.stInterceptTwoSurfacesError1;
                            else if (rtn == -1)
                                msg = Properties.StrResources.stInterceptTwoSurfacesError2;
                            else if (rtn == -2)
                                msg = Properties.StrResources.stInterceptTwoSurfacesError3;
                            else if (rtn == -3)
                                msg = Properties.StrResources.stInterceptTwoSurfacesError4;
                            else if (rtn == -4)
                                msg = Properties.StrResources.stInterceptTwoSurfacesError5;
                            else
                                msg = Properties.StrResources.stInterceptTwoSurfacesError6;

                            XtraMessageBox.Show(msg);
                        }
                    }
                }
            }

            // One refresh follows the whole loop rather than one per pair.
            RefreshViews(false);
        }

        #endregion
        #region Adjustments
        /// <summary>
        /// This method allows the blaster to adjust the increments on the whole plot
        /// or selected holes by a certain amount
        /// </summary>
        public void AdjustHoleIncrements()
        {
            // Manage delay adjustment via trim frame
            double interDeckDelay = this.SPDesignData.EBSInterDeckDelay;
            // Both delays start from the design's current EBS values; the dialog may change them
            // through ref and reports through wholePlot whether every hole or only selected holes
            // are adjusted.
            double intraDeckDelay = this.SPDesignData.EBSIntraDeckDelay;
            if (Galmevo.SPCommon.Forms.frmAdjustEBSIncrements.Execute(AppUtils.MainForm, out bool wholePlot, ref interDeckDelay, ref intraDeckDelay))
            {
                // The sign of the applied shift depends on the firing method: Up (as the holes'
                // own EBS times read it) or Galmevo61 applies the entered inter-deck delay as
                // given, and Down or Galmevo65 negates it. Any other method leaves the shift at
                // zero, so those holes are still marked for undo but their inter-deck timing does
                // not move.
                double dIDelay = 0;
                // The firing methods are read from BlastContext.Context.SPDesignData, while the
                // starting delay values above come from this.SPDesignData.
                if (Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSInterDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Up || Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSInterDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Galmevo61)
                {
                    dIDelay = interDeckDelay;
                }
                else if (Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSInterDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Down || Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSInterDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Galmevo65)
                {
                    dIDelay = -interDeckDelay;
                }
                
                // Same sign rule for the intra-deck delay. For example, an entry of 5 gives +5
                // under Up or Galmevo61, -5 under Down or Galmevo65, and 0 for any other method.
                double dIaDelay = 0;
                if (Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSIntraDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Up || Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSIntraDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Galmevo61)
                {
                    dIaDelay = intraDeckDelay;
                }
                else if (Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSIntraDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Down || Galmevo.CommonDesign.BlastContext.Context.SPDesignData.EBSIntraDeckMethod == Galmevo.CommonDesign.DelayFiringMethod.Galmevo65)
                {
                    dIaDelay = -intraDeckDelay;
                }

                UndoManager.BeginTransaction(Properties.StrResources.stAdjustIncrements);
                // Only SPHole nodes are touched; other node types are skipped even when the whole
                // plot is chosen.
                foreach (Galmevo.CommonDesign.BaseNode node in _Nodes)
                {
                    if (node is SPHole)
                    {
                        if (wholePlot || node.Selected)
                        {
                            SPHole hole = node as SPHole;
                            // The hole is marked for edit undo before SetEBSTimes, so the undo
                            // record is taken while the hole still has its old times.
                            UndoManager.MarkForEditUndo(node);
                            // SetEBSTimes takes the hole's own ProgramTime together with the
                            // signed inter-deck and intra-deck shifts worked out above; the last
                            // argument is 0.
                            hole.Loading.SetEBSTimes(hole.ProgramTime, false, dIDelay, dIaDelay, 0);
                            // Invalidate display
                            hole.Invalidate(UndoOperationType.Edit);
                            // In-hole timing is recalculated after the new EBS times are set, so
                            // it is worked out from the shifted values.
                            hole.CalcInholeTiming();
                        }
                    }
                }
                UndoManager.CommitTransaction();
                // After the commit, timing is invalidated for the whole design, the design is
                // flagged dirty so the change counts as unsaved, and the views are redrawn.
                Invalidate(SPInvalidationSet.INVLD_TIMING);
                IsDirty = true;
                RefreshViews(false);
            }
        }

        #endregion

        #region BenchLayout

        /// <summary>
        /// Project polyline to find benches intersections
        /// </summary>
        private PolylineClass ProjectPolyOntoSurface(PolylineClass line, PolylineClass poly)
        {
            // The drill bench surface comes from SurfaceMgr rather than from the selection;
            // without one, a message is shown and null is returned.
            ISurface surface = this.SurfaceMgr.
                                    SurfaceByID(Galmevo.EVLibrary.SPSurfaceType.DrillBench);
            if (surface == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stBenchLayoutPolylineNoBenchSurface);
                return null;
            }
            double angle = 0;
            // The hole angle starts at 0 and is entered in external units; cancelling returns
            // null, and the caller then reports no intersection.
            if (!frmDoubleInput.Execute(AppUtils.MainForm, Properties.StrResources.stBenchLayoutPolylineEnterHoleAngle,
                                       "HOLE_ANGLE", ref angle))
            {
                return null;
            }
            PolarVector tempVector = new PolarVector();
            tempVector.AssignStart(line.CoordsList[0]);
            tempVector.AssignEnd(line.CoordsList[1]);
            // The bearing is the line's horizontal angle plus 1.5π radians, a three-quarter turn
            // that points across the line; for example, a horizontal angle of 0.5 gives 0.5 +
            // 4.712 = 5.212, with no wrapping into 0 to 2π.
            double bearing = (tempVector.HorzAngle() + (Math.PI * 1.5));
            // The entered angle is converted from external angle units before use, and the
            // direction keeps length 1.
            tempVector.AssignFromAngles(bearing, angle.ConvertExternal(QuateLio.UnitType.Angle), 1);
            List<T3DVector> intersections = new List<T3DVector>();
            List<T3DVector> data = new List<T3DVector>();
            int area = 0;
            T3DVector foundVector = default;
            // Each vertex of poly becomes the start of a ray in the same direction. Vertices whose
            // intercept call returns non-zero or throws are skipped, so there can be fewer
            // intersections than vertices.
            foreach (T3DVector item in poly.CoordsList)
            {
                tempVector.AssignStart(item);
                try
                {
                    if (surface.FindLineIntercept(tempVector, false, out foundVector, ref area) == 0)
                    {
                        intersections.Add(foundVector);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Consecutive intersections are joined along the surface: n intersections give n - 1
            // segments, and with 0 or 1 intersection data stays empty and null is returned.
            for (int i = 0; i < intersections.Count - 1; i++)
            {
                surface.CreateSegment(intersections[i], intersections[i + 1], out List<T3DVector> pts);
                data.AddRange(pts);
            }
            // A result is accepted only with 1 to 15999 points; an empty list or one of 16000
            // points or more gives null.
            if (data.Count > 0 && data.Count < 16000)
            {
                PolylineClass newPoly = new PolylineClass(PolylineClassType.Polyline);
                newPoly.CoordsList.AddRange(data);
                // The projected polyline takes the source line's layer;
                // CreateSurfaceBenchLayoutPolyline moves it to the chosen layer afterwards.
                newPoly.Layer = line.Layer;
                return newPoly;
            }
            return null;
        }

        /// <summary>
        /// Create BenchLayout Polyline
        /// </summary>
        public void CreateSurfaceBenchLayoutPolyline()
        {
            // Look for line and polygon 
            PolylineClass line = null;
            // The last selected polyline wins, and a polyline of any type is accepted as the
            // layout line.
            foreach (BaseEntity ent in this.Selected())
            {
                if (ent is PolylineClass)
                {
                    line = ent as PolylineClass;
                }
            }
            // The surface is taken from SurfaceMgr as the drill bench surface, not from the
            // selection, so only a polyline has to be selected.
            var surface = this.SurfaceMgr.SurfaceByID(Galmevo.EVLibrary.SPSurfaceType.DrillBench);
            if (surface == null || line == null)
            {
                XtraMessageBox.Show(Properties.StrResources.stBenchLayoutPolylineNoneSelected);
                return;
            }
            ILayer selLayer;
            // Ask for layer to draw intercept on
            if (frmSelectLayerDlg.Execute(AppUtils.MainForm, Properties.StrResources.stInterceptTwoSurfacesNewLayer, LayerManager as BaseLayerManager,
                                         (LayerManager as BaseLayerManager).GroupByID(LayerGroups.SURFACE), LayerManager.DefaultLayer, true, out selLayer))
            {
                // Only the first two vertices of the line are draped along the drill bench
                // surface; further vertices are ignored.
                surface.CreateSegment(line.CoordsList[0], line.CoordsList[1], out List<T3DVector> data);
                if (data.Count == 0)
                {
                    XtraMessageBox.Show(Properties.StrResources.stBenchLayoutPolylineNoIntersection);
                    return;
                }
                // Create and show lines interception with surface
                PolylineClass newPoly = new PolylineClass();
                // The draped profile stays on the selected line's layer, while the projected
                // polyline goes on the chosen layer.
                newPoly.CoordsList.AddRange(data);
                newPoly.Layer = line.Layer;
                // The projection runs before any transaction opens; a null result from a missing
                // surface, a cancelled angle input or no usable points leaves the drawing
                // unchanged.
                PolylineClass newPoly2 = ProjectPolyOntoSurface(line, newPoly);
                if (newPoly2 == null)
                {
                    XtraMessageBox.Show(Properties.StrResources.stBenchLayoutPolylineNoIntersection);
                    return;
                }
                // Both polylines are added in one transaction, so a single undo removes the
                // profile and its projection together.
                UndoManager.BeginTransaction(Properties.StrResources.stBenchLayoutPolylineUndo);
                AddEntity(newPoly, false);
                UndoManager.MarkForAddUndo(newPoly);
                newPoly.InvalidateDisplay();
                AddEntity(newPoly2, false);
                // The chosen layer is assigned to the projected polyline only after it has been
                // added, replacing the line's layer that ProjectPolyOntoSurface set.
                newPoly2.Layer = selLayer;
                UndoManager.MarkForAddUndo(newPoly2);
                newPoly2.InvalidateDisplay();
                UndoManager.CommitTransaction();
                this.RefreshViews(false);
            }
        }

        #endregion 
    }
}
