/*
 * Handles the main form's File > Import and Calculations menu commands for the open project, which
 * is held in _Project. Most import handlers return early when no project is loaded. They then
 * either browse for a file and parse it here, or pass the project to an import dialog's static
 * Execute. After an import they refresh the project's views, record undo state and update which
 * commands are enabled. Each calculation command creates its floating window once and caches it in
 * a field. It registers the window with FloatingWindowManager and attaches the window's viewer to
 * the project so the window receives refreshes. Later clicks only re-show that window if it has
 * been hidden.
 */
using frmTextImportDialog = Galmevo.SPTunnels.Imports.frmTextImportDialog;
using frmSurpacImportDialog = Galmevo.SPTunnels.Imports.frmSurpacImportDialog;
namespace Galmevo.ShotPlus
{
    #region Using Directives

    using System;    // for EventArgs
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors;            // for XtraForm
    using Galmevo.EVLibrary;
    using Galmevo.EVLibrary.Forms;
    using Galmevo.SPCommon;
    using Galmevo.SPCommon.Classes;
    using Galmevo.SPCommon.Imports;
    using Galmevo.SPReporting;
    using QuateLio;
    using Calnoza.WinForms;
    using Galmevo.ShotPlus.Properties;
    
    using ISynchronizeInvoke = System.ComponentModel.ISynchronizeInvoke;
    using Galmevo.SPCommon.Forms;
    using Galmevo.SPCommon.Imports.MWD;

    #endregion Using Directives

    public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        #region Command Implementations

        #region File Menu Commands
        // File > Import > CBlast
        private void mnuFileImportCBlast_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each import writes into the open project, so with none loaded the command quietly
            // does nothing instead of opening a dialog.
            if (_Project == null)
            {
                return;
            }

            // The using block disposes the dialog once the chosen filename has been passed on. The
            // filter offers CSV files plus an all-files entry.
            using (OpenFileDialog openFileDialog1 = new OpenFileDialog
            {
                DefaultExt = "CSV",
                Filter = Utilities.BuildFilterAllFiles(StrResources.stCBlastFiles, "*.CSV"),
                FileName = ""
            })
            {
                // Cancelling the browse leaves the project untouched and skips the import dialog
                // entirely.
                if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // frmImportCBlast.Execute returning true is the only path that marks the project
                // changed. A false result, such as a cancelled import, leaves the modified flag
                // and enabled commands as they were.
                if (frmImportCBlast.Execute(this, openFileDialog1.FileName, _Project))
                {
                    // The timing set is invalidated before RefreshViews, so the refresh redraws
                    // from timing data marked stale rather than from what the views last showed.
                    _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                    _Project.RefreshViews();

                    // SetModified runs before UpdateEnableState so that commands depending on the
                    // modified state see it already set.
                    SetModified();
                    UpdateEnableState();
                }
            }
        }

        private void mnuFileImportSurpacFull_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The Surpac dialog performs the whole blast-hole import and reports through zoomAll
            // whether the user asked to fit the view to the result.
            if (frmSurpacImportDialog.ExecuteBlastHoles(this, _Project, out bool zoomAll))
            {
                if (zoomAll)
                {
                    // ZoomAll changes the view extents, and Invalidate then forces the GL control
                    // to repaint with them.
                    glControl1.ZoomAll();
                    glControl1.Invalidate();
                }
            }
            SetModified();
        }

        private void mnuFileImportSurpacDtm_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The full DTM flow, including file selection, the append choice and isolated-data
            // processing, lives in ImportSurpacDTM below.
            ImportSurpacDTM();
        }

        private void mnuFileImportLasFiles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a LAS files
            if(_Project == null)
            {
                return;
            }

            // The LAS dialog does its own file browsing and import. This handler records no undo
            // state and changes no modified flag itself.
            SPCommon.Imports.LAS.frmImportLasFiles.Execute(this,_Project);
        }

        private void mnuFileImportIredesPlanFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a IREDES Plan file

            if (_Project == null)
            {
                return;
            }

            // The dialog's result is not checked, so UndoStateChanged runs whether or not anything
            // was imported.
            SPCommon.IREDES.frmImportIredesPlan.Execute(this, _Project);
            UndoStateChanged();
        }
        private void mnuFileImportIredesQuality_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a IREDES quality files
            if (_Project == null)
            {
                return;
            }

            // This differs from the Quality Update command only in the last argument, which is
            // false here and true there.
            SPCommon.IREDES.frmImportIredesQuality.Execute(this, _Project, false);
            UndoStateChanged();
        }

        private void mnuFileImportIredesQualityUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a IREDES quality files
            if (_Project == null)
            {
                return;
            }

            SPCommon.IREDES.frmImportIredesQuality.Execute(this, _Project, true);
            UndoStateChanged();
        }

        private void mnuFileImportIredesMwd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a IREDES MWD files

            if (_Project == null)
            {
                return;
            }

            // The MWD import dialog receives the project and does the work itself. This handler
            // records no undo state afterwards.
            frmImportMWDData.Execute(this, _Project);
        }

        private void mnuFileImportIredesSandvik_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Browse for a IREDES MWD files

            if (_Project == null)
            {
                return;
            }

            // Like the command above, this records no undo state or modified flag after the dialog
            // closes.
            SPCommon.IREDES.frmImportIredesMWDDataDlg.Execute(this, _Project);
        }

        private void mnuFileImportMwdSingleFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Reads a single measure-while-drilling text file through the shared text import
            // dialog. All state changes are left to that dialog.
            frmTextImportDialog.ExecuteMeasureWhileDrilling(this, _Project);
        }

        // File > Import > Boretrak/DeviShot Surpac String File
        private void mnuFileImportDeviShotBoretrakStrFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The filename is copied out before the using block disposes the dialog, because it is
            // needed after the dialog is gone.
            var filename = "";
            using (var dlg = new OpenFileDialog()
            {
                Filter = Utilities.BuildFilter(StrResources.stDeviShotSurpacFiles, "*.str"),
                InitialDirectory = _LastFilePath,
            })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                filename = dlg.FileName;
                // The folder is remembered as soon as a file is chosen, before parsing, so the
                // next browse opens there even if this file fails to parse.
                _LastFilePath = Path.GetDirectoryName(dlg.FileName);
            }

            // Read the Surpac file.
            if (!SPSurpacFiles.ImportDeviShotFile(filename, out var surpacStrings, out var dataErrorMsg))
            {
                // A parse failure shows the parser's message and returns before the project is
                // touched.
                XtraMessageBox.Show(dataErrorMsg);
                return;
            }

            // Only parsed strings reach the project. The undo state is then recorded so the user
            // can undo the import.
            _Project.ImportDeviShotSurpacBoretrakStrings(surpacStrings);
            UndoStateChanged();
        }

        private void mnuFileImportDeviShotBoretrakCsvFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The same DeviGyro import form handles both devices. The string argument tells it
            // which source format to read, "DeviShot" here and "DeviGyro" in the next command.
            SPCommon.Imports.DeviGyro.frmImportDeviGyroFiles.Execute(this, _Project, "DeviShot");
            UndoStateChanged();
        }

        private void mnuFileImportDeviGyroBoretrakCsvFile_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            SPCommon.Imports.DeviGyro.frmImportDeviGyroFiles.Execute(this, _Project, "DeviGyro");
            UndoStateChanged();
        }

        // File > Import > Boretrak Carlson DRL
        private void mnuFileImportBoretrakCarlsonDRL_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The Carlson dialog does the import itself. Undo state is recorded afterwards
            // whatever the dialog returned.
            SPCommon.Imports.Carlson.frmImportCarlsonFiles.Execute(this, _Project);
            UndoStateChanged();
        }

        // File > Import > Rhinoceros File
        private void mnuFileImportRhinoData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Execute returning false ends the command with no refresh, no modified flag and no
            // undo entry.
            if (!SPCommon.Imports.Rhino.frmImportRhinoData.Execute(this, _Project))
            {
                return;
            }

            _Project.RefreshViews();

            SetModified();

            UndoStateChanged();
        }

        private void mnuFileImportBulkRhino_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The bulk Rhino import follows the same refresh, modify and undo sequence as the
            // single-file command above, gated on the dialog's result.
            if (!SPCommon.Imports.Rhino.frmImportBulkRhinoData.Execute(this, _Project))
            {
                return;
            }

            _Project.RefreshViews();

            SetModified();

            UndoStateChanged();
        }

        private void ImportRhinoData(string filename)
        {
            // Parsing the file first acts as a readability check. A null result shows the data
            // error and stops before the import dialog opens.
            var rhinoData = SPCommon.Imports.Rhino.RhinoData.FromFile(filename);
            if (rhinoData == null)
            {
                XtraMessageBox.Show(StrResources.stRhinoFileDataError);
                return;
            }

            // The import dialog is given the filename so it can skip its own file browse.
            if (!SPCommon.Imports.Rhino.frmImportRhinoData.Execute(this, _Project, filename))
            {
                return;
            }

            _Project.RefreshViews();

            SetModified();

            UndoStateChanged();
        }

        private void ImportSurpacDTM()
        {
            string filename;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = "dtm";
                ofd.Filter = Utilities.BuildFilterAllFiles(StrResources.stStrFiles, "*.dtm");
                // The last folder is stored under the user-data key "SurpacImport/LastFolder",
                // shared with ImportSurpacStr, so both browses open in the same place.
                ofd.InitialDirectory = AppUtils.UserData.asString("SurpacImport/LastFolder", "");
                ofd.FilterIndex = 0;
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The folder is saved straight after OK, so it is remembered even if the append
                // dialog is cancelled or the import fails.
                AppUtils.UserData.SetValue("SurpacImport/LastFolder", Path.GetDirectoryName(ofd.FileName));

                filename = ofd.FileName;
            }

            // This dialog only asks whether the DTM should be appended to the existing data.
            // Cancelling it abandons the import after the file was chosen.
            if (!SPCommon.Imports.Surpac.frmSurpacDtmDialog.Execute(this, out bool surpacAppend))
            {
                return;
            }

            var files = new SPSurpacFiles();
            // matched and added are counts reported back by the import. They appear in the result
            // message below.
            if (files.ImportDTMFile(filename, _Project, surpacAppend, out string errorMsg, out var matched, out var added))
            {
                glControl1.ZoomAll();
                // The project is flagged dirty and modified before RefreshViews and
                // UndoStateChanged, so those steps see the new state.
                _Project.IsDirty = true;
                _Project.SetModified();
                _Project.RefreshViews();
                UndoStateChanged();

                // Shows the file name and both counts, with two buttons returning 1 for Zoom All
                // and 2 for Keep View.
                var result = MessageBoxEnh.Show(this, string.Format(StrResources.stDTMImportResult, Path.GetFileName(filename), matched.ToString(), added.ToString()), StrResources.stDTMImportCaption,
                    null, MessageBoxIcon.Question,
                    new MessageBoxEnhButton[]
                    {
                        new MessageBoxEnhButton(StrResources.stZoomAll, 1, "", false, false),
                        new MessageBoxEnhButton(StrResources.stKeepView, 2, "", true, false)
                    });
                // Any result other than 1, including 2 for Keep View, leaves the current view
                // alone.
                if (result == 1)
                {
                    glControl1.ZoomAll();
                }
            }
            else
            {
                // A failed import shows the importer's error message. The isolated-data step below
                // still runs afterwards.
                XtraMessageBox.Show(errorMsg, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // ProcessIsolatedData runs after both success and failure. Its own guards make it a
            // no-op when there is nothing to process.
            ProcessIsolatedData();

            UpdateEnableState();
        }

        /// <summary>
        /// Follows the same steps as ImportSurpacDTM but calls ImportFile, which reports no counts,
        /// and shows no zoom prompt on success.
        /// </summary>
        private void ImportSurpacStr()
        {
            string filename;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = "str";
                ofd.Filter = Utilities.BuildFilterAllFiles(StrResources.stStrFiles, "*.str");
                ofd.InitialDirectory = AppUtils.UserData.asString("SurpacImport/LastFolder", "");
                ofd.FilterIndex = 0;
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                AppUtils.UserData.SetValue("SurpacImport/LastFolder", Path.GetDirectoryName(ofd.FileName));

                filename = ofd.FileName;
            }

            // The STR import reuses the DTM dialog to ask the user whether to append the data.
            if (!SPCommon.Imports.Surpac.frmSurpacDtmDialog.Execute(this, out bool surpacAppend))
            {
                return;
            }

            var files = new SPSurpacFiles();

            if (files.ImportFile(filename, _Project, surpacAppend, out string errorMsg))
            {
                glControl1.ZoomAll();
                _Project.IsDirty = true;
                _Project.SetModified();
                _Project.RefreshViews();
                UndoStateChanged();
            }
            else
            {
                XtraMessageBox.Show(errorMsg);
            }

            ProcessIsolatedData();

            UpdateEnableState();
        }

        private void ProcessIsolatedData()
        {
            // Nothing is processed when the GL control has no view objects or no project is open.
            // This matters because the Surpac imports call this method even after a failed import.
            if (glControl1.ViewObjects.Count == 0 || _Project == null)
            {
                return;
            }

            // Undo, modified and enable state are updated only when the isolated-data dialog
            // reports true.
            if (EVLibrary.Forms.frmProcessIsolatedData.Execute(this, glControl1, _Project))
            {
                UndoStateChanged();
                SetModified();
                UpdateEnableState();
            }
        }

        // File > Import > Monitoring Points
        private void mnuFileImportMonitoringPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // On a true result the layers set is invalidated before RefreshViews, so the refresh
            // redraws the layers rather than reusing what it last showed.
            if (frmImportMonitoringPoints.Execute(this, _Project))
            {
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERS);

                _Project.RefreshViews();

                UndoStateChanged();

                UpdateEnableState();
            }
        }

        // File > Import > KML Data
        private void mnuFileImportKml_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Make sure we have a valid spatial transform
            if (_Project.SpatialTransform == null || !_Project.SpatialTransform.IsValid)
            {
                XtraMessageBox.Show(StrResources.stNoValidSiteTransform);
                return;
            }

            // Grab the filename
            string filename;
            using (var formOpenFile = new OpenFileDialog())
            {
                // The filter accepts both plain .kml and compressed .kmz files.
                formOpenFile.Filter = Utilities.BuildFilter(StrResources.stKmlFiles, "*.kml", "*.kmz");
                formOpenFile.DefaultExt = "kml";
                if (formOpenFile.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                filename = formOpenFile.FileName;
            }

            var kml = new SPCommon.Imports.KML.KmlImport(_Project);
            // The importer reports three separate counts, for points, lines and final points.
            kml.Import(this, filename, out var pointsImported, out var linesImported, out var finalPointImported);
            // Only when all three counts are zero is a warning shown. One line imported with no
            // points, for example, still counts as a success.
            if (pointsImported == 0 && linesImported == 0 && finalPointImported == 0)
            {
                XtraMessageBox.Show(GetXtraMessageBoxArgsWarning(StrResources.stKmlImportNothing, StrResources.stImportResults, MessageBoxButtons.OK));
            }
            else
            {
                XtraMessageBox.Show(GetXtraMessageBoxArgsInformation(
                    string.Format(StrResources.stKmlImportSuccess, pointsImported, linesImported, finalPointImported),
                    StrResources.stImportResults,
                    MessageBoxButtons.OK));
            }

            // Invalidation, refresh and undo recording run whichever message was shown, including
            // when nothing was imported.
            _Project.Invalidate(SPInvalidationSet.INVLD_LAYERS);

            _Project.RefreshViews();

            UndoStateChanged();
            UpdateEnableState();
        }

        #endregion File Menu Commands

        #region Calculations Menu

        private void mnuCalculationsVisualize_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }
            // The window is created once and kept in _VisualiseTimingWindow. Later clicks only
            // re-show it if it is hidden and do nothing if it is already visible.
            if (_VisualiseTimingWindow == null)
            {
                _VisualiseTimingWindow = new frmVisualiseTiming();
                _VisualiseTimingWindow.Owner = this;
                // The window is told about the main GL control before it is shown.
                _VisualiseTimingWindow._ParentWindow = glControl1;

                _VisualiseTimingWindow.Show(this);

                // Registering with FloatingWindowManager puts this window under the manager's
                // control along with the other floating windows.
                FloatingWindowManager.AddWindow(_VisualiseTimingWindow);

                // The viewer is attached to the project before DataOwner is set and before
                // InitialiseView runs, so the project's later RefreshViews reaches this window.
                _Project.AttachView(_VisualiseTimingWindow.Viewer);
                _VisualiseTimingWindow.DataOwner = _Project;
                _VisualiseTimingWindow.InitialiseView();

                // Invalidating timing and refreshing lets the new view draw from current timing.
                // It then fits the view and asks for an immediate GL repaint through a
                // notification.
                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
                _VisualiseTimingWindow.ZoomAll();
                _VisualiseTimingWindow.InvalidateView();
                // The viewer is cast with as, so a viewer that is not an EVOpenGLControl passes
                // null to the notification.
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_VisualiseTimingWindow.Viewer as EVOpenGLControl));
            }
            else if (!_VisualiseTimingWindow.Visible)
            {
                _VisualiseTimingWindow.Show(this);
            }
        }

        private void mnuCalculationsBurdenRelief_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_BurdenReliefWindow == null)
            {
                // frmTimingCalculation serves three modes. Burden relief, timing contours and
                // first movement each have their own cached field, so each opens as an independent
                // window.
                _BurdenReliefWindow = new frmTimingCalculation(frmTimingCalculation.TimingCalculationMode.BurdenRelief);
                _BurdenReliefWindow.Owner = this;
                _BurdenReliefWindow._ParentWindow = glControl1;

                _BurdenReliefWindow.Show(this);

                FloatingWindowManager.AddWindow(_BurdenReliefWindow);

                _Project.AttachView(_BurdenReliefWindow.Viewer);
                _BurdenReliefWindow.DataOwner = _Project;
                _BurdenReliefWindow.InitialiseView();

                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
                _BurdenReliefWindow.ZoomAll();
                _BurdenReliefWindow.InvalidateView();
               NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_BurdenReliefWindow.Viewer as EVOpenGLControl));
            }
            else if (!_BurdenReliefWindow.Visible)
            {
                _BurdenReliefWindow.Show(this);
            }
        }

        private void mnuCalculationsAngleInitiation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_TimingContourWindow == null)
            {
                // Follows the same create, attach, invalidate and zoom sequence as the burden
                // relief window, in timing-contours mode.
                _TimingContourWindow = new frmTimingCalculation(frmTimingCalculation.TimingCalculationMode.TimingContours);
                _TimingContourWindow.Owner = this;
                _TimingContourWindow._ParentWindow = glControl1;

                _TimingContourWindow.Show(this);

                FloatingWindowManager.AddWindow(_TimingContourWindow);

                _Project.AttachView(_TimingContourWindow.Viewer);
                _TimingContourWindow.DataOwner = _Project;
                _TimingContourWindow.InitialiseView();

                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
                _TimingContourWindow.ZoomAll();
                _TimingContourWindow.InvalidateView();
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_TimingContourWindow.Viewer as EVOpenGLControl));
            }
            else if (!_TimingContourWindow.Visible)
            {
                _TimingContourWindow.Show(this);
            }
        }

        private void mnuCalculationsFirstMovement_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_FirstMovementWindow == null)
            {
                // Follows the same sequence in first-movement mode, except that ZoomAll runs
                // before RefreshViews and no InvalidateView call is made.
                _FirstMovementWindow = new frmTimingCalculation(frmTimingCalculation.TimingCalculationMode.FirstMovement);
                _FirstMovementWindow.Owner = this;
                _FirstMovementWindow._ParentWindow = glControl1;

                _FirstMovementWindow.Show(this);

                FloatingWindowManager.AddWindow(_FirstMovementWindow);

                _Project.AttachView(_FirstMovementWindow.Viewer);
                _FirstMovementWindow.DataOwner = _Project;
                _FirstMovementWindow.InitialiseView();

                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _FirstMovementWindow.ZoomAll();
                _Project.RefreshViews();
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_FirstMovementWindow.Viewer as EVOpenGLControl));
            }
            else if (!_FirstMovementWindow.Visible)
            {
                _FirstMovementWindow.Show(this);
            }
        }

        private void mnuCalculationsQuantities_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Quantities windows attach a DataViewer rather than a GL viewer. No parent GL window,
            // zoom or repaint notification is used, and the quantities set is invalidated instead
            // of timing.
            if (_QuantitiesCalculationWindow == null)
            {
                _QuantitiesCalculationWindow = new frmQuantitiesCalculation();
                _QuantitiesCalculationWindow.Owner = this;

                _QuantitiesCalculationWindow.Show(this);

                FloatingWindowManager.AddWindow(_QuantitiesCalculationWindow);

                _Project.AttachView(_QuantitiesCalculationWindow.DataViewer);
                _QuantitiesCalculationWindow.DataOwner = _Project;
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else if (!_QuantitiesCalculationWindow.Visible)
            {
                _QuantitiesCalculationWindow.Show(this);
            }
        }

        private void mnuCalculationsDashboard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The dashboard follows the same steps as the quantities window and also invalidates
            // the quantities set.
            if (_DashboardCalculationWindow == null)
            {
                _DashboardCalculationWindow = new frmDashboard();
                _DashboardCalculationWindow.Owner = this;

                _DashboardCalculationWindow.Show(this);

                FloatingWindowManager.AddWindow(_DashboardCalculationWindow);

                _Project.AttachView(_DashboardCalculationWindow.DataViewer);
                _DashboardCalculationWindow.DataOwner = _Project;
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else if (!_DashboardCalculationWindow.Visible)
            {
                _DashboardCalculationWindow.Show(this);
            }
        }

        private void mnuCalculationsTimingOverlapOverview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // This command opens frmTimeEnvelopeOverview. The window is registered and attached
            // before it is shown, and DataOwner is not set here.
            if (_TimeEnvelopeOverviewWindow == null)
            {
                _TimeEnvelopeOverviewWindow = new frmTimeEnvelopeOverview();
                _TimeEnvelopeOverviewWindow.Owner = this;

                FloatingWindowManager.AddWindow(_TimeEnvelopeOverviewWindow);

                _Project.AttachView(_TimeEnvelopeOverviewWindow.DataViewer);
                _TimeEnvelopeOverviewWindow.Show(this);
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else if (!_TimeEnvelopeOverviewWindow.Visible)
            {
                _TimeEnvelopeOverviewWindow.Show(this);
            }
        }

        private void mnuCalculationsTimeEnvelope_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The Time Envelope command opens frmTimingOverlap, cached in _TimingOverlapWindow,
            // using the same order as the overview window above.
            if (_TimingOverlapWindow == null)
            {
                _TimingOverlapWindow = new frmTimingOverlap();
                _TimingOverlapWindow.Owner = this;

                FloatingWindowManager.AddWindow(_TimingOverlapWindow);

                _Project.AttachView(_TimingOverlapWindow.DataViewer);
                _TimingOverlapWindow.Show(this);
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else if (!_TimingOverlapWindow.Visible)
            {
                _TimingOverlapWindow.Show(this);
            }
        }

        #endregion Calculations Menu
        #endregion Command Implementations
    }
}
