/*
 * Manages the main form's project lifecycle: creating, opening and closing the blast project,
 * prompting to save, and saving and restoring the toolbar layout. NewFile and OpenFile both build
 * a new SPBlast in _Project and set it as BlastContext.Context. They then attach the same four
 * views, register it with NotificationMgr, hand it to the tool manager and palettes, and rebuild
 * the layer and horizon combos. CloseFile asks CheckSave for permission and then calls
 * ReleaseProject, which undoes that wiring and leaves _Project null. OpenFile expects _FileName to
 * be set before it is called. The _PopulatingHorizons and _PopulatingLayers flags are raised only
 * while the combos' edit values are being set in code.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Products.Contracts;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.ShotPlus.Properties;
using QuateLio;
using Microsoft.Win32;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Cosmos.Security.Contracts;
using DevExpress.XtraTab;
using Galmevo.SPCommon.Classes.Maps;
using Galmevo.SPCommon.Forms.Maps;
using DevExpress.Utils;
using ColorPickerColorControl = DevExpress.XtraEditors.ColorPickerColorControl;
using System.Web.UI;
using Cosmos.Authentication;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : DevExpress.XtraEditors.XtraForm, Calnoza.WinForms.INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        // This file contains only the function(s) that need to be seen by the liscensers for the sake of our sanity.
        private void PopulateHorizonCombo()
        {
            // When the strata blasting feature is off, this returns before touching the bars or
            // the flag, so horizon bar visibility stays as it was.
            if (!SPFeatures.StrataBlasting)
                return;

            // Raised while the combo is rebuilt and lowered on both exits below, including the
            // early one when no project is loaded.
            _PopulatingHorizons = true;

            // Both horizon bar items are hidden first, so with no project neither shows; each
            // branch below then makes exactly one of them visible.
            barNoStrataMode.Visibility = BarItemVisibility.Never;
            barHorizonSelect.Visibility = BarItemVisibility.Never;

            repositoryItemComboHorizons.Items.Clear();

            if (_Project == null)
            {
                _PopulatingHorizons = false;
                return;
            }

            // Value 0 stands for all horizons, and each named horizon gets its index plus one.
            // With names ["Upper", "Lower"] the items are 0 all, 1 Upper, 2 Lower, the same
            // numbering ActiveHorizon is looked up by below.
            repositoryItemComboHorizons.Items.Add(new ListItemHelper<int>(StrResources.stAllHorizons, 0));
            for (int hIndex = 0; hIndex < _Project.SPDefaultValues.HorizonNames.Count; hIndex++)
            {
                repositoryItemComboHorizons.Items.Add(new ListItemHelper<int>(_Project.SPDefaultValues.HorizonNames[hIndex], hIndex + 1));
            }

            // Without strata timing, the active horizon is forced back to 0 (all) and the mask is
            // set to a fixed value. With strata timing, the mask is derived from the current
            // active horizon.
            if (!_Project.SPDesignData.EBSStrataTiming) // No Strata Mode
            {
                barNoStrataMode.Visibility = BarItemVisibility.Always;
                barHorizonSelect.Visibility = BarItemVisibility.Never;

                _Project.ActiveHorizon = 0;
                _Project.HorizonCalculationMask = 33554431;
            }
            else
            {
                barNoStrataMode.Visibility = BarItemVisibility.Never;
                barHorizonSelect.Visibility = BarItemVisibility.Always;
                // FindHelperInList matches on the int value, so this selects the item whose number
                // equals ActiveHorizon.
                barHorizonSelect.EditValue = ListItemHelperBase<string, int>.FindHelperInList(repositoryItemComboHorizons.Items, _Project.ActiveHorizon);
                _Project.HorizonCalculationMask = SPBlast.GetHorizonMask(_Project.ActiveHorizon);
            }
            // Set these flags so that the next time the data is needed, the calculations are done.
            _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _PopulatingHorizons = false;
        }
        private void SelectDefaultLayer()
        {
            // Needs a loaded project, because _Project is dereferenced with no null check.
            _PopulatingLayers = true;
            barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.DefaultLayer);
            _PopulatingLayers = false;
        }
        /// <summary>
        /// Returns 0 when the caller should stop (edits could not be finished, or the user
        /// cancelled). Returns 1 when it may go on without saving (no project, or the user chose
        /// No). Returns 2 when nothing is left unsaved (the project was not dirty, or the save
        /// succeeded). CloseFile treats any result above 0 as permission to close.
        /// </summary>
        private int CheckSave(String wishToSaveMsg = null)
        {
            if (_Project == null)
                return (1);

            AppUtils.LogDebug("Begin CheckSave()");

            // If pending edits cannot be committed, this returns 0 before the dirty state is even
            // looked at.
            if (!FinishAllEdits())
                return (0);

            AppUtils.LogDebug("After FinishAllEdits()");

            // Loading is verified before IsDirty is read, so any change it makes can count toward
            // the dirty check.
            if (_Project != null)
                _Project.VerifyLoading(); // Push loaded holes back onto design holes if necessary, in preparation for saving.

            if (_Project != null)
            {
                if ((_Project.IsDirty))
                {
                    // Callers that pass no message get the standard wish-to-save prompt.
                    if (wishToSaveMsg == null)
                        wishToSaveMsg = StrResources.stWishToSave;

                    // The loop asks again when the user chooses Yes but DoFileSave returns false,
                    // so a failed or abandoned save brings back the same question instead of
                    // closing unsaved work.
                    while (true)
                    {
                        switch (XtraMessageBox.Show(this, wishToSaveMsg, StrResources.stConfirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Cancel:
                                return (0);
                            case DialogResult.No:
                                // Choosing No discards the changes, and the recovery file is
                                // cleared before returning 1.
                                _Project.DataFileMgr.ClearRecoveryFile();
                                return (1);
                            case DialogResult.Yes:
                                if (DoFileSave())
                                    return (2);
                                break;
                            // Any result other than the three buttons is treated like Cancel.
                            default:
                                return (0);
                        }
                    }
                }
                else
                {
                    return (2);
                }
            }
            return (2);
        }
        /// <summary>
        /// Tears the project down roughly in the reverse order of setup, then drops the form's
        /// references to project-bound windows and tools. It never prompts to save: CloseFile runs
        /// CheckSave first, but OpenFile calls this with no prompt of its own.
        /// </summary>
        private void ReleaseProject()
        {
            if (_Project == null)
                return;

            // The observer and the settings data modules are detached before the file is closed
            // and the project disposed.
            NotificationMgr.UnRegisterObserver(_Project);
            AppSettingsMgr.DeRegisterDataModules();

            // Close all open files
            _Project.DataFileMgr.CloseFile();

            _Project.ReleaseAll();
            _Project.HoleVisibilityMgr.DetachProject();
            _Project.ForceDispose();
            // From here on _Project and BlastContext.Context are both null, and the rest of the
            // method only clears form-level references.
            _Project = null;
            BlastContext.Context = null;

            // The tool manager's owner and tools are cleared so that it keeps no entities of the
            // disposed project.
            _ToolManager.EntityOwner = null;
            _ToolManager.CurrentViewTool = null;
            _ToolManager.CurrentTool = null;

            // Detach the stood down properties from the palette.
            ucISPalette1.Initialize(null, null);
            ucViewCustomData2.Initialise(null, null);
            ucFilterAndSearch1.Initialise(null, null);

            // The window fields below are only set to null; only the three tool dialogs after them
            // get an explicit Close or ForceClose call.
            FloatingWindowManager.CloseAllForms();

            _OverviewWindow = null;
            _BurdenReliefWindow = null;

            _FirstMovementWindow = null;
            _TimingContourWindow = null;
            _QuantitiesCalculationWindow = null;
            _DashboardCalculationWindow = null;
            _TimingOverlapWindow = null;
            _TimeEnvelopeOverviewWindow = null;
            _VisualiseTimingWindow = null;
            _EBSFiringSummaryWindow = null;
            _EBSFieldReportWindow = null;
            _LoadingWindow = null;
            _AnalyticsView = null;
            _BullseyeView = null;
            _RowView = null;
            _BurdenCheckView = null;
            _FrontRowBurdenView = null;
            _HorizontalSliceView = null;
            _FlyThroughView = null;
            _RowCheckView = null;
            _HoleTableViewWindow = null;
            _SectionView = null;
            _VibrationTraceWindow = null;
            _ProjectCostsWindow = null;
            _VolumeOverview = null;

            if (_ButtCheckTool != null)
            {
                _ButtCheckTool.Close();
                _ButtCheckTool = null;
            }

            if (_BlastBoundsTool != null)
            {
                _BlastBoundsTool.ForceClose();
                _BlastBoundsTool = null;
            }

            if (_ClearActualsDlg != null)
            {
                _ClearActualsDlg.Close();
                _ClearActualsDlg = null;
            }

            // The tool manager is cleared after everything else is released, and the form is then
            // repainted.
            _ToolManager.ClearProject();
            Invalidate();
        }
        /// <summary>
        /// Returns true when there was no project or the close went ahead, and false when CheckSave
        /// said to stop. With force set, the project is released even when CheckSave returns 0,
        /// discarding unsaved changes, but the save prompt is still shown first.
        /// </summary>
        private bool CloseFile(bool force = false)
        {
            if (_Project == null)
                return (true);

            AppUtils.LogInfo("Begin CloseFile()");

            int checkSaveResult = CheckSave();
            if (checkSaveResult > 0 || force)
            {
                AppUtils.LogDebug("End CheckSave()");

                ReleaseProject();

                AppUtils.LogDebug("After ReleaseProject()");

                // After release the form has no file name, so the caption and status below
                // describe an empty form.
                _FileName = "";
                Invalidate();

                AppUtils.LogDebug("After invalidate");

                _DisplayPolygon = null;

                // _FormClosing stays true while the UI is reset after the project is gone, and it
                // is cleared again before the method returns.
                _FormClosing = true;
                // The saved summary block position goes back to 0, the same value NewFile starts
                // with.
                _SavedSummaryBlockPosition = 0;
                SetStatus("File closed");
                SetFormCaption();
                SetModified();
                // Closing a file also persists the current toolbar layout to user data.
                SaveBarLayout();

                AppUtils.LogDebug("After save bar layout");

                UpdateEnableState();

                AppUtils.LogDebug("After enable state");

                // Both combos are rebuilt with _Project now null. When the feature is on, the
                // horizon combo is cleared and left hidden.
                PopulateLayerCombo();

                AppUtils.LogDebug("After layer update");

                PopulateHorizonCombo();
                _FormClosing = false;

                AppUtils.LogDebug("End CloseFile()");

                return (true);
            }
            return (false);
        }
        /// <summary>
        /// Being async void, this cannot be awaited. NewFile and OpenFile go on with their
        /// remaining steps while the map is created, so any failure is only caught and reported
        /// here. It does nothing unless the BMSPreCastElement feature is on.
        /// </summary>
        private async void CheckForBMSProductSubstitution(bool showQuestion, bool silent = false)
        {
            try
            {
                if (!Features.BMSPreCastElement)
                    return;

                // CreateMap receives this callback. For a given MapSet it shows the substitutions
                // dialog modally with the silent and question settings passed through, and it
                // reports true only when the user presses OK.
                Func<MapSet, bool> showFunc = new Func<MapSet, bool>(ms =>
                {
                    frmProductSubstitutions frm = new frmProductSubstitutions(_Project, ms);
                    frm.SetSilentMode(silent, showQuestion);
                    bool userAccepted = frm.ShowDialog(this) == DialogResult.OK;
                    return userAccepted;
                });

                BMSMapService mapService = new BMSMapService(_Project);
                await mapService.CreateMap(showFunc);
            }
            catch (Exception ex)
            {
                AppUtils.LogError($"Failed showing product mappings, an error occured: {ex.ToString()}");
                // The error is always logged, but the message box appears only when silent is
                // false. Both callers in this form pass silent: true, so for them a failure is
                // only logged.
                if (silent == false)
                {
                    XtraMessageBox.Show(this, $"An error occured while showing product mappings: '{ex.Message}'");
                }
            }
        }

        /// <summary>
        /// Builds a fresh project, optionally from a template chosen in the header dialog. It wires
        /// that project into the views, tool manager and panels, then resets the 3D view. The
        /// previous project, if any, is not released here.
        /// </summary>
        private void NewFile(bool showNewFileDialog = true, bool ignoreUserOverride = false)
        {
            AppUtils.LogInfo("Begin NewFile()");
            AppUtils.LogSession("Begin NewFile()");

            // The stored "General/ShowNewBlastAssistant" setting (default true) can switch the
            // dialog off unless ignoreUserOverride is set. For example, showNewFileDialog true,
            // ignoreUserOverride false and setting false means no dialog, so the project gets an
            // empty header and no template.
            if (showNewFileDialog && !ignoreUserOverride && !AppUtils.UserData.asBool("General/ShowNewBlastAssistant", true))
                showNewFileDialog = false;

            // Simulate Project header edit
            string strTitle = "";
            // These fields stay empty unless the header dialog is shown and accepted.
            string strDescription = "";
            string strAuthor = "";
            string strNotes = "";
            string strMine = "";
            string strLocation = "";
            string strCustomer = "";
            // Filled only by the dialog; an empty path means no template is read.
            string strPath = string.Empty; // New Project can also override blastbook path

            if (showNewFileDialog)
            {
                // If the dialog is cancelled, _FileName is cleared and the method returns before a
                // new project is created, so _Project still holds whatever was there before.
                if (!frmEditProjectHeader.Execute(this, ref strTitle, ref strDescription, ref strAuthor, ref strMine, ref strLocation, ref strCustomer, ref strNotes, out strPath, true))
                {
                    _FileName = "";
                    return;
                }
            }

            // The error sampling in these four classes is reset before each new project, as
            // OpenFile also does.
            frmRowCheckView.ResetErrorSampling();
            SPHoleViewObj.ResetErrorSampling();
            SPSummaryBlock.ResetErrorSampling();
            SPTieLegend.ResetErrorSampling();

            // Details for settings dialog.
            AppSettingsMgr.DeRegisterDataModules();
            // Settings data modules are deregistered before _Project is replaced by the new
            // instance.
            _Project = new SPBlast();
            if (strPath != "")
            {
                try
                {
                    // On any failure the project is replaced by a new empty SPBlast, so NewFile
                    // goes on with a blank project instead of stopping.
                    _Project.ReadTemplate(strPath);
                }
                catch (System.Reflection.ReflectionTypeLoadException loadException)
                {
                    // This is quite likely to be triggered by the Completion Report assembly not
                    // being delay signed, so that it can be loaded from sandboxed ISPlus.
                    StringBuilder message = new StringBuilder();
                    // Builds one log entry from every loader exception, adding the fusion log for
                    // file-not-found cases, with a blank line between entries.
                    foreach (Exception loaderException in loadException.LoaderExceptions)
                    {
                        message.AppendLine(loaderException.Message);
                        if (loaderException is FileNotFoundException fnfException)
                        {
                            if (!string.IsNullOrEmpty(fnfException.FusionLog))
                            {
                                message.AppendLine("Fusion Log:");
                                message.AppendLine(fnfException.FusionLog);
                            }
                        }
                        message.AppendLine();
                    }
                    AppUtils.LogError(message.ToString());
                    MessageBox.Show(StrResources.stLoaderExceptionErrorNewFile);

                    // This should never fail because if this were an issue it should
                    // have been an issue at startup
                    _Project = new SPBlast();
                }
                catch (Exception ex)
                {
                    AppUtils.LogInfo(String.Format("Unable to read template: {0}", ex.ToString()));
                    XtraMessageBox.Show(this, StrResources.stCantreadTemplate);
                    _Project = new SPBlast();
                }
            }
            // Country resources are loaded after any template has been read and before the project
            // becomes the global context.
            _Project.LoadCountryResources(this, false);
            BlastContext.Context = _Project;
            // The header values from the dialog are written after the template has been read, so
            // they replace any title, author or mine details the template held.
            _Project.FileHeader.Title = strTitle;
            _Project.FileHeader.Description = strDescription;
            _Project.FileHeader.Author = strAuthor;
            _Project.BlastHeader.Mine = strMine;
            _Project.BlastHeader.Location = strLocation;
            _Project.BlastHeader.Comment = strNotes;
            _Project.BlastHeader.Customer = strCustomer;

            // These are the same four views OpenFile attaches.
            _Project.AttachView(frmLayerManager1);
            _Project.AttachView(glControl1);
            _Project.AttachView(ucViewCustomData2);
            _Project.AttachView(ucFilterAndSearch1);

            SetVolumeCalculatorMode((SPVolumeInstance.VolumeCalculationDepthType)_Project.UserSettings.VolumesCalculationMode);

            NotificationMgr.RegisterObserver(_Project);
            glControl1.ToolManager = _ToolManager;

            // An already open timing contour window is pointed at the new project rather than
            // closed.
            if (_TimingContourWindow != null)
                _TimingContourWindow.DataOwner = _Project;

            AppUtils.LogInfo($"Created project Guid: {_Project.BlastHeader.Guid} Author: {_Project.FileHeader.Author} Title: {_Project.FileHeader.Title}");

            _ToolManager.EntityOwner = _Project;
            // The tool manager gets the new project and the default tool before the views are
            // refreshed.
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
            _Project.RefreshViews();

            ucISPalette1.Initialize(_Project.Resources, _Project.PickLists);
            ucViewCustomData2.Initialise(_Project, _ToolManager);
            ucFilterAndSearch1.Initialise(_Project, _ToolManager);

            _SavedSummaryBlockPosition = 0;
            _FileName = "";
            SetFormCaption();

            // A new project always starts from a reset view zoomed to everything, whereas OpenFile
            // restores the saved viewport when there is one.
            glControl1.ResetView(START_IN_PERSPECTIVE);
            glControl1.ZoomAll();

            // Axes, grid and grid labels follow the project's hole visibility settings rather than
            // the previous view.
            glControl1.ShowAxes = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Axes);
            glControl1.ShowGrid = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid);
            glControl1.ShowGridLabels = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GridLabels);

            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();

            PopulateLayerCombo();
            PopulateHorizonCombo();

            // The connect radius comes from the user preference "AutoConnectDist" (default 1.0),
            // converted to display length units. OpenFile uses the project's own default value
            // instead.
            spinTargetRadius.Value = (decimal)QuateLio.UnitsMgr.Convert(PreferenceMgr.UserData.asDouble("AutoConnectDist", 1.0), UnitType.Length);
            mnuViewGrid.Down = glControl1.ShowGrid;
            SetStatus(StrResources.stCreatedNewFile);

            SetModified();
            UpdateEnableState();
            // This runs without being awaited; see CheckForBMSProductSubstitution.
            CheckForBMSProductSubstitution(showQuestion: true, silent: true);
            glControl1.Invalidate();

            AppUtils.LogInfo("End NewFile()");
            AppUtils.LogSession("End NewFile()");

            SHOTPlus.Services.AnalyticsService.Instance.TrackEvent("FileCreated");
        }
        /// <summary>
        /// Reads the file named by _FileName into a new project, so _FileName must be set first.
        /// The current project is released right away with no save prompt, so unsaved work is lost
        /// unless the caller has already checked.
        /// </summary>
        private void OpenFile()
        {
            AppUtils.LogInfo("Begin OpenFile() file name: " + _FileName);
            AppUtils.LogSession("Begin OpenFile() file name: " + _FileName);

            ReleaseProject();

            // The path is recorded and added to the recent files list before reading, so a file
            // that then fails to open still appears there.
            _LastFilePath = Path.GetFullPath(_FileName);
            AddToMostRecentFiles(_FileName);

            AppSettingsMgr.DeRegisterDataModules();
            // The global context stays null while the file is read.
            BlastContext.Context = null;

            // The finally block restores the cursor on every path, including the early returns in
            // the catch blocks.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                frmRowCheckView.ResetErrorSampling();
                SPHoleViewObj.ResetErrorSampling();
                SPSummaryBlock.ResetErrorSampling();
                SPTieLegend.ResetErrorSampling();

                _Project = new SPBlast();
                _Project.DataFileMgr.Filename = _FileName;
                try
                {
                    _Project.ReadFile(true, true);
                }
                catch (FileSavedByAMoreRecentVersionException vEx)
                {
                    // Each catch below leaves the form with no project: it sets _Project to null,
                    // refreshes the enabled state, logs the end of the open, shows an error and
                    // returns.
                    AppUtils.LogError(String.Format("File could not be opened because it was saved in a more recent version ({0}).", vEx.VersionThatSavedFile));
                    _Project = null;
                    UpdateEnableState();
                    AppUtils.LogInfo("End OpenFile() file name: " + _FileName);
                    AppUtils.LogSession("End OpenFile() file name: " + _FileName);
                    XtraMessageBox.Show(this, vEx.Message, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (ReflectionTypeLoadException loadException)
                {
                    // This is quite likely to be triggered by the Completion Report assembly not
                    // being delay signed, so that it can be loaded from sandboxed ISPlus.
                    StringBuilder message = new StringBuilder();
                    foreach (Exception loaderException in loadException.LoaderExceptions)
                    {
                        message.AppendLine(loaderException.Message);
                        if (loaderException is FileNotFoundException fnfException)
                        {
                            if (!string.IsNullOrEmpty(fnfException.FusionLog))
                            {
                                message.AppendLine("Fusion Log:");
                                message.AppendLine(fnfException.FusionLog);
                            }
                        }
                        message.AppendLine();
                    }
                    AppUtils.LogError(message.ToString());
                    _Project = null;
                    UpdateEnableState();
                    AppUtils.LogInfo("End OpenFile() file name: " + _FileName);
                    AppUtils.LogSession("End OpenFile() file name: " + _FileName);
                    MessageBox.Show(StrResources.stLoaderExceptionErrorOpenFile);
                    return;
                }
                catch (Exception ex)
                {
                    AppUtils.LogError(ex.ToString());
                    // The version is taken before _Project is cleared, from whatever part of the
                    // header had been read when the exception was thrown.
                    string appVersion = _Project.FileHeader?.ApplicationVersion;
                    _Project = null;
                    UpdateEnableState();
                    AppUtils.LogInfo("End OpenFile() file name: " + _FileName);
                    AppUtils.LogSession("End OpenFile() file name: " + _FileName);

                    if (string.IsNullOrEmpty(appVersion))
                    {
                        XtraMessageBox.Show(this, StrResources.stOpenError, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        // Example: a header version "5.2.0" against product version "5.1.3" is
                        // newer, so the message naming the file's version is shown. Any equal or
                        // older version gets the generic open error.
                        Version fileVersion = new Version(appVersion);
                        Version appVer = new Version(Application.ProductVersion);
                        if (fileVersion > appVer)
                        {
                            XtraMessageBox.Show(this, String.Format(StrResources.stOpenError2, fileVersion), StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            XtraMessageBox.Show(this, StrResources.stOpenError, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                //File is read only
                if (_Project.DataFileMgr.ReadOnly && !_Project.OldFileFormat)
                {
                    // This is only a warning for read-only files not in the old format; opening
                    // goes on.
                    XtraMessageBox.Show(this, StrResources.stFileReadonly);
                }

                OldHoleLoadingRules OldRulesCheck = _Project.SPDesignData.LoadingRules as OldHoleLoadingRules;
                // A nonzero result from RulesAjusted marks the project dirty, so CheckSave will
                // prompt before the next close.
                if (OldRulesCheck.RulesAjusted() != 0) // This is probably old technology. Mark it as dirty.
                    _Project.IsDirty = true;

                _Project.AttachView(frmLayerManager1);
                _Project.AttachView(glControl1);
                _Project.AttachView(ucViewCustomData2);
                _Project.AttachView(ucFilterAndSearch1);

                if (_TimingContourWindow != null)
                    _TimingContourWindow.DataOwner = _Project;

                glControl1.ToolManager = _ToolManager;

                NotificationMgr.RegisterObserver(_Project);
                AppUtils.LogInfo($"Opened project Guid: {_Project.BlastHeader.Guid} Author: {_Project.FileHeader.Author} Title: {_Project.FileHeader.Title}");
                // The project becomes the global context only after it has been read, checked and
                // attached.
                BlastContext.Context = _Project;

                _ToolManager.EntityOwner = _Project;
                _ToolManager.CurrentTool = _ToolManager.DefaultTool;

                ucISPalette1.Initialize(_Project.Resources, _Project.PickLists);
                ucViewCustomData2.Initialise(_Project, _ToolManager);
                ucFilterAndSearch1.Initialise(_Project, _ToolManager);

                // Saved hole visibility is applied only when the file carried it; otherwise the
                // manager keeps its defaults.
                if (_Project.UIDefaults.HoleVisibility != null)
                    _Project.HoleVisibilityMgr.AssignData(_Project.UIDefaults.HoleVisibility);

                // The summary block position comes from the file's user settings, where NewFile
                // and CloseFile use 0.
                _SavedSummaryBlockPosition = _Project.UserSettings.SummaryBlockPosition;
                SetFormCaption();
                SetModified();

                SetStatusSimple(String.Format(StrResources.stOpenedFile, Path.GetFileName(_FileName)));
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            // Everything from here runs only after a successful read, because each failure path
            // returns above.
            UpdateEnableState();
            if (_Project.UIDefaults.MainWindowState != null)
            {
                // The glcontrol needs to be initialised.
                glControl1.Viewport.AssignData(_Project.UIDefaults.MainWindowState);
                glControl1.ProjectionChanged();
                glControl1.SetupViewport();
            }
            else
            {
                glControl1.SetViewPlanDown();
                glControl1.ZoomAll();
            }

            glControl1.ShowAxes = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Axes);
            glControl1.ShowGrid = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid);
            glControl1.ShowGridLabels = _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GridLabels);
            // The view origin is taken from the project's coordinate origin, so positions are
            // drawn relative to it.
            glControl1.Origin.AssignData(_Project.CoordinateOrigin());
            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();

            // These three invalidation flags are cleared right after loading, before RefreshViews
            // and the combo rebuilds.
            _Project.LayerManager.DataState.Clear(SPInvalidationSet.INVLD_MATBOUNDS);
            _Project.LayerManager.DataState.Clear(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
            _Project.LayerManager.DataState.Clear(SPInvalidationSet.INVLD_STRATA_SURF);
            CheckForBMSProductSubstitution(showQuestion: true, silent: true);
            SetVolumeCalculatorMode((SPVolumeInstance.VolumeCalculationDepthType)_Project.UserSettings.VolumesCalculationMode);
            _Project.RefreshViews();
            PopulateLayerCombo();
            PopulateHorizonCombo();

            // BlastContext.Context is the same object as _Project at this point, so the radius is
            // the project's default value.
            spinTargetRadius.Value = (decimal)QuateLio.UnitsMgr.Convert(BlastContext.Context.SPDefaultValues.AutoConnectDist, UnitType.Length);
            mnuViewGrid.Down = glControl1.ShowGrid;

            String ext = Path.GetExtension(_FileName).ToUpper();
            // For .SP2 files the edit view is also zoomed to everything, after the saved viewport
            // has already been applied.
            if (ext == ".SP2")
                _ToolManager.EditView.ZoomAll();

            AppUtils.LogInfo("End OpenFile() file name: " + _FileName);
            AppUtils.LogSession("End OpenFile() file name: " + _FileName);

            SHOTPlus.Services.AnalyticsService.Instance.TrackEvent("FileOpened", GetFileInfoForAnalytics(_FileName));
            SHOTPlus.Services.AnalyticsService.Instance.TrackEvent("Settings", GetSettingsInfoForAnalytics());

            // The loading chart takes its options and strata colours from the opened project's
            // defaults.
            loadingChart1.SetOptions(_Project.SPDefaultValues.LoadingChartPrefs);
            loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
        }
        private void SaveBarLayout()
        {
            // The layout is written to memory, rewound to the start, read back as text and stored
            // under "BarLayout". Disposing the reader also closes the buffer.
            MemoryStream buffer = new MemoryStream();
            barManager1.SaveLayoutToStream(buffer);            
            buffer.Position = 0;

            using (StreamReader sr = new StreamReader(buffer))
            {
                string barLayout = sr.ReadToEnd();
                AppUtils.UserData.SetValue("BarLayout", barLayout);
            }
        }
        private void RestoreBarLayout()
        {
            // An empty value means no layout has been saved, so the restore and the bar resets
            // below are skipped.
            string barLayout = AppUtils.UserData.asString("BarLayout", "");
            if (barLayout != "")
            {
                try
                {
                    barManager1.RestoreLayoutFromStream(new MemoryStream(Encoding.UTF8.GetBytes(barLayout)));
                }
                catch (Exception)
                {
                    // Just keep going if there's an error. Probably a red herring and caused by a mismatch of options in the XML and the options on the form.
                }
                // After the restore, the main menu and status bar are reset and then locked, so
                // they cannot be collapsed, deleted, closed or customised whatever the stored
                // layout said.
                barMainMenu.Reset();
                barStatus.Reset();

                // Options are hidden after the reset, so restoring a layout cannot bring them
                // back.
                HideUnwantedOptions();

                barMainMenu.OptionsBar.AllowCollapse = false;
                barMainMenu.OptionsBar.AllowDelete = false;
                barMainMenu.OptionsBar.AllowQuickCustomization = false;
                barMainMenu.OptionsBar.DisableClose = true;
                barMainMenu.OptionsBar.DisableCustomization = true;

                barStatus.OptionsBar.AllowCollapse = false;
                barStatus.OptionsBar.AllowDelete = false;
                barStatus.OptionsBar.AllowQuickCustomization = false;
                barStatus.OptionsBar.DisableClose = true;
                barStatus.OptionsBar.DisableCustomization = true;
            }

            // The "Volume calculator" bar is removed on every call, whether or not a layout was
            // restored.
            Bar volCalcBar = barManager1.Bars.FirstOrDefault(x=>x.BarName == "Volume calculator") as Bar;
            if (volCalcBar != null)
                barManager1.Bars.RemoveAt(barManager1.Bars.IndexOf(volCalcBar));

            foreach (Bar bar in barManager1.Bars)
            {
                // Each bar's visibility is recorded only the first time it is seen and existing
                // entries are not overwritten, so repeat calls keep the first recorded state.
                if (!_BarVisibility.ContainsKey(bar))
                    _BarVisibility.Add(bar, bar.Visible);
            }

            // The dock layout is restored last, after the bars are settled.
            RestoreDockLayout();
        }
    }

}
