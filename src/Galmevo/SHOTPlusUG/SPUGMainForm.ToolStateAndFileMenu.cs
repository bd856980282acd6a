/*
 * Keeps the main window's chrome in step with the open project and the licensed features, and runs
 * the File menu commands. It builds the caption, registers every drawing and view tool against its
 * menu button, shows or hides menu items and toolbars from feature flags, and enables commands
 * from project, selection and undo state. It also reapplies localized resources and tears a
 * project down. Shared state is _Project, _FileName, _LastFilePath and the per-bar _BarVisibility
 * map. Programmatic toolbar changes run with _UserSetBarVisibility cleared so the VisibleChanged
 * handler records only the user's own choices.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SHOTPlusUG.Forms;
using Galmevo.SHOTPlusUG.Properties;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Cosmos;
using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Imports;
using Galmevo.SPUground.Tools;
using QuateLio;
using LocalizationMgr = QuateLio.LocalizationMgr;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        /// <summary>
        /// Joins the versioned application name, the product description, the current file name and
        /// a read-only marker, each separated by a space, then assigns the result to Text.
        /// </summary>
        void SetFormCaption()
        {
            var equipVersion = new Version(Application.ProductVersion);

            var appDisplayName = APP_DISPLAY_NAME;

            var productDesc = "";

            productDesc = "Production";

            var caption = string.Format(strResources.stVersionBuild, appDisplayName, equipVersion.Major, equipVersion.Minor, equipVersion.Build);

            if (productDesc != "")
            {
                caption = caption + " " + productDesc;
            }

            // An empty _FileName means the project has not been opened from or saved to disk, so
            // no name is shown.
            if (_FileName != "")
            {
                caption = caption + " " + _FileName;
            }

            // The read-only marker is only checked when a project is open, so a closed project
            // never shows it.
            if (_Project != null && _Project.DataFileMgr.ReadOnly)
            {
                caption = caption + " (" + strResources.stReadonly + ")";
            }
            Text = caption;
        }

        /// <summary>
        /// Registers each tool with the button that selects it. ToolFromButton later finds a tool
        /// through that same button, so each button should be registered only once.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;

            // Adding tools
            _ToolManager.AddTool(new SPUGSelectTool(mnuEVSelectTool));
            _ToolManager.AddTool(new PointTool(mnuPointTool));
            _ToolManager.AddTool(new TextTool(mnuTextTool));
            // One tool class serves two buttons; the PolylineClassType argument makes one draw
            // open lines and the other closed polygons.
            _ToolManager.AddTool(new PolylineTool(mnuPolylineTool, PolylineClassType.Open));
            _ToolManager.AddTool(new PolylineTool(mnuPolygonTool, PolylineClassType.Closed));
            _ToolManager.AddTool(new CircleTool(mnuCircleTool, true));
            _ToolManager.AddTool(new ArrowTool(mnuArrowTool));
            // The measure and dimension buttons share MeasurementTool and differ only in the
            // boolean argument.
            _ToolManager.AddTool(new MeasurementTool(mnuMeasureTool, false));
            _ToolManager.AddTool(new MeasurementTool(mnuDimensionTool, true));
            _ToolManager.AddTool(new SPTieTool(mnuTieTool, ucISPalette1));
            _ToolManager.AddTool(new SPDummyHoleTool(mnuDummyTool));
            _ToolManager.AddTool(new SPHoleLabellingTool(mnuHoleLabelTool));
            _ToolManager.AddTool(new SPUGPlanTool(mnuToolsPlanTool));
            _ToolManager.AddTool(new SPUGSectionTool(mnuToolsSectionTool));
            _ToolManager.AddTool(new SPUGLoadingTool(mnuLoadingTool));
            _ToolManager.AddTool(new DrillDirectionArrowTool(mnuDrillDirectionTool));
            _ToolManager.AddTool(new SPClipPolylineToPolygonTool(mnuToolsGeneralClipPolylines));

            // EBS Tools
            if (!SPFeatures.PyrotechnicsOnly)
            {
                // These EBS tools are registered only when the build is not pyrotechnics-only,
                // matching the EBS menus that HideUnwantedOptions hides in that mode.
                _ToolManager.AddTool(new SPUGEbsLeadinTool(mnuEbsLeadinTool));
                _ToolManager.AddTool(new SPEBSSetTool(mnuEBSSetTool, ucEBSTool1));
                _ToolManager.AddTool(new SPEbsDeckSetTool(mnuEbsDeckSetTool, ucEBSTool1));
                _ToolManager.AddTool(new SPEbsDeckAddSubTool(mnuEbsAdjustTimingTool));
            }

            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
            _ToolManager.AddTool(new EVNorthTool(mnuNorthTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            // The default tool is found through the select button, so it is the SPUGSelectTool
            // instance registered above. It also becomes the current tool, so a tool is active
            // before any project opens.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// Turns a feature condition into DevExpress visibility: true gives Always, false gives
        /// Never.
        /// </summary>
        private DevExpress.XtraBars.BarItemVisibility FromBool(bool b)
        { 
            return b ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Applies licence variant, feature flags and test configuration to menu items and
        /// toolbars.
        /// </summary>
        private void HideUnwantedOptions()
        {
            // True only for the Demo and FreeTrial test configurations. The Surpac strings import
            // below is shown only then.
            var testConfig = AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Demo || AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.FreeTrial;
            // Diagnostic Help items appear only while a debugger is attached.
            var devMode = Debugger.IsAttached ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Report printing, report design and project costs need both their own feature flag
            // and a Standard or Enterprise variant.
            bool reportDesign = SPFeatures.Variant == SPFeatures.SPVariant.Standard || SPFeatures.Variant == SPFeatures.SPVariant.Enterprise;

            if (SPFeatures.PyrotechnicsOnly)
            {
                mnuEBSSetTool.Visibility = BarItemVisibility.Never;
                mnuCalculationsEbsLoggingReport.Visibility = BarItemVisibility.Never;
                mnuCalculationsEbsFieldReport.Visibility = BarItemVisibility.Never;

                // Hide EBS menu and all sub menu items
                mnuToolsEbs.Visibility = BarItemVisibility.Never;
                mnuToolsEbsAddEbsDetonator.Visibility = BarItemVisibility.Never;
                mnuToolsEbsAddSubtractTimes.Visibility = BarItemVisibility.Never;
                mnuToolsEbsAdjustIntervals.Visibility = BarItemVisibility.Never;
                mnuToolsEbsDeprogramEbs.Visibility = BarItemVisibility.Never;
                mnuToolsEbsFindIkonId.Visibility = BarItemVisibility.Never;
                mnuToolsEbsPreferences.Visibility = BarItemVisibility.Never;
                mnuToolsEbsRemoveTiming.Visibility = BarItemVisibility.Never;
                mnuToolsEbsFindHolesInTimeWindow.Visibility = BarItemVisibility.Never;
            }

            mnuFilePrintReports.Visibility = FromBool( SPFeatures.ReportMgr && reportDesign );

            // import.surpac strings
            mnuFileImportSurpacStrings.Visibility = FromBool( testConfig );

            // Report Designer
            mnuToolsReportDesigner.Visibility = FromBool( SPFeatures.DesignReports && reportDesign );

            mnuEditResourceCostSchema.Visibility = FromBool( SPFeatures.ProjectCosts && reportDesign );
            mnuCalculationsProjectCosts.Visibility = FromBool( SPFeatures.ProjectCosts && reportDesign );

            mnuLeadinTool.Visibility = BarItemVisibility.Never;

            // Hidden in every variant, not only in pyrotechnics-only mode as in the block above.
            mnuToolsEbsAdjustIntervals.Visibility = BarItemVisibility.Never;

            mnuToolsPlanTool.Visibility = FromBool( true );
            mnuToolsSectionTool.Visibility = FromBool( true );

            mnuHelpOpenGLConsole.Visibility = devMode;
            mnuHelpCheckFormsTranslation.Visibility = devMode;
            mnuHelpTestMethod.Visibility = devMode;

            // Clearing the flag stops BarStandardButtons_VisibleChanged from saving these
            // programmatic changes as user choices. The flag is restored straight after. A bar the
            // user hid stays hidden even with a true condition, because SetBarVisibility also
            // reads _BarVisibility.
            _UserSetBarVisibility = false;
            SetBarVisibility(barViewTools, true); // always
            SetBarVisibility(barDrawingTools, true);
            SetBarVisibility(barEBSTools, !SPFeatures.PyrotechnicsOnly);
            SetBarVisibility(barLoadingTools,  true);
            _UserSetBarVisibility = true;

            UpdateSelectedDisplayUnits();
        }

        /// <summary>
        /// Recomputes enabled states after any change to project, selection or read-only status.
        /// </summary>
        private void UpdateEnableState()
        {
            var projectIsOpen = _Project != null;

            // The && short-circuit keeps SelectionCount from being read when _Project is null.
            // Every command that depends on haveSelected is therefore disabled when no project is
            // open.
            bool haveSelected = projectIsOpen && _Project.SelectionCount > 0;

            mnuFileImport.Enabled = _Project != null;  
            mnuFileExport.Enabled = _Project != null;
            mnuFilePrint.Enabled = _Project != null;
            mnuEditBlastOutcomes.Enabled = _Project != null;

            // Cut, copy, delete and edit-selected need a selection and a writable project. Paste
            // depends on PasteAvailable instead of a selection.
            mnuEditCut.Enabled = projectIsOpen && haveSelected && !_Project.Readonly;
            mnuEditCopy.Enabled = projectIsOpen && haveSelected && !_Project.Readonly;
            mnuEditPaste.Enabled = projectIsOpen && _Project.PasteAvailable() && !_Project.Readonly;
            mnuEditDelete.Enabled = projectIsOpen && haveSelected && !_Project.Readonly;
            mnuEditEditSelected.Enabled = projectIsOpen && haveSelected && !_Project.Readonly;
            mnuEditResourceAvailability.Enabled = _Project != null;
            mnuEditSelect.Enabled = _Project != null;

            // These two are only provisional; UndoStateChanged at the end overwrites them from the
            // undo manager, so it must stay last.
            mnuEditUndo.Enabled = _Project != null; 
            mnuEditRedo.Enabled = _Project != null; 
            mnuEditBlastProperties.Enabled = _Project != null;

            mnuCalculations.Enabled  = _Project != null;

            mnuToolsAutoLoading.Enabled = _Project != null;
            mnuToolsConvert.Enabled = _Project != null;
            mnuToolsEbs.Enabled = _Project != null;
            mnuToolsGeneralFunctions.Enabled = _Project != null;
            mnuToolsHoles.Enabled = _Project != null;
            mnuToolsProducts.Enabled = _Project != null;
            mnuToolsReportDesigner.Enabled = _Project != null;
            mnuToolsTies.Enabled = _Project != null;
            mnuToolsPlanTool.Enabled = _Project != null;
            // The section tool also needs the ring view item to be an SPUGPlanClass, so it stays
            // disabled while any other view item is shown.
            mnuToolsSectionTool.Enabled = _Project != null && _RingViewItem is SPUGPlanClass;
            // _ManualSet is raised only while the Down state is set from project settings,
            // mirroring how _UserSetBarVisibility brackets bar changes.
            _ManualSet = true;
            mnuViewHoleIdsAtCollar.Down = _Project != null && _Project.UserSettings.HoleIdsAtCollar;
            _ManualSet = false;

            mnuHelpActivation.Visibility = FromBool(CosmosLicenceMgr.UsingLegacyProductKey);

            // With no project, every toolbar is hidden. Reopening a project restores only the bars
            // the user had left visible.
            _UserSetBarVisibility = false;
            SetBarVisibility(barViewTools, _Project != null);
            SetBarVisibility(barDrawingTools, _Project != null);
            SetBarVisibility(barEBSTools, _Project != null && !SPFeatures.PyrotechnicsOnly);
            SetBarVisibility(barLoadingTools, (_Project != null));
            _UserSetBarVisibility = true;
 

            UndoStateChanged();
        }

        /// <summary>
        /// A bar is shown only when three things hold: the caller's condition, at least one visible
        /// link, and the user's last choice for that bar. A bar whose items are all hidden stays
        /// off even when the condition is true.
        /// </summary>
        private void SetBarVisibility(Bar bar, bool condition)
        {
            bar.Visible = condition && bar.VisibleLinks.Count > 0 && _BarVisibility[bar];
        }

        /// <summary>
        /// Both commands are disabled first, so with no project they stay off. With a project,
        /// their enabled state and hint come from the undo manager, for example the undo text plus
        /// the description of the next undo step.
        /// </summary>
        private void UndoStateChanged()
        {
            mnuEditUndo.Enabled = false;
            mnuEditRedo.Enabled = false;
            if (_Project == null) return;
            mnuEditUndo.Enabled = _Project.UndoManager.CanUndo();
            mnuEditUndo.Hint = strResources.stUndo + " " + _Project.UndoManager.NextUndoDescription();
            mnuEditRedo.Enabled = _Project.UndoManager.CanRedo();
            mnuEditRedo.Hint = strResources.stRedo + " " + _Project.UndoManager.NextRedoDescription();
            // Refreshes the modified state after any undo-stack change.
            SetModified();
        }

        /// <summary>
        /// Reapplies localized resources from the form's resource set: first the form itself under
        /// "$this", then its child controls, then each bar by BarName and each bar item by Name.
        /// </summary>
        private void AfterChangeLanguage()
        {
            ComponentResourceManager rm = new ComponentResourceManager(GetType()); ;
            rm.ApplyResources(this, "$this");
            LocalizationMgr.RefreshControlResources(rm, this);

            foreach (Bar bar in barManager1.Bars)
            {
                rm.ApplyResources(bar, bar.BarName);
            }

            foreach (BarItem i in barManager1.Items)
            {
                rm.ApplyResources(i, i.Name);
            }

            // Lets observers such as open views relocalize their own text after the main form is
            // done.
            NotificationMgr.PostNotification(new NotificationCultureChanged());

            _UIPrefs.RememberForm(false);
            // Dropping to Normal and back to Maximized makes the maximized window lay itself out
            // again after resources have been reapplied.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
                WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// The order matters: reset the camera, fit all entities, set the mouse reference for that
        /// view, and only then request a repaint.
        /// </summary>
        private void SetupViewports()
        {
            glControl1.ResetView(START_IN_PERSPECTIVE);
            glControl1.ZoomAll();
            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();
            glControl1.ShowAxes = true;
        }

        /// <summary>
        /// Tears down the open project; it does nothing when none is open.
        /// </summary>
        private void ReleaseProject()
        {
            if (_Project == null) return;
            // Unregistering comes first so the project gets no notifications while it is being
            // released. The data file is closed before ReleaseAll and ForceDispose.
            NotificationMgr.UnRegisterObserver(_Project);
            AppSettingsMgr.DeRegisterDataModules();
            _Project.DataFileMgr.CloseFile();
            _Project.ReleaseAll();
            _Project.HoleVisibilityMgr.DetachProject();
            _Project.ForceDispose();
            _Project = null;
            // Every holder of the old project is cleared: the blast context, the tool manager and
            // the docked controls. This stops later use of the disposed project through them.
            BlastContext.Context = null;
            _ToolManager.EntityOwner = null;
            _ToolManager.CurrentViewTool = null;
            _ToolManager.CurrentTool = null;
            ucRingManager1.Project = null;
            ucTimingDependency1.Project = null;
            ucISPalette1.Initialize(null, null);

            ucSPUGViewCustomData1.Initialise(null, null);

            ucFilterAndSearch1.Initialise(null, null);
            ucRingViewControls1.Project = null;

            // After the floating forms are closed, their cached fields are nulled, so the next
            // request for each window gets a fresh window.
            FloatingWindowManager.CloseAllForms();
            _QuantitiesCalculationWindow = null;
            _TimingOverlapWindow = null;
            _TimingDependency = null;
            _VisualiseTimingWindow = null;
            _EBSFiringSummaryWindow = null;
            _EBSFieldReportWindow = null;
            _LoadingWindow = null;
            _ProjectCostsWindow = null;
            _HoleTableViewWindow = null;
            _PlanViewWindow = null;

            _ToolManager.ClearProject();
            Invalidate();
        }

        /// <summary>
        /// Language and unit settings are recorded before the dialog so that, after OK, only the
        /// refreshes that matter run. Switching metric to imperial, or only toggling
        /// feet-and-inches, calls UpdateSelectedDisplayUnits. Cancel saves and refreshes nothing.
        /// </summary>
        private void EditProgramSettings()
        {
            string saveLanguage = LocalizationMgr.CurrentCultureName;
            bool saveUnits = UnitsMgr.IsMetric;
            bool savedImperialFeetAndInches = UnitsMgr.ImperialFeetAndInches;
            if (AppSettingsMgr.EditSettings(strResources.stEditProgramSettings, _Project == null) == DialogResult.OK)
            {
                Calnoza.WinForms.AppUtils.SavePreferences();

                // A new language goes through SetLanguage before AfterChangeLanguage, so the
                // resources reapplied there come from the new culture.
                if (LocalizationMgr.CurrentCultureName != saveLanguage)
                {
                    LocalizationMgr.SetLanguage();
                    
                    AfterChangeLanguage();
                }

                if (UnitsMgr.IsMetric != saveUnits ||
                    UnitsMgr.ImperialFeetAndInches != savedImperialFeetAndInches)
                {
                    UpdateSelectedDisplayUnits();
                }

                SetFormCaption();
                NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
            }
        }

        /// <summary>
        /// Tracks and logs clicks only for items whose exact type is BarButtonItem and whose name
        /// is not empty. The exact-type test skips subclasses.
        /// </summary>
        private void BarManager1_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.GetType() == typeof(BarButtonItem) && !string.IsNullOrEmpty(e.Item.Name))
            {
                SHOTPlus.Services.AnalyticsService.Instance.TrackItemClick(this, e.Item.Name, typeof(BarButtonItem));
                Calnoza.WinForms.AppUtils.LogSession("Menu item: " + e.Item.Name);
            }
        }

        /// <summary>
        /// Records a user's show or hide of a toolbar into _BarVisibility, which SetBarVisibility
        /// reads back. Changes made while the flag is cleared, and bars not already in the map, are
        /// ignored.
        /// </summary>
        private void BarStandardButtons_VisibleChanged(object sender, EventArgs e)
        {
            if (!_UserSetBarVisibility) return;
            var bar = sender as Bar;
            if (bar == null) return;
            if (_BarVisibility.ContainsKey(bar))
            {
                _BarVisibility[bar] = bar.Visible;
            }
        }

        private void MnuFileNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A new file is created only when CloseFile returns true.
            if (CloseFile()) NewFile();
        }

        private void MnuFileOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A CheckSave result of zero or less aborts the open before the dialog is shown.
            if (CheckSave(null) <= 0) return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "suz";
                dlg.Filter = strResources.stShotplusFilter;
                dlg.FilterIndex = 0;
                // The dialog starts in the current file's folder, falling back to the folder of
                // the last used path when no file is open.
                if (_FileName == "")
                {
                    if (!string.IsNullOrEmpty(_LastFilePath))
                    {
                        dlg.InitialDirectory = Path.GetDirectoryName(_LastFilePath);
                    }
                }
                else
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(_FileName);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _FileName = dlg.FileName;
                    OpenFile();
                }
            }
        }

        /// <summary>
        /// Plain Save writes directly only when the file name ends in .suz. Otherwise it routes
        /// through Save As.
        /// </summary>
        private void MnuFileSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!FinishAllEdits()) return;
            if ((_FileName == "") || (Path.GetExtension(_FileName).ToLower() != ".suz"))
            {
                // An empty _FileName has an empty extension, so this branch also runs for it.
                // ChangeExtension returns the empty string unchanged, and Save As then uses
                // _LastFilePath for its folder.
                if (Path.GetExtension(_FileName).ToLower() != ".suz")
                {
                    // For example, "plan.txt" becomes "plan.suz", so Save As opens in that file's
                    // folder.
                    _FileName = Path.ChangeExtension(_FileName, ".suz");
                }
                this.MnuFileSaveAs_ItemClick(sender, e);
            }
            else
            {
                SaveFile();
            }
        }

        private void MnuFileSaveAs_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Pending edits must finish first; when FinishAllEdits returns false nothing is saved.
            if (!FinishAllEdits()) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = strResources.stSPUGSaveCaption;
                dlg.Filter = strResources.stShotplusSaveFilter;
                dlg.DefaultExt = "suz";
                dlg.AddExtension = true;
                dlg.FilterIndex = 0;
                if (_FileName == "")
                {
                    if (!string.IsNullOrEmpty(_LastFilePath))
                    {
                        dlg.InitialDirectory = Path.GetDirectoryName(_LastFilePath);
                    }
                }
                else
                {
                    dlg.InitialDirectory = (Path.GetDirectoryName(_FileName));
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The chosen name is forced to .suz, so "site.dat" is saved as "site.suz".
                    // _LastFilePath still records the full path the dialog returned.
                    _FileName = Path.ChangeExtension(dlg.FileName, ".suz");
                    AddToMostRecentFiles(_FileName, mnuFileRecentFiles);
                    _LastFilePath = Path.GetFullPath(dlg.FileName);
                    if (_FileName != "")
                    {
                        SaveFile();
                    }
                    // The caption and modified state are refreshed after a save, so the new name
                    // appears even if the save itself failed.
                    SetFormCaption();
                    SetModified();
                }
            }
        }

        /// <summary>
        /// Lets the user edit the header fields through locals passed by reference. The project is
        /// changed only after the dialog returns true.
        /// </summary>
        private void mnuFileSaveAsTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null) return;
                
            string title = _Project.FileHeader.Title;
            string description = _Project.FileHeader.Description;
            string creator = _Project.FileHeader.Author;

            string mine = _Project.BlastHeader.Mine;
            string location = _Project.BlastHeader.Location;
            string customer = _Project.BlastHeader.Customer;
            string comment = _Project.BlastHeader.Comment;

            string timeEditedUTC = "";

            if (!frmEditProjectHeader.Execute(this, ref title, ref description, ref creator, ref mine, ref location, ref customer, ref comment, out timeEditedUTC, forTemplate: true, editTemplate:true)) return;
            
            _Project.FileHeader.Title = title;
            _Project.FileHeader.Author = creator;
            _Project.FileHeader.Description = description;

            _Project.BlastHeader.Customer = customer;
            _Project.BlastHeader.Mine = mine;
            _Project.BlastHeader.Location = location;
            _Project.BlastHeader.Comment = comment;

            // Templates go to the app-data Templates folder, named from the edited title made
            // filename-safe plus the template extension.
            string tempName = Path.Combine(AppUtils.GetAppDataSubfolder("Templates"), title.MakeSafeFilename() + SPTemplateMgr.FILE_EXT);

            // Answering No to the overwrite prompt skips the save, but the edited header values
            // have already been written to the project.
            if (File.Exists(tempName) &&
                XtraMessageBox.Show(string.Format(strResources.stFileAlreadyExists, tempName), strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No) return;
                
            _Project.SaveTemplate(tempName);

            AppUtils.LogSession("Saved as template " + tempName);
        }

        private void MnuFileClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            CloseFile();
        }

        private void MnuFileImportTxtFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            // After a successful import the view zooms to fit everything, so the new data is
            // visible, and the undo commands are refreshed.
            if (frmTextImportDialog.Execute(this, _Project))
            {
                glControl1.ZoomAll();
                UndoStateChanged();
                SetModified();
            }
        }

        private void MnuFileImportDxfFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Title = strResources.stDXFImportCaption;
                fileDialog.DefaultExt = "DXF";
                fileDialog.Filter = QuateLio.Utilities.BuildFilter(strResources.stDXFExportDXFFiles, "*.dxf");
                fileDialog.FilterIndex = 0;
                if (fileDialog.ShowDialog() != DialogResult.OK) return;
                // Cancelling the dialog returns before ImportDXF, so nothing is imported.
                ImportDXF(fileDialog.FileName);
            }
        }


        private void mnuFileImportSptHoles_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The SPT transfer import needs an open project and does nothing otherwise.
            if (_Project == null) return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = QuateLio.Utilities.BuildFilter(strResources.stSpu2SptTransferFile, SptInterface.SPU2SPT_EXTENSION_FILTER);
                dlg.DefaultExt = SptInterface.SPU2SPT_EXTENSION;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                SptInterface.ImportSPTHoles(dlg.FileName, _Project);
            }
        }

        /// <summary>
        /// Thins imported DXF points. While no point is stored, the incoming point is kept and
        /// stored. After that, a point is kept only when its MagnOfDifference from the last kept
        /// point is at least _DxfImportMinDist.
        /// </summary>
        private bool ImportDxfPointFilter(T3DVector p)
        {
            if (_DxfImportLastPoint == null)
            {
                _DxfImportLastPoint = p;
                return true;
            }
            // A rejected point does not replace the stored one, so spacing is measured from the
            // last kept point. With a minimum of 0.5 and last point (0,0,0), (0.3,0,0) is dropped
            // and (0.6,0,0) is kept.
            if (p.MagnOfDifference(_DxfImportLastPoint) < _DxfImportMinDist) return false;

            _DxfImportLastPoint = p;
            return true;
        }
    }
}
