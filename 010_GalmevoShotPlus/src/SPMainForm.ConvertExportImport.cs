/*
 * Menu and toolbar handlers of the main form: hole tools, entity conversions, the hole search
 * radius, and file export and import. Most tool and convert handlers pass the work to _Project and
 * then call RefreshViews(false) so the views redraw. Exports follow a common pattern: check the
 * project, ask for options or a selection in a dialog, get a path from a SaveFileDialog, then
 * write the file and report the result. The search-radius spin edit, button and timer share
 * BlastContext.Context.HoleTargetRadius: a non-zero value shows the circle until the timer tick
 * sets it back to zero. DXF hole-track import reads into a temporary owner and then builds holes
 * inside one undo transaction.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;

using Galmevo.SPCommon;
using Galmevo.SPCommon.Exports;
using Galmevo.SPCommon.Exports.DXF;
using Galmevo.SPCommon.Exports.KML;
using Galmevo.SPCommon.Exports.ProfileLogs;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Imports;
using Galmevo.SPCommon.Imports.DXF;
using QuateLio;
using Galmevo.WinForms.Classes;
using Galmevo.SPCommon.Classes;
using System.IO;

using frmAllOrSelectedDlg = Galmevo.SPCommon.Forms.frmAllOrSelectedDlg;
using frmTextImportDialog = Galmevo.SPTunnels.Imports.frmTextImportDialog;
using frmTextExportDialog = Galmevo.SPTunnels.Exports.frmTextExportDialog;
using frmDXFImportOptions = Galmevo.SPCommon.Imports.DXF.frmDXFImportOptions;
namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : DevExpress.XtraEditors.XtraForm, INotifyObserver,
        ISynchronizeInvoke, IProgressStatusControl, IHasToolManager
    {
        #region Toolbar events ***********************************************************************************************

        /// <summary>
        /// Asks the project to create points at hole toes, then refreshes the views so the new
        /// points appear. There is no null check on _Project here, unlike the intercept and horizon
        /// handlers further down.
        /// </summary>
        private void mnuToolsHolesCreatePointsAtToe_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreatePointsAtToeEx();
            _Project.RefreshViews(false);
        }

        /// <summary>
        /// This is the Boretrak variant, so it passes true to CreatePointsAtGrade. The views are
        /// refreshed afterwards.
        /// </summary>
        private void mnuToolsHolesCreatePointsAtGradeWithBoretrak_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreatePointsAtGrade(true);
            _Project.RefreshViews(false);
        }

        private void mnuToolsHolesCreatePolylineOfBoretrak_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.CreatePolylinesOfBoretraks();
            _Project.RefreshViews(false);
        }

        /// <summary>
        /// This handler and the "all intercepts" one below differ only in the first argument to
        /// ClearIntercepts: true here, false there. The dialog's allItems result picks every hole
        /// or only the selected ones. The views refresh even when the dialog is cancelled.
        /// </summary>
        private void mnuToolsHolesClearIntercepts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (frmAllOrSelectedDlg.Execute(this, out bool allItems, Properties.StrResources.stClearIntercepts, Properties.StrResources.stHoles, false))
            {
                _Project.ClearIntercepts(true, allItems);
            }
            _Project.RefreshViews(false);
        }

        private void mnuToolsHolesClearAllIntercepts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (frmAllOrSelectedDlg.Execute(this, out bool allItems, Properties.StrResources.stClearAllIntercepts, Properties.StrResources.stHoles, false))
            {
                _Project.ClearIntercepts(false, allItems);
            }
            _Project.RefreshViews(false);
        }

        /// <summary>
        /// Returns early when no project is open. Unlike the clear handlers, it does not call
        /// RefreshViews afterwards.
        /// </summary>
        private void mnuToolsHolesSetTopIntercept_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            _Project.SetTopIntercept();
        }

        private void mnuToolsHolesSetHorizon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            _Project.SetHorizon();
        }

        private void mnuToolsHolesButtCheck_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The butt-check tool window is created on the first click and then reused. Later
            // clicks show the same instance, which keeps the project and glControl1 it was given
            // when created.
            if (_ButtCheckTool == null)
            {
                _ButtCheckTool = new frmHolesButtCheck(this, _Project, glControl1);
            }
            _ButtCheckTool.Show();
        }

        private void mnuToolsCreatePolylineMidpoint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            _Project.CreateMidpoints();
        }

        private void mnuToolsMWDClearEnergy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Same all-or-selected pattern as the intercept handlers. allItems chooses whether
            // specific energy is cleared on all holes or only on the selection, and the views
            // refresh even on cancel.
            if (frmAllOrSelectedDlg.Execute(this, out bool allItems,
                Properties.StrResources.stClearSpecificEnergy, Properties.StrResources.stHoles, false))
            {
                _Project.ClearSpecificEnergy(allItems);
            }
            _Project.RefreshViews(false);
        }

        // Convert
        private void mnuToolsConvertDummyHolesToHoles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The convert handlers call _Project without a null check and always refresh the views
            // afterwards.
            _Project.ConvertToHole();
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertHolesToDummyHoles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertToDummy();
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertObjectToPoint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertToPoints(true);
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertSelectedToGroup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.GroupPoints(true);
            _Project.RefreshViews(false);
        }
        /// <summary>
        /// Builds one polyline from the selection. The handler below is the same call with
        /// PolylineClassType.Polygon, so the only difference is whether the result is open or
        /// closed.
        /// </summary>
        private void mnuToolsConvertSelectedToPolyline_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polyline, true);
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertSelectedToPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FormPolyline(PolylineClassType.Polygon, true);
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertCirclesToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertCirclesToPolygons(true);
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertToPolylines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolygonsToPolylines();
            _Project.RefreshViews(false);
        }

        private void mnuToolsConvertToPolygons_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPolylinesToPolygons();
            _Project.RefreshViews(false);
        }

        private void mnuConvertPtsMonitorPts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.ConvertPointsToMonitoring();
            _Project.RefreshViews(false);
        }

        /// <summary>
        /// Shows the search circle again at the stored AutoConnectDist and restarts the timer, so
        /// the circle disappears after one tick.
        /// </summary>
        private void barButtonTargetRadius_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (BlastContext.Context == null)
                return;
            BlastContext.Context.HoleTargetRadius = BlastContext.Context.SPDefaultValues.AutoConnectDist;
            // Setting Enabled to false and then true restarts a WinForms timer's interval. Each
            // click therefore gives the circle a full interval before the tick hides it.
            timerHoleSearchRadius.Enabled = false;
            timerHoleSearchRadius.Enabled = true;
            glControl1.InvalidateView();
        }

        private void spinTargetRadius_EditValueChanged(object sender, EventArgs e)
        {
            // Skips changes made while the form is still loading, so setting the initial value
            // neither writes preferences nor flashes the circle.
            if (!_FormLoaded)
                return;

            double searchRadius;

            // Converts the displayed value to internal length units and clamps it to at least
            // 0.05. For example, an entry of 0 is stored as 0.05.
            searchRadius = UnitsMgr.ConvertExternal((double)spinTargetRadius.Value, UnitType.Length);
            searchRadius = Math.Max(searchRadius, 0.05);

            if (BlastContext.Context != null)
            {
                BlastContext.Context.SPDefaultValues.AutoConnectDist = searchRadius;
            }
            // Saved under "AutoConnectDist" in user preferences, even when there is no blast
            // context to update.
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetDouble("AutoConnectDist", searchRadius);

            // Update the spin increment
            if (searchRadius < 2)
                spinTargetRadius.Properties.Increment = 0.1M;
            else if (searchRadius < 5.0)
                spinTargetRadius.Properties.Increment = 0.2M;
            else
                spinTargetRadius.Properties.Increment = 0.5M;

            // Update the button hint
            string format = (spinTargetRadius.Properties.Increment < 0.1M) ? "F2" : "F1";
            this.barButtonTargetRadius.Hint = string.Format(Properties.StrResources.stTargetRadiusHint, searchRadius.ToString(format));

            if (BlastContext.Context != null)
            {
                // Show the search circle
                // Update the hole design context with this search radius
                BlastContext.Context.HoleTargetRadius = searchRadius;
                glControl1.InvalidateView();
                timerHoleSearchRadius.Enabled = false;
                timerHoleSearchRadius.Enabled = true;
            }
        }

        /// <summary>
        /// One-shot tick: zeroes the radius so the circle is no longer drawn, redraws, and disables
        /// the timer until the next change restarts it.
        /// </summary>
        private void timerHoleSearchRadius_Tick(object sender, EventArgs e)
        {
            if (BlastContext.Context != null)
            {
                BlastContext.Context.HoleTargetRadius = 0d;
                glControl1.InvalidateView();
            }
            timerHoleSearchRadius.Enabled = false;
        }

        #region Menu File - Export ***********************************************************************************************

        private void mnuFileExportKml_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // KML export needs a valid site transform. Without one, a message is shown and no file
            // dialog opens.
            if (_Project.SpatialTransform == null || !_Project.SpatialTransform.IsValid)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stNoValidSiteTransform);
                return;
            }

            ItemSelection itemSelection;
            // The dialog defaults to Selected when anything is selected and to All otherwise.
            // Cancelling it ends the export.
            if (!frmAllOrVisibleOrSelectedDlg.Execute(this, out itemSelection, null, null,
                _Project.SelectionCount > 0 ? ItemSelection.Selected : ItemSelection.All, true))
            {
                return;
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = Utilities.BuildFilter(Properties.StrResources.stKmlFiles, "*.kml");
                sfd.DefaultExt = "kml";

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // KmlFiles.Export receives the chosen path, the project and the selection
                    // mode.
                    KmlFiles.Export(sfd.FileName, _Project, itemSelection);
                }
            }
        }

        /// <summary>
        /// Same checks and selection dialog as the KML export. Only the dialog filter and default
        /// extension differ, and the same KmlFiles.Export call receives the .kmz path.
        /// </summary>
        private void mnuFileExportKmz_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_Project.SpatialTransform == null || !_Project.SpatialTransform.IsValid)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stNoValidSiteTransform);
                return;
            }

            ItemSelection itemSelection;
            if (!frmAllOrVisibleOrSelectedDlg.Execute(this, out itemSelection, null, null,
                _Project.SelectionCount > 0 ? ItemSelection.Selected : ItemSelection.All, true))
            {
                return;
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = Utilities.BuildFilter(Properties.StrResources.stKmlFiles, "*.kmz");
                sfd.DefaultExt = "kmz";

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    KmlFiles.Export(sfd.FileName, _Project, itemSelection);
                }
            }
        }

        private void mnuFileExportText_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The text export dialog handles everything, including the file choice. No project
            // null check is made here.
            frmTextExportDialog.Execute(this, _Project);
        }

        private void mnuFileExportDXF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            //Filters items
            ItemSelection itemSelection;
            SPDxfWriter.DxfExportFormat exportFormat;
            SPDxfWriter.SurfaceExportMode surfaceExport;

            //Gets output file name from user
            string fileName;
            // The output path is asked for first. If the options dialog that follows is cancelled,
            // nothing is written even though a file was chosen.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Title = Properties.StrResources.stDXFExportCaption;
                sfd.DefaultExt = "DXF";
                sfd.Filter = Utilities.BuildFilter(Properties.StrResources.stDXFExportDXFFiles, "*.dxf");
                sfd.FilterIndex = 0;
                if (sfd.ShowDialog() == DialogResult.Cancel)
                    return;

                fileName = sfd.FileName;
            }

            //Ask export field and format
            if (!frmDXFExportOptions.Execute(this, out itemSelection, out exportFormat,
                out surfaceExport))
            {
                return;
            }

            //Write DXF
            SPDxfWriter.WriteDXF(fileName, _Project.EntitiesOfType(itemSelection).ToList(), exportFormat,
                surfaceExport, out int numExported, _Project.Entities().OfType<NorthPointClass>().FirstOrDefault());

            _Project.RefreshViews(false);
            XtraMessageBox.Show(this, String.Format(Properties.StrResources.stDXFExportResult, fileName,
                numExported.ToString()));
        }

        private void mnuFileExportStrataPositions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            frmExportStrataIntercepts.Execute(this, _Project);
        }

        private void mnuFileExportStrataDepths_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            frmExportStrataDepths.Execute(this, _Project);
        }

        /// <summary>
        /// Shared by the two firing-data menu items, which pass format 1 (cosines) or 2 (extended
        /// cosines) through to WriteTimingLinkedList. The order is: design-or-actual choice,
        /// ignored-hole check, file choice, text build and write, then the confirmation.
        /// </summary>
        private void ExportLinkedList(int format)
        {
            bool bDesign = false;
            if (!Galmevo.SPCommon.Forms.frmDesignOrActualDlg.Execute(this, out bDesign))
                return;

            // Design-only when the user chose design, otherwise design and actuals. This check
            // runs before the save dialog opens.
            _Project.CheckForIgnoredHoles(this, bDesign ? DesignStateType.Design : DesignStateType.DesignAndActuals);

            // Get filename through a save file dialog
            string fileName;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "TXT";
                sfd.Filter = Utilities.BuildFilterAllFiles(Properties.StrResources.stExportTextFiles, "*.csv", "*.txt");
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.OverwritePrompt = true;
                sfd.Title = Properties.StrResources.stSaveTextFile;

                if (sfd.ShowDialog() != DialogResult.OK)
                    return;

                fileName = sfd.FileName;
            }

            // Execute ExportLinkedList
            try
            {
                // Builds the whole file as one string, discarding both count outputs. The bDesign
                // flag chosen above is passed as the last argument.
                string buf = _Project.WriteTimingLinkedList(out int _, out int _, true, format,
                    true, bDesign);

                File.WriteAllText(fileName, buf);

                // The confirmation adds a line naming the current unit system, chosen by
                // UnitsMgr.IsMetric.
                XtraMessageBox.Show(this, string.Join(Environment.NewLine,
                    Properties.StrResources.stAfterLinkedExport,
                    (UnitsMgr.IsMetric ? Properties.StrResources.stUnitsUsedMetric : Properties.StrResources.stUnitsUsedImperial)));

                SetStatus(Properties.StrResources.stAfterLinkedExport);
            }
            catch (Exception err)
            {
                // Any exception from building the text or writing the file ends up here. The user
                // sees the generic error line followed by the exception message.
                XtraMessageBox.Show(this, string.Join(Environment.NewLine,
                    Properties.StrResources.stAnErrorHasOccured, err.Message));
            }
        }

        private void mnuFileExportFiringDataCosines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ExportLinkedList(1);
        }

        private void mnuFileExportFiringExtendedCosines_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ExportLinkedList(2);
        }

        private void mnuFileExportQuantities_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string fileName;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "CSV";
                sfd.Filter = Utilities.BuildFilterAllFiles(Properties.StrResources.stExportTextFiles, "*.csv");
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.OverwritePrompt = true;
                sfd.Title = Properties.StrResources.stExportQuantitiesFile;

                if (sfd.ShowDialog() != DialogResult.OK)
                    return;

                fileName = sfd.FileName;
            }

            try
            {
                System.IO.MemoryStream msBuffer;

                // The project fills a MemoryStream with the quantities data. WriteTo copies the
                // stream's entire contents whatever its current Position is.
                _Project.ExportQuantitiesList(out msBuffer);

                // FileMode.Create replaces any existing file. The save dialog has already asked
                // about overwriting.
                using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                {
                    msBuffer.WriteTo(fs);
                    fs.Close();
                }

                // Reuses the linked-list export status text for the quantities export.
                SetStatus(Properties.StrResources.stAfterLinkedExport);
            }
            catch (Exception)
            {
                XtraMessageBox.Show(this, Properties.StrResources.stUnableToCreateExportFile);
            }
        }

        private void mnuFileExportDeckTable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string fileName;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.DefaultExt = "CSV";
                sfd.Filter = Utilities.BuildFilterAllFiles(Properties.StrResources.stExportTextFiles, "*.csv");
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.OverwritePrompt = true;
                sfd.Title = Properties.StrResources.stExportDeckTableFile;

                if (sfd.ShowDialog() != DialogResult.OK)
                    return;

                fileName = sfd.FileName;
            }

            try
            {
                // The deck table is built as a single string and written in one call. Any failure
                // gets the same generic message as the quantities export.
                string buf = _Project.WriteDeckTable();
                File.WriteAllText(fileName, buf);

                SetStatus(Properties.StrResources.stAfterLinkedExport);
            }
            catch (Exception)
            {
                XtraMessageBox.Show(this, Properties.StrResources.stUnableToCreateExportFile);
            }
        }

        private void mnuFileExportSurpac_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            Galmevo.SPCommon.Exports.frmExportSurpacDlg.Execute(this, _Project);
        }

        private void mnuFileExport_Popup(object sender, EventArgs e)
        {
            // Runs each time the export menu opens. Profile Logs is enabled only when some SPHole
            // has at least one gamma log entry, and a null log counts as zero.
            mnuFileExportProfileLogs.Enabled = _Project != null && _Project.Holes().OfType<SPHole>().Any(x => (x.SPGammaLog?.Count ?? 0) > 0);
        }

        private void mnuFileExportProfileLogs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            // Shown modeless with this form as owner. A new window is created on every click,
            // unlike the reused butt-check tool.
            var dlg = new frmExportProfileLogsDlg(_Project);
            dlg.Show(this);
        }

        #endregion
        #region Menu File - Import ***********************************************************************************************

        private void mnuFileImportImageOverlay_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmAddImageClassDlg.Execute(this, _Project);
        }

        private void mnuFileImportGeoTif_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // In the Beta test configuration only, the display settings are logged before and
            // after the GeoTIFF import so the two snapshots can be compared.
            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Beta)
            {
                // Diagnostic output for image import issues
                AppUtils.LogSession(string.Join(Environment.NewLine,
                    "Pre-import: ",
                    GetCurrentSettings()
                    ));
            }

            frmAddGeoTiffDlg.Execute(this, _Project);

            if (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Beta)
            {
                // Diagnostic output for image import issues
                AppUtils.LogSession(string.Join(Environment.NewLine,
                    "Post-import: ",
                    GetCurrentSettings()
                    ));
            }
        }

        #region Diagnostics for image import issues ("Unexpected image size")
        public static string GetCurrentSettings()
        {
            // Prefixes each display setting with a tab and puts one setting per line, for the
            // session log.
            return string.Join(Environment.NewLine, DisplayProperties.GetCurrentSettings().Select(x => "\t" + x));
        }

        private string GetDpiString()
        {
            // The Graphics object is created from this form and disposed when the using block
            // ends. The string combines its DPI with the form's DeviceDpi.
            using (var g = CreateGraphics())
            {
                return $"DpiX={g.DpiX:F1}, DpiY={g.DpiY:F1}, DeviceDpi={DeviceDpi}";
            }
        }
        #endregion


        private void mnuFileImportText_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            frmTextImportDialog.Execute(this, _Project);
        }

        private void mnuFileImportDXF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Properties.StrResources.stDXFImportCaption;
                ofd.DefaultExt = "DXF";
                ofd.Filter = Utilities.BuildFilter(Properties.StrResources.stDXFExportDXFFiles, "*.dxf");
                ofd.FilterIndex = 0;
                if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                ImportDXF(ofd.FileName);
            }
        }

        /// <summary>
        /// Wraps the options dialog, which performs the import and returns the counts. The result
        /// message and the zoom behaviour depend on whether the project was empty before the
        /// import.
        /// </summary>
        private void ImportDXF(string fileName)
        {
            // The count is taken before importing. If it is 0, the view zooms to the new data with
            // no question asked.
            int prevCount = _Project.GetCount();
            try
            {
                // Clears the selection before the import dialog runs.
                _Project.SelectNone();

                // A true result means the import went ahead. On false, nothing is marked modified
                // and no message is shown.
                if (frmDXFImportOptions.Execute(this, _Project, fileName, out int numTotal,
                    out int numToImport, out int numIgnored))
                {
                    SetModified();
                    _Project.RefreshViews(false);

                    if (prevCount == 0)
                    {
                        XtraMessageBox.Show(this, string.Format(Properties.StrResources.stDXFImportResult,
                        Path.GetFileName(fileName), numToImport.ToString(),
                        numTotal.ToString(), numIgnored.ToString()));

                        glControl1.ZoomAll();
                    }
                    else
                    {
                        // When the project already had content, the user chooses between Zoom All
                        // (id 1) and Keep View (id 2). Only id 1 changes the view.
                        var button = Calnoza.WinForms.MessageBoxEnh.Show(this,
                            string.Format(Properties.StrResources.stDXFImportResult,
                                Path.GetFileName(fileName), numToImport.ToString(),
                                numTotal.ToString(), numIgnored.ToString()),
                            Properties.StrResources.stDXFImportCaption,
                            icon: MessageBoxIcon.Warning,
                            buttons: null, customButtons: new MessageBoxEnhButton[] {
                                new MessageBoxEnhButton(Properties.StrResources.stZoomAll, 1, "", false, false),
                                new MessageBoxEnhButton(Properties.StrResources.stKeepView, 2, "", true, false) });

                        if (button == 1)
                        {
                            glControl1.ZoomAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception, including its stack trace, goes to the log file. The user
                // sees only the message text.
                LogFile.Add(LogLevel.Error, "Error reading DXF " + ex.ToString());

                XtraMessageBox.Show(this, string.Join(Environment.NewLine,
                    Properties.StrResources.stErrorReadDXF, ex.Message),
                    Properties.StrResources.stError);
            }
        }

        private void mnuFileImportDxfHoleTracks_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            #region Get filename *****************************************************************
            string fileName;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Properties.StrResources.stDXFImportCaption;
                ofd.DefaultExt = "DXF";
                ofd.Filter = Utilities.BuildFilter(Properties.StrResources.stDXFExportDXFFiles, "*.dxf");
                ofd.FilterIndex = 0;
                if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                fileName = ofd.FileName;
            }
            #endregion
            #region Default hole properties **************************************************
            // Default hole properties apply to every created hole and supply the loading template.
            // Cancelling here ends the import before the file is read.
            HoleDesignData hDefaults;
            if (!frmDefaultHoleProps.Execute(this, out hDefaults, false))
                return;
            #endregion
            // Counted after both dialogs and before anything is added. Zero means the view zooms
            // to the new holes at the end.
            int prevCount = _Project.GetCount();

            #region Import DXF *******************************************************************
            SmallEntityOwner tempOwner = new SmallEntityOwner();
            // The wait cursor is restored in the finally block, both on success and when the read
            // fails and returns.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Import into a temporary owner - Holes must have depths, cannot be done in project directly
                SPDxfReader.ReadDXF(fileName, tempOwner, out int _, out int _, out int _, 1d);
            }
            catch (Exception err)
            {
                LogFile.Add(LogLevel.Error, "Error reading DXF " + err.ToString());
                XtraMessageBox.Show(this, Properties.StrResources.stErrorReadDXF);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            #endregion

            #region Translate tracks into holes ******************************************************
            int numCreated = 0;
            // All holes created from the file form one undo step, so a single undo removes the
            // whole import.
            _Project.UndoManager.BeginTransaction(Properties.StrResources.stImportDxfHoles);
            foreach (BaseEntity entity in tempOwner.Entities())
            {
                // Only open polylines with exactly two vertices become holes. Polygons, longer
                // polylines and other entities in the file are ignored.
                if (entity is PolylineClass track && track.PolylineType == PolylineClassType.Polyline && track.CoordsList.Count == 2)
                {
                    T3DVector p0 = track.CoordsList[0];
                    T3DVector p1 = track.CoordsList[1];
                    SPHole hole;
                    // The endpoint with the higher Z is passed first. For example, p0.Z=100 and
                    // p1.Z=85 give AddHole(p0, p1). When the Z values are equal, p1 is passed
                    // first.
                    if (p0.Z > p1.Z)
                        hole = SPHole.AddHole(_Project, p0, p1, hDefaults, Guid.NewGuid());
                    else
                        hole = SPHole.AddHole(_Project, p1, p0, hDefaults, Guid.NewGuid());

                    // Initialise - Assign loading template (deck centres uniform ANFO loading)
                    // Loading template always makes snapshot, so do this afterwards
                    hole.Loading.AssignTemplate(hDefaults.Loading, hole, 0.001, false);
                    // The snapshot is tagged with the Import source and "DXF", and it follows the
                    // template assignment.
                    hole.MakeSnapshot(HoleUpdateSource.Import, null, null, "DXF", false);

                    numCreated++;
                }
            }

            // When the file held no two-point polylines, the empty transaction is aborted and the
            // handler returns silently. No message is shown, and the project is not marked
            // modified.
            if (numCreated == 0)
            {
                _Project.UndoManager.AbortTransaction();
                return; // avoid to mark undo stack modified
            }
            _Project.UndoManager.CommitTransaction();

            #endregion

            #region Refresh *******************************************************************
            // The view zooms only when the project was empty before the import. After that the
            // project is marked dirty, the views redraw, and the form's modified and enabled
            // states are updated.
            if (prevCount == 0)
            {
                glControl1.ZoomAll();
            }
            _Project.IsDirty = true;
            _Project.RefreshViews(false);
            SetModified();
            UpdateEnableState();
            #endregion
        }
        #endregion
    }
}
#endregion
