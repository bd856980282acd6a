/*
 * Menu and button handlers of the main form for surface building and editing, general geometry
 * tools, vibration and airblast calculations, blast rows, view orientation, several imports and
 * exports, hole-label placement and Cosmos logout. Most handlers pass the request straight to the
 * current _Project and let it do the work and any redraw. Dialog-driven handlers open a modal form
 * that returns its settings through out arguments, and they call the project only when that form
 * returns true. The environmental calculations need a project that has been saved to a file and
 * set LinkListHorizon before their form opens. A background worker initialises a font editor's
 * properties away from the window's thread, and a few test helpers build geometry or clipboard
 * text for inspection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Cosmos.Authentication;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.FileImport3D;
using Galmevo.EVLibrary.Forms;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.IREDES;
using Galmevo.SPCommon.Imports.DXF;
using Galmevo.SPCommon.Vibration;
using QuateLio;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Boolean = System.Boolean;
using frmExpandPolygonDlg = Galmevo.SPTunnels.Forms.frmExpandPolygonDlg;
using frmMoveCopyEntitiesDlg = Galmevo.SPTunnels.Forms.frmMoveCopyEntitiesDlg;
using SPImportLasFile = Galmevo.EVLibrary.FileImport3D.SPImportLasFile;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : DevExpress.XtraEditors.XtraForm, System.ComponentModel.ISynchronizeInvoke, Calnoza.WinForms.INotifyObserver, Calnoza.WinForms.IProgressStatusControl, Galmevo.SPCommon.Classes.IHasToolManager
    {
        /// <summary>
        /// This function occurs when the "Create Delaunay" menu item has been selected.
        /// </summary>
        private void mnuToolsSurfaceCreateSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.BuildSimpleDelaunay(true);
        }

        // Create Delaunay with breaklines

        private void mnuToolsSurfaceCreateBreaklines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.BuildConstrainedDelaunay(true);
        }
        //Auto Point

        private void mnuToolsSurfaceCreatePointSet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.BuildPointCloud();
        }
        //Create Contours

        private void mnuToolsConvertCreateContours_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreateContours();
        }
        //Create PointCloud from Surface

        private void mnuToolsSurfaceCreateSegmentPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreateSegmentPoints();
        }
        //Expand Surface

        private void mnuToolsSurfacesExpandSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ExpandSurface();
        }
		// Expand Surface to a Polygon

        private void mnuToolsConvertExpandSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ExpandSurfaceToPolygon();
        }
        //Cleanup surface

        private void mnuToolsConvertSimplifySurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Both simplify handlers pass true as the first argument; this one passes false as the
            // second, while the smoothing handler below passes true.
            _Project.SimplifySurface(true, false);
        }

        private void mnuToolsSurfaceSimplifyWithSmoothing_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.SimplifySurface(true, true);
        }

        //Decimate Surface

        private void mnuToolsSurfaceDecimateSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.DecimateSurface();
        }
        //Create Draped Surface

        private void mnuToolsSurfaceMoveOntoSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.DrapeObjectOnSurface();
        }
        //Clip Surface to Boundary

        private void mnuToolsSurfaceClipSurfaceToPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ILayer entityLayer;
            Boolean cutOutside;

            // The dialog fills entityLayer and cutOutside through out arguments; if it returns
            // false the handler stops and the surface is left untouched.
            if (!frmGeneratedEntitiesDlg.Execute(this, _Project.LayerManager as BaseLayerManager, out entityLayer, out cutOutside))
                return;

            // Passes false first, then the layer and flag from the dialog unchanged.
            _Project.CreateNewSurfaceInsidePolygon(false, entityLayer, cutOutside);
        }

        private void mnuToolsSurfaceMinimum_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindSurfaceMinimum();
        }

        private void mnuToolsSurfaceMaximum_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindSurfaceMaximum();
        }

        private void mnuToolsConvertCreateIntersectionLineAndSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreateLineSurfaceIntercept();
        }

        private void mnuToolsSurfaceIntersectionGradePegSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindIntersectionGradePegWithSurface();
        }

        private void mnuToolsSurfaceIntersectionTwoSurfaces_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindInterceptMultipleSurfaces();
        }

		private void mnuToolsCreateIntersectionTwoSurfaces2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Unlike the multiple-surface handler above, this calls the two-surface intercept and
			// passes true.
			_Project.FindInterceptTwoSurfaces(true);
		}

        private void mnuToolsSurfaceBenchLayoutPolyline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreateSurfaceBenchLayoutPolyline();
        }

        private void mnuToolsProjectLineToSurface_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ProjectPolylineToSurface();
        }

        private void mnuCalculationsEnvironmentalVibrationPrediction_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // An empty FileName means the project has no file yet, so the user is told to save and
            // a Save As runs; if that returns false the calculation is abandoned.
            if (_Project.FileName == "")
            {
                XtraMessageBox.Show(this, StrResources.stYouMustSave);
                if (!DoFileSaveAs())
                    return;
            }
            // Checked again after the save, so the prediction form never opens while FileName is
            // still empty.
            if (_Project.FileName == "")
                return;
            // With strata blasting on and a horizon other than 0 active, the calculation is tied
            // to that horizon and the user is warned. Otherwise LinkListHorizon is reset to 0, so
            // a horizon set by an earlier run is not carried into this one.
            if (QuateLio.SPFeatures.StrataBlasting && _Project.ActiveHorizon != 0)
            {
                _Project.LinkListHorizon = _Project.ActiveHorizon;
                XtraMessageBox.Show(this, StrResources.stVibSingleHorizonWarning);
            }
            else
                _Project.LinkListHorizon = 0;
            // Passes false for forDrilling; this menu path always runs the prediction that way.
            Boolean forDrilling = false;
            frmLocalVibrationPrediction.Execute(this, _Project, forDrilling);
        }

        private void mnuCalculationsEnvironmentalVibrationMap_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same save check and horizon choice as the vibration prediction, before the vibration
            // map form opens.
            if (_Project.FileName == "")
            {
                XtraMessageBox.Show(this, StrResources.stYouMustSave);
                if (!DoFileSaveAs())
                    return;
            }
            if (_Project.FileName == "")
                return;
            if (QuateLio.SPFeatures.StrataBlasting && _Project.ActiveHorizon != 0)
            {
                _Project.LinkListHorizon = _Project.ActiveHorizon;
                XtraMessageBox.Show(this, StrResources.stVibSingleHorizonWarning);
            }
            else
                _Project.LinkListHorizon = 0;
            frmLocalVibrationMap.Execute(this, _Project);
        }


        private void mnuCalculationsEnvironmentalAirblastPrediction_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same save check and horizon choice as the vibration handlers, before the airblast
            // prediction form opens.
            if (_Project.FileName == "")
            {
                XtraMessageBox.Show(this, StrResources.stYouMustSave);
                if (!DoFileSaveAs())
                    return;
            }
            if (_Project.FileName == "")
                return;
            if (QuateLio.SPFeatures.StrataBlasting && _Project.ActiveHorizon != 0)
            {
                _Project.LinkListHorizon = _Project.ActiveHorizon;
                XtraMessageBox.Show(this, StrResources.stVibSingleHorizonWarning);
            }
            else
                _Project.LinkListHorizon = 0;
            frmLocalAirblastPrediction.Execute(this, _Project);
        }

        private void mnuCalculationsEnvironmentalAirblastMap_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same save check and horizon choice as the other three environmental handlers, before
            // the airblast map form opens.
            if (_Project.FileName == "")
            {
                XtraMessageBox.Show(this, StrResources.stYouMustSave);
                if (!DoFileSaveAs())
                    return;
            }
            if (_Project.FileName == "")
                return;
            if (QuateLio.SPFeatures.StrataBlasting && _Project.ActiveHorizon != 0)
            {
                _Project.LinkListHorizon = _Project.ActiveHorizon;
                XtraMessageBox.Show(this, StrResources.stVibSingleHorizonWarning);
            }
            else
                _Project.LinkListHorizon = 0;
            frmLocalAirblastMap.Execute(this, _Project);
        }


        private void mnuToolsRowsAddHolesToRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The row handlers run only when a project exists, and each one refreshes the views
            // with false after the row change.
            if (_Project != null)
            {
                _Project.AddHolesToRow();
                _Project.RefreshViews(false);
            }
        }

        private void mnuToolsRowsCreateRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.CreateRow();
                _Project.RefreshViews(false);
            }
        }

        private void mnuToolsRowsDetachHoles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.DetachHolesFromRow();
                _Project.RefreshViews(false);
            }
        }

        private void mnuToolsGeneralExpandPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Double expandDist;
            Int32 expandearvalue;
            bool CreateNew;
            // The project is changed only when the dialog returns true; the distance, the integer
            // value and the create-new flag are passed through unchanged.
            if (frmExpandPolygonDlg.Execute(this, out expandDist, out expandearvalue, out CreateNew))
                _Project.ExpandPolygon(expandDist, expandearvalue, CreateNew);
        }

        private void mnuToolsGeneralMoveCopyEntities_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            T3DVector delta;
            Boolean copySel;
            // The dialog supplies a T3DVector offset and a flag; both reach MoveCopyEntities only
            // when the dialog returns true.
            if (frmMoveCopyEntitiesDlg.Execute(this, out delta, out copySel))
                _Project.MoveCopyEntities(delta, copySel);
        }


        private void mnuToolsGeneralBulkEdit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.EditBulkCoordinates(this);
        }

        private void mnuToolsExtendLineToIntersection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ExtendLineToIntersection();
        }


        private void mnuViewSetBlastOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Math.Atan2 gives the angle of the view's up vector from +X, counter-clockwise;
            // subtracting it from pi/2 turns it into a bearing measured clockwise from +Y. An up
            // vector of (0, 1) gives pi/2 - pi/2 = 0, and (1, 0) gives pi/2 - 0 = pi/2.
            _Project.BlastBearing = Math.PI / 2 - Math.Atan2(glControl1.Viewport.EyeUpVector.Y, glControl1.Viewport.EyeUpVector.X);
            // The project is flagged dirty and the form is marked modified, so the new bearing
            // counts as an unsaved change.
            _Project.IsDirty = true;
            
            SetModified();
        }


        private void mnuViewBlastView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The slice direction is chosen in order: the stored blast bearing when
            // UseBlastBearing is set, else a baseline, else 0. Each branch pushes the transformer
            // before setting the direction and then redraws at once.
            if (_Project.UseBlastBearing)
            {
                glControl1.PushTransformer();
                glControl1.SetViewPlanSliceDir(_Project.BlastBearing);
                glControl1.RefreshViewImmediate();
            }
            else if (_Project.Baselines.Count > 0)
            {
                // Takes the first selected baseline, or the first in the list when none is
                // selected; index 0 exists because Count was checked above.
                SPBaseline bl = (_Project.Baselines.FirstOrDefault(x => x.Selected) ?? _Project.Baselines[0]) as SPBaseline;
                glControl1.PushTransformer();
                // The baseline's horizontal angle is turned by pi/2, so an angle of 0 gives a
                // slice direction of pi/2.
                glControl1.SetViewPlanSliceDir(bl.HorizontalAngle + Math.PI/2);
                glControl1.RefreshViewImmediate();
            }
            else
            {
                glControl1.PushTransformer();
                glControl1.SetViewPlanSliceDir(0);
                glControl1.RefreshViewImmediate();
            }
        }

        private void mnuFileImportIntercepts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The using block disposes the dialog whether or not a file is chosen.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = StrResources.stStrataImportCaption;
                dlg.DefaultExt = "CSV";
                dlg.Filter = Utilities.BuildFilter(StrResources.stStrataImportFiles, "*.csv");
                dlg.FilterIndex = 0;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _Project.ImportIntercepts(this, dlg.FileName);
                    // After the intercepts are imported, the user is asked whether to build strata
                    // surfaces; only Yes calls CreateStrataSurfaces.
                    if (XtraMessageBox.Show(StrResources.stImportInterceptsAutoCreate, StrResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        _Project.CreateStrataSurfaces();
                }
            }
        }

        private void mnuFileExportIredes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmExportIredes.Execute(this, _Project);
        }


        #region Calculate Triangulation and Contours, Helper Functions
        /// <summary>
        /// Compares simplification settings on one polyline and puts the results on the clipboard
        /// as text.
        /// </summary>
        private void TestPolylineSimplification()
        {
            if (_Project == null)
                return;

            PolylineClass polylog2 = null;
            // The loop keeps overwriting polylog2, so the last PolylineClass in the selection is
            // the one used; without one the method does nothing.
            foreach (BaseEntity entity in _Project.Selected())
            {
                if (entity is PolylineClass)
                {
                    polylog2 = (entity as PolylineClass);
                }
            }

            if (polylog2 == null)
                return;

            EVPolyline polyline = new EVPolyline(polylog2.PolylineType == PolylineClassType.Polygon, polylog2.CoordsList);
            // Each trial below builds a fresh EVPolyline from this clone's coordinates, so no
            // trial starts from the polyline an earlier trial worked on.
            EVPolyline polylineCopy = (EVPolyline)polyline.Clone();
            
            // From tolerance 0.1
            StringBuilder polystring = new StringBuilder();
            // Four blocks are written, each with a different CopyTextSpecial argument: the
            // unsimplified polyline, then tolerance 0.1 with no second argument, with 5 and with
            // 10, each followed by a blank line.
            polystring.AppendLine(polyline.CopyTextSpecial(1));
            polystring.AppendLine();            

            polyline = new EVPolyline(polylog2.PolylineType == PolylineClassType.Polygon, polylineCopy.CoordsList);
            polyline.SimplifyPerpendicularDistance(0.1);
            polystring.AppendLine(polyline.CopyTextSpecial(2));
            polystring.AppendLine();

            polyline = new EVPolyline(polylog2.PolylineType == PolylineClassType.Polygon, polylineCopy.CoordsList);
            polyline.SimplifyPerpendicularDistance(0.1, 5);
            polystring.AppendLine(polyline.CopyTextSpecial(3));
            polystring.AppendLine();

            polyline = new EVPolyline(polylog2.PolylineType == PolylineClassType.Polygon, polylineCopy.CoordsList);
            polyline.SimplifyPerpendicularDistance(0.1, 10);
            polystring.AppendLine(polyline.CopyTextSpecial(4));
            polystring.AppendLine();            

            // The whole comparison replaces the clipboard's text in one call.
            Clipboard.SetText(polystring.ToString());

        }

        /// <summary>
        /// Builds a test surface from points on the lower half of a sphere of radius 10 centred on
        /// the origin.
        /// </summary>
        private void MakeHemisphere()
        {
            double radius = 10;

            List<T3DVector> vectors = new List<T3DVector>();

            // The first point is the bottom pole, (0, 0, -10).
            vectors.Add(new T3DVector(0, 0, -radius));

            double step = Math.PI / 4;
            double circleOffset = 0;

            // Rings run outward in steps of radius/15, roughly 0.67, up to the full radius; each
            // ring point gets z = -sqrt(r^2 - x^2 - y^2), so every point lies on the sphere below
            // the origin.
            for (double i = radius / 15; i <= radius; i += radius / 15)
            {
                for (double x = circleOffset; x < Math.PI * 2 + circleOffset; x += step)
                {
                    double posx = i * Math.Cos(x);
                    double posy = i * Math.Sin(x);

                    vectors.Add(new T3DVector(
                        posx,
                        posy,
                        -Math.Sqrt(Math.Max(0, radius * radius - posx * posx - posy * posy))
                        ));
                }

                // The angular step starts at pi/4 and halves after each ring while it is above
                // pi/30: pi/4, pi/8, pi/16, then pi/32, where it stays. Rings therefore get
                // roughly 8, 16, 32 and then 64 points, so points stay spread out as the rings
                // grow.
                if (step > Math.PI / 30)
                    step /= 2;

                // Each ring's starting angle is turned a further pi/10, so points on neighbouring
                // rings do not line up along the same rays.
                circleOffset += Math.PI / 10;
            }

            EVRotatedDelaunay del = new EVRotatedDelaunay(vectors, new T3DVector(0, 0, 5), new T3DVector(0, 0, 0), new T3DVector(0, 1, 0), false);
            // The triangulation is wrapped in a new surface on the default layer, with ActualData
            // set to false, then added to the project and the views redrawn.
            SPSurfaceClass surface = new SPSurfaceClass(_Project.LayerManager.DefaultLayer);
            surface.Delaunay = del;
            surface.ActualData = false;
            _Project.AddEntity(surface, false);

            _Project.RefreshViews(false);

        }

        private void mnuTBTestMethod_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Test routine: takes the first polygon among the project's entities and returns if
            // there is none.
            PolylineClass polyline = _Project.Entities().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polygon).FirstOrDefault();
            if (polyline == null)
                return;

            // Smooths the polygon with Chaikin's corner cutting, passing 4.
            var res = EVGeometricAlgor.SmoothPolygonWithChaikin(polyline.CoordsList, 4);

            // Clearing and refilling the same CoordsList changes the existing polygon in place
            // instead of adding a new entity.
            polyline.CoordsList.Clear();
            polyline.CoordsList.AddRange(res);

            ILayer layer = _Project.LayerManager.LayerByID(20);

            // Clipper offsets the smoothed polygon outward by 2 and inward by -2; only the first
            // polygon of each result becomes a new entity on the layer with ID 20.
            var polyin2 = EVLibrary.Clipper.ClipperInterface.Offset(polyline.CoordsList, true, 2, false);
            PolylineClass firstPolygon4 = new PolylineClass(PolylineClassType.Polygon, layer, polyin2[0]);
            _Project.AddEntity(firstPolygon4, false);

            var polyout2 = EVLibrary.Clipper.ClipperInterface.Offset(polyline.CoordsList, true, -2, false);
            PolylineClass firstPolygon2 = new PolylineClass(PolylineClassType.Polygon, layer, polyout2[0]);
            _Project.AddEntity(firstPolygon2, false);

            // Everything is invalidated before the refresh, so the changed and added polygons are
            // redrawn.
            _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
            _Project.RefreshViews(false); 

        }

        #endregion

        #region Import OBJ file
		/// <summary>
		/// This function occurs when Import OBJ menu item has been selected.
		/// </summary>
		private void mnuFileImportObjFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// SetModified runs after the import form returns, whatever happened inside it.
			frmImportObjFile.Execute(this, _Project);
			SetModified();
		}

		private void mnuFileImportBlastMetrixObj_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Same pattern as the OBJ import: the form runs, then the form is marked modified.
			frmImportBlastMetrixObj.Execute(this, _Project);
			SetModified();
		}
        #endregion

        private void mnuFileImportLasLidarFiles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SPImportLasFile.Execute(this, _Project, "");
            // As with the OBJ imports, the form is marked modified after the import returns.
            SetModified();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        	// Only the font editor's properties are created, initialised and disposed on the worker
        	// thread: they load the installed fonts, which is logged as font loading. The editor
        	// itself is a control that measures text as it is built; libgdiplus takes font work from
        	// one thread at a time, and the window's thread measures and draws text meanwhile.
        	AppUtils.LogInfo("Started loading fonts");
        	// The using block disposes the properties once BeginInit and EndInit have run; no
        	// reference to them is kept.
        	using (RepositoryItemFontEdit fontProperties = new RepositoryItemFontEdit())
        	{
        		((System.ComponentModel.ISupportInitialize)fontProperties).BeginInit();
        		((System.ComponentModel.ISupportInitialize)fontProperties).EndInit();
        	}
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        	// Pairs with the start message logged in DoWork, so the log shows how long font
        	// loading took.
        	AppUtils.LogInfo("Finished loading fonts");
        }

        private void mnuToolsHolesCorrectSliceDirection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CorrectSliceDirectionOfSelected();
        }

        /// <summary>
        /// Handles the load sheet
        /// </summary>
        private void mnuFileExportLoadSheet_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The loading order is set before the report form is built, so the report uses the
            // updated order.
            _Project.SetHolesLoadingOrder();

            frmExportExcelReport frm = new frmExportExcelReport(_Project);
            // Shown modeless with this form as owner, so the user can keep working in the main
            // window.
            frm.Show(this);

        }

        private void mnuSnapToObject_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void mnuToolsSurfacesImproveSurface_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.ImproveSurfaceGeometry();
            // The views are redrawn after the geometry changes.
            _Project.RefreshViews(false);           
        }
        private void barDoNothing_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        #region Text manipulation functions

        /// <summary>
        /// Label nudges: Up decrements the Y offset and Down increments it, while Left increments
        /// the X offset and Right decrements it. Each change redraws at once.
        /// </summary>
        private void btnTextUp_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecYoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextLeft_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.IncXoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextRight_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecXoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextDown_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.IncYoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextCWise_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                // Clockwise increments the label angle and anticlockwise decrements it.
                _Project.HoleVisibilityMgr.IncAngle();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextAntiCWise_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecAngle();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextSmaller_Click(object sender, EventArgs e)
        {
            // Font size lives on the GL control, so these two buttons work without checking for a
            // project.
            glControl1.DecreaseFontSize();
        }

        private void btnTextLarger_Click(object sender, EventArgs e)
        {
            glControl1.IncreaseFontSize();
        }

        private void btnTextReset_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                // Clears the offsets and angle set by the buttons above, then redraws.
                _Project.HoleVisibilityMgr.ResetText();
                glControl1.RefreshViewImmediate();
            }
        }

        #endregion

        private void mnuToolsGeneralPolygonArea_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            double area;
            // The area is shown only when the calculation returns true; "f1" keeps one decimal, so
            // 1234.56 appears as 1234.6 with the area unit.
            if (_Project.Calculate3DPolygonArea(out area))
            {
                XtraMessageBox.Show(this, string.Format(StrResources.st3DPolygonArea, UnitsMgr.DisplayStrWithUnits(area, UnitType.Area, "f1")));
            }
        }

        private void mnuToolsEBSEditIncrements_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Only runs when a project is loaded.
            _Project.AdjustHoleIncrements();
        }

        private void mnuFileImportXolFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "xol";
                dlg.Filter = StrResources.stXolFileFilter;
                dlg.FilterIndex = 0;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // After the import the view zooms to fit all entities and is invalidated so it
                    // repaints.
                    _Project.ImportXol(dlg.FileName);

                    glControl1.ZoomAll();
                    glControl1.Invalidate();
                }
            }
        }

        private void mnuFileMineSight3D_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.DefaultExt = "txt";
                dlg.Filter = Utilities.BuildFilterAllFiles(StrResources.stMineSightFiles, "*.txt");
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Export runs only when the user confirms a file name; the using block
                    // disposes the dialog either way.
                    _Project.ExportMineSight3D(dlg.FileName);
                }
            }
        }

        #region Cosmos related functions.

        /// <summary>
        /// Turns a Cosmos login exception into a message, or returns null when there is no
        /// exception.
        /// </summary>
        private string GetCosmosLoginErrorMessage(Exception exception)
        {
            string message = null;
            if (exception != null)
            {
                // Nested AggregateException wrappers are peeled off until a non-aggregate
                // exception or one with no inner exception is reached. For example, an
                // AggregateException wrapping a CosmosUnreachableException gives the unreachable
                // message.
                while (exception is AggregateException && exception.InnerException != null)
                {
                    exception = exception.InnerException;
                }

                // Any exception other than CosmosUnreachableException, including an
                // AggregateException with no inner exception, gives the generic login-failed
                // message.
                message = exception is CosmosUnreachableException ? StrResources.stCosmosUnreachable : StrResources.stCosmosLoginFailed;
            }

            return message;
        }


        #endregion

        private async void mnuToolsBlisLogoff_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // This is an async void event handler, so a failed logout is caught and logged
                // here rather than being raised back on the window's thread.
                await CosmosAuthenticator.Instance.Logout();
            }
            catch (Exception ex)
            {
                AppUtils.LogError("Cosmos/BlastIQ Classic logout failed.", ex);
            }
        }
    }

}
