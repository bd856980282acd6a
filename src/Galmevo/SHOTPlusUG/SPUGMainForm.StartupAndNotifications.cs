/*
 * Handles the main form's startup, shutdown and its reactions to broadcast notifications. Load
 * registers sounds, starts a background worker, sizes the dock panels, and hooks the tool manager
 * and the OpenGL view's after-render callbacks. Shown then restores the layouts, runs the
 * agreement and usage-data dialogs, and offers recovery files. After that it opens a file from the
 * command line or from the startup dialog. Notification is the single observer entry point and
 * sends each message type, by runtime type checks, to the matching UI update. Ring view mode is
 * state shared through _RingViewItem: entering saves the outgoing ring's viewport before
 * switching, and closing saves it before clearing the field.
 */
namespace Galmevo.SHOTPlusUG
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Galmevo.SHOTPlusUG.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors.Repository;
    using QuateLio;
    using Galmevo.CommonDesign;
    using Galmevo.SPUground;
    using Galmevo.SPUground.Entities;
    using Galmevo.SPUground.Forms;
    using Galmevo.SPUground.Classes;
    using Galmevo.SPUground.Tools;
    using Galmevo.SPUground.ViewObjects;
    using Galmevo.EVLibrary;
    using Calnoza.WinForms;
    using SHOTPlus.Services;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Management;

    public partial class SPUGMainForm
    {
        /// <summary>
        /// Runs once when the form loads, before it is shown; it prepares services and controls
        /// that Shown and the notification handlers rely on later.
        /// </summary>
        private void SPUGMainForm_Load(object sender, EventArgs e)
        {
            // Skips all runtime setup when the form is opened in the designer.
            if (this.DesignMode)
                return;

            SoundManager.Initialize();
            // Each sound is keyed by its file name and loaded from the Sounds folder under the
            // executable's path.
            SoundManager.RegisterSound("Snap.WAV", AppUtils.ExePath() + @"Sounds\Snap.WAV");
            SoundManager.RegisterSound("StartTie.WAV", AppUtils.ExePath() + @"Sounds\StartTie.WAV");
            SoundManager.RegisterSound("MultiTie.WAV", AppUtils.ExePath() + @"Sounds\MultiTie.WAV");
            SoundManager.RegisterSound("EndTie.WAV", AppUtils.ExePath() + @"Sounds\EndTie.WAV");
            // Only the two Bang sounds pass the extra true argument to RegisterSound.
            SoundManager.RegisterSound("DetBang.WAV", AppUtils.ExePath() + @"Sounds\DetBang.WAV", true);
            SoundManager.RegisterSound("HoleBang.WAV", AppUtils.ExePath() + @"Sounds\HoleBang.WAV", true);
            AviRecorder.Initialize();

            // Starts the worker asynchronously, so Load carries on while it runs.
            backgroundWorker1.RunWorkerAsync();

            ucISPalette1.ucISPaletteSizeChanged += new ucISPaletteSizeChangedDelegate(this.ISPalette_SizeChanged);
            // Floating palette size is one button plus fixed margins plus the caption bar; for
            // example a 40x30 button and a 23-pixel caption give 48 by 58.
            dockISPalette.OriginalSize = new System.Drawing.Size(ucISPalette1.ButtonWidth + 2 + 6, ucISPalette1.ButtonHeight + 2 + 3 + SystemInformation.CaptionHeight);
            dockRingViewControls.OriginalSize = new Size(525, 70);
            // Panel height is the EBS tool's height plus the dock header height.
            dockEBSControls.OriginalSize = new Size(704, this.ucEBSTool1.Height + DOCK_PANEL_HEADER_HEIGHT);

            // Registering the tool manager lets it receive the same broadcast messages this form
            // handles.
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl1;
            _ToolManager._BarManager = this.barManager1;
            this.glControl1.MinimumZoomSize = 10.0f;
            // Display preferences are read from user data, and each defaults to true when no value
            // is stored.
            this.glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground", true);
            this.glControl1.ShowGrid = AppUtils.UserData.asBool("General/ShowGrid", true);
            this.glControl1.GridMode = EVGridMode.Three;
            this.glControl1.GridObject.GridDimension = EVGridDimension.Three;
            AppUtils.Full3DRotate = AppUtils.UserData.asBool("General/Full3DRotate", true);
            // Four render callbacks are attached here; each draws its overlay after the view
            // renders.
            glControl1.AfterRender += AfterRender;
            glControl1.AfterRender += AfterRender_HoleLegend;
            glControl1.AfterRender += AfterRender_HoleColorLegend;
            glControl1.AfterRender += AfterRender_ExplColorLegend;

            ucRingViewControls1.GlControl = glControl1;

            // Stores this form as the parent for taskbar notifications.
            _TaskbarNotifierParent = this;
        }

        /// <summary>
        /// Runs after the form is first displayed, so the dialogs opened here appear over a visible
        /// main window.
        /// </summary>
        private void SPUGMainForm_Shown(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;

            // Restores the saved window size and position.
            _UIPrefs.RememberForm(UIPrefsFormResize.RestoreSizeAndMove);

            glControl1.TextureProvider = new SPHoleBitmaps(glControl1);

            glControl1.UniqueID = "MAIN_WINDOW";

            bool loadedViaRecovery = false;

            // Any argument longer than one character that starts with '/' or '-' becomes a switch
            // without its prefix, so "-debug" becomes "debug". Every other non-empty argument,
            // including a lone "-", is kept in cmdList as a possible file name.
            List<string> cmdSwitches = new List<string>();
            var cmdList = new List<string>();
            foreach (string cmd in AppUtils.CmdLineParams)
            {
                if (cmd.Length > 1)
                {
                    if (cmd[0] == '/' || cmd[0] == '-')
                    {
                        cmdSwitches.Add(cmd.Substring(1));
                        continue;
                    }
                }
                if (!String.IsNullOrEmpty(cmd))
                    cmdList.Add(cmd);
            }

            // The ring view controls need the tool manager before the tools are set up and their
            // states refreshed.
            ucRingViewControls1.ToolManager = _ToolManager;
            SetAllTools();
            _ToolManager.SetStates();
            HideUnwantedOptions();

            // Saves the default bar layout to a temporary file before RestoreBarLayout applies the
            // user's layout, so the defaults stay available; FormClosing deletes this file.
            _LayoutDefaultsRestore = Path.GetTempFileName();
            // Forces the bar manager to build its bars so the saved layout holds every item.
            barManager1.ForceInitialize();
            barManager1.SaveLayoutToXml(_LayoutDefaultsRestore);
            barManager1.RestoreLayoutFromXml(_LayoutDefaultsRestore);
            RestoreBarLayout();
            
            // The restore-layout item is always made visible and is added to the Help menu only if
            // it is missing, which prevents a duplicate entry.
            mnuHelpRestoreUILayout.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            if (!mnuHelp.ContainsItem(mnuHelpRestoreUILayout))
                mnuHelp.AddItem(mnuHelpRestoreUILayout);

            RestoreDockLayout();
            // If the agreement dialog returns false, the form is asked to close.
            if (!frmEULA.Execute(this))
            {
                Close();
            }

            bool sendErrorReports = frmCEIP.Execute(this);

            // Enabled follows the user's choice in the usage-data dialog.
            AnalyticsService.Instance.Enabled = sendErrorReports;
            AnalyticsService.Instance.UserID = Program.GetApplicationInsightsUserId();
            // A session is logged and system info tracked only when the user agreed to send usage
            // data.
            if (AnalyticsService.Instance.Enabled)
            {
                AppUtils.LogInfo("Begin Application Insights Session: " + AnalyticsService.Instance.SessionID);
                AppUtils.LogSession("Begin Application Insights Session: " + AnalyticsService.Instance.SessionID);
                AnalyticsService.Instance.TrackSystemInfo();
            }
            TrackUpdates();

            // Recovery is offered only when CountProcesses returns 1.
            if (CountProcesses() == 1)
            {
                var fileList = DataFileMgr.CheckForRecovery();
                // Goes through the recovery files in order. Yes opens the first one and stops. No
                // deletes it and moves on to the next. Cancel stops and leaves the rest in place.
                // With three files, answering No and then Yes discards the first, opens the second
                // and leaves the third.
                while (fileList.Count > 0)
                {
                    var res = MessageBoxEnh.Show(
                        String.Format(Properties.strResources.stRecoverFile, Path.GetFileName(fileList[0])),
                        Properties.strResources.stRecoverCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        // Sets the file to open, then clears the name and marks the project dirty,
                        // so the loaded data counts as unsaved work and is no longer tied to the
                        // recovery file's path.
                        _FileName = fileList[0];
                        OpenFile();
                        _FileName = "";
                        _Project.DataFileMgr.Filename = "";
                        _Project.IsDirty = true;
                        SetModified();
                        DataFileMgr.RemoveRecoveryFile(fileList[0]);
                        loadedViaRecovery = true;
                        break;
                    }
                    if (res == DialogResult.No)
                    {
                        DataFileMgr.RemoveRecoveryFile(fileList[0]);
                        fileList.RemoveAt(0);
                        continue;
                    }
                    break;
                }
            }

            if (!loadedViaRecovery)
            {
                // With no arguments, or with a literal %1 (the shell placeholder left unexpanded),
                // the startup dialog may be shown instead.
                if (cmdList.Count == 0 || cmdList[0] == "%1")
                {
                    if (AppUtils.UserData.asBool("General/ShowProgramStartup", true))
                    {
                        // The dialog returns an empty string for nothing, "<new>" for a new
                        // project, or a path to open.
                        _FileName = frmProgramStartup.ExecuteDialog();
                        if (_FileName != "")
                        {
                            if (_FileName == "<new>")
                                NewFile();
                            else
                                OpenFile();
                        }
                    }
                }
                else
                {
                    // With two or more arguments the second one is used, so ["a", "b.suz"] opens
                    // b.suz.
                    if (cmdList.Count < 2)
                        _FileName = cmdList[0];
                    else
                        _FileName = cmdList[1];
                    // Only a .suz extension opens, compared case-insensitively, so "X.SUZ"
                    // qualifies; any other name is cleared.
                    if (Path.GetExtension(_FileName).ToLower() == ".suz".ToLower())
                        OpenFile();
                    else
                        _FileName = "";
                }
            }

            // Refreshes menu and toolbar states for whatever project was loaded, or for none.
            UpdateEnableState();
        }

        /// <summary>
        /// A CheckSave result of zero or less cancels the close; the teardown below runs only when
        /// the close goes ahead.
        /// </summary>
        private void SPUGMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = CheckSave() <= 0;
            if (e.Cancel)
                return;

            // Sets the flag before teardown so other handlers can tell that the form is closing.
            _FormClosing = true;
            glControl1.AfterRender -= AfterRender;
            glControl1.AfterRender -= AfterRender_HoleLegend;
            glControl1.AfterRender -= AfterRender_HoleColorLegend;

            SaveUserPreferences();

            AppUtils.LogInfo("End session");

            _UIPrefs.Save();

            // Unregisters this form and then shuts down the notification manager.
            NotificationMgr.UnRegisterObserver(this);
            NotificationMgr.ShutDown();
            OpenGLTestConsole.Finish();

            // Deletes the temporary default-layout file; any exception is swallowed so a failed
            // delete cannot block closing.
            try
            {
                if (_LayoutDefaultsRestore != "" && File.Exists(_LayoutDefaultsRestore))
                    File.Delete(_LayoutDefaultsRestore);
            }
            catch { }

        }


        #region Notification Observer

        /// <summary>
        /// Sends each message to its handler by checking its type in order, and only the first
        /// matching branch runs. A message whose type matches none of the checks is ignored, and a
        /// few types have empty branches and are taken in without any action.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyMouseRealCoords)
            {
                NotifyMouseRealCoords msg = anObject as NotifyMouseRealCoords;
                SetCoordinates(msg.X, msg.Y, msg.Z);
            }
            else if (anObject is NotificationInformError)
            {
                NotificationInformError msg = anObject as NotificationInformError;
                // Shows the error text as a notification with the localized error caption.
                ShowNotification(Galmevo.SHOTPlusUG.Properties.strResources.stError, msg.InformMessage);
            }
            else if (anObject is NotificationFloatingWindow)
            {
                ucFloatingWindowManager1.DataUpdated();
            }
            else if (anObject is NotifyLayersUpdated)
            {
                PopulateLayerCombo();
            }
            else if (anObject is NotifyOwnerRefreshed)
            {
                UpdateEnableState();
            }
            else if (anObject is NotifyPreferencesUpdated)
            {
                // Applying new preferences rereads the project's preferences (if a project is
                // loaded), updates the background and grid, pumps pending messages, and then
                // forces a redraw. The fire delay keeps its current value when no preference is
                // stored.
                if (this._Project != null)
                    this._Project.DataFileMgr.ReadPreferences();
                this.glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground", true);
                this.glControl1.GridObject.GridDimension = this.glControl1.GridObject.GridDimension;
                Application.DoEvents();
                glControl1.Invalidate();
                glControl1.Refresh();
                RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", RepositoryItem.EditValueChangedFiringDelay);
                AppUtils.Full3DRotate = AppUtils.UserData.asBool("General/Full3DRotate", true);
            }
            else if (anObject is NotifyImmediateRefreshGLControl)
            {
                // Refreshes the control named in the message, or the main view when none is given.
                if ((anObject as NotifyImmediateRefreshGLControl)._glControl != null)
                    (anObject as NotifyImmediateRefreshGLControl)._glControl.RefreshViewImmediate();
                else
                    glControl1.RefreshViewImmediate();
            }
            else if (anObject is NotifyMouseOverHole)
            {
                NotifyMouseOverHole msg = anObject as NotifyMouseOverHole;
                // The loading chart changes only while the EBS hole view is visible and the
                // hovered hole differs from the one shown, so moving over the same hole does not
                // redraw it.
                if (dockEBSHoleView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
                {
                    if (loadingChart1.GetHoleData() != msg._Hole)
                    {
                        loadingChart1.Loading = msg._Hole;
                        loadingChart1.Refresh();
                    }
                }
            }
            else if (anObject is NotifyEBSToolState)
            {
                NotifyEBSToolState msg = anObject as NotifyEBSToolState;
                if (msg._State)
                    dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                else
                    dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
            else if (anObject is QuateLio.NotificationStatusProgress)
            {
                QuateLio.NotificationStatusProgress msg = anObject as QuateLio.NotificationStatusProgress;
                // A null status or a negative progress is skipped, so one message can update just
                // the status, just the progress, or both.
                if (msg._Status != null)
                    SetStatus(msg._Status);
                if (msg._Progess >= 0)
                    SetProgress(msg._Progess);
            }
            else if (anObject is NotifyProjectRefreshViews)
            {
                if (this._Project != null)
                    this._Project.RefreshViews();
            }
            else if (anObject is NotificationSnapToGrid)
            {
                NotificationSnapToGrid msg = anObject as NotificationSnapToGrid;
                glControl1.SnapToGrid = msg._NewState;
            }
            else if (anObject is NotifyToolChanged)
            {
                NotifyToolChanged msg = anObject as NotifyToolChanged;
                // Reacts only to tool changes from this form's own tool manager. Drawing tools
                // switch the layer combo to layer 33, text to layer 7 and measurement to layer 34;
                // each layer is made visible first so it is present in the combo list before the
                // lookup.
                if (msg._ToolManager == _ToolManager)
                {
                    BaseTool tool = msg._NewTool;
                    if (tool is SimpleLineTool || tool is CircleTool || tool is PointTool || tool is PolylineTool)
                    {
                        MakeLayerVisibleAndDefault(33);
                        barLayerCombo.EditValue = ListItemHelperBase<string, Galmevo.EVLibrary.ILayer>.FindHelperInList(repositoryItemComboLayers.Items,
                            _Project.LayerManager.LayerByID(33));
                    }
                    else if (tool is SimpleTextTool)
                    {
                        MakeLayerVisibleAndDefault(7);
                        barLayerCombo.EditValue = ListItemHelperBase<string, Galmevo.EVLibrary.ILayer>.FindHelperInList(repositoryItemComboLayers.Items,
                            _Project.LayerManager.LayerByID(7));
                    }
                    else if (tool is MeasurementTool)
                    {
                        MakeLayerVisibleAndDefault(34);
                        barLayerCombo.EditValue = ListItemHelperBase<string, Galmevo.EVLibrary.ILayer>.FindHelperInList(repositoryItemComboLayers.Items,
                            _Project.LayerManager.LayerByID(34));
                    }
                }
            }
            else if (anObject is NotifyViewToolChanged)
            {
                NotifyViewToolChanged msg = anObject as NotifyViewToolChanged;
                if (msg._ToolManager == _ToolManager)
                {
                    BaseTool tool = msg._NewTool;
                    // Rotate and north tools leave ring view with viewChanged false, so the
                    // current viewport is saved to the ring.
                    if (tool is EVRotate3DTool || tool is EVNorthTool)
                    {
                        CloseRingViewMode(false);
                    }
                }
            }
            else if (anObject is NotifyActionToolChanged)
            {
                NotifyActionToolChanged msg = anObject as NotifyActionToolChanged;
                if (msg._ToolManager == _ToolManager)
                {
                    BaseTool tool = msg._NewTool;
                    // Zoom-all, undo-zoom and rotate-views leave ring view with viewChanged true,
                    // so the view from before the action is saved instead.
                    if (tool is EVZoomAllTool || tool is EVUndoZoomTool || tool is EVRotateViewsTool)
                    {
                        CloseRingViewMode(true);
                    }
                }
            }
            else if (anObject is NotifyHoleVisibilityChanged)
            {
            }
            else if (anObject is NotificationSelectionChanged)
            {
            }
            else if (anObject is NotificationUndoStateChanged)
            {
                UndoStateChanged();
            }
            else if (anObject is NotificationProjectChanged)
            {
                UpdateEnableState();
            }
            else if (anObject is NotificationEnterMode)
            {
                NotificationEnterMode msg = anObject as NotificationEnterMode;
                // Only the "RingView" mode string is handled; the target is passed on as an
                // IRingViewable.
                if (msg._Mode == "RingView")
                {
                    EnterRingViewMode(msg._Target as IRingViewable, false);
                }
            }
            else if (anObject is NotificationExitMode)
            {
                NotificationExitMode msg = anObject as NotificationExitMode;
                if (msg._Mode == "RingView")
                {
                    CloseRingViewMode(false);
                }
            }
            else if (anObject is NotificationRingViewIncrement)
            {
                NotificationRingViewIncrement msg = anObject as NotificationRingViewIncrement;
                // Steps to the next ring, and leaves ring view when there is none; the return then
                // exits Notification.
                SPUGBasePlane nextRing = _Project.RingManager.NextRing(_RingViewItem as SPUGBasePlane);
                if (nextRing == null)
                {
                    CloseRingViewMode(false);
                    return;
                }
                EnterRingViewMode(nextRing, false);
            }
            else if (anObject is NotificationRingViewDecrement)
            {
                NotificationRingViewDecrement msg = anObject as NotificationRingViewDecrement;
                // Steps to the previous ring, and leaves ring view when there is none.
                SPUGBasePlane nextRing = _Project.RingManager.PrevRing(_RingViewItem as SPUGBasePlane);
                if (nextRing == null)
                {
                    CloseRingViewMode(false);
                    return;
                }
                EnterRingViewMode(nextRing, false);
            }
            else if (anObject is NotificationReverseView)
            {
                NotificationReverseView msg = anObject as NotificationReverseView;

                // Reverses all ring views first when requested, then toggles the current ring's
                // direction.
                if (msg._ReverseAll)
                    _Project.ReverseRingViews(_RingViewItem);

                if (_RingViewItem != null)
                {
                    // Toggles the direction, applies the changed viewport, redraws the selection,
                    // and then syncs the direction control and the trackbar limits to the new
                    // view.
                    _RingViewItem.ToggleViewDirection(glControl1.Viewport);
                    glControl1.SetViewState(glControl1.Viewport);
                    _Project.Invalidate(SPInvalidationSet.INVLD_SELECTION);
                    glControl1.Update(SPInvalidationSet.INVLD_SELECTION);
                    glControl1.RefreshView();
                    ResetRingViewDirection(glControl1.Viewport);
                    ResetRingViewTrackbar();
                }
            }
            else if (anObject is NotificationRingViewOnlyCurrent)
            {
                if (_RingViewItem != null && _Project != null)
                {
                    // Copies the current-only checkbox to the project and re-enters the same ring
                    // without closing tools, so the view is rebuilt with the new setting.
                    _Project.ShowCurrentRingOnly = ucRingViewControls1.ShowCurrentOnly;
                    EnterRingViewMode(_RingViewItem, false);
                    _Project.Invalidate(SPInvalidationSet.INVLD_SELECTION);
                    glControl1.Update(SPInvalidationSet.INVLD_LAYERS);
                    glControl1.RefreshView();
                }
            }
            else if (anObject is NotificationSaveView)
            {
                NotificationSaveView msg = anObject as NotificationSaveView;
                SPUGBasePlane ring = _RingViewItem as SPUGBasePlane;
                if (ring != null)
                {
                    EVOpenGLControl glc = _ToolManager.EditView as EVOpenGLControl;
                    if (glc != null)
                    {
                        // The view id must be numeric text, because int.Parse throws a
                        // FormatException otherwise.
                        ring.SaveRingView(glc.Viewport, int.Parse(msg._ViewId));
                    }
                }
            }
            else if (anObject is NotificationRestoreView)
            {
                NotificationRestoreView msg = anObject as NotificationRestoreView;
                SPUGBasePlane ring = _RingViewItem as SPUGBasePlane;
                if (ring != null)
                {
                    EVOpenGLControl glc = _ToolManager.EditView as EVOpenGLControl;
                    if (glc != null)
                    {
                        int viewID = int.Parse(msg._ViewId);
                        // View 0 resets the ring's stored view before it is fetched.
                        if (viewID == 0)
                        {
                            ring.ResetRingView();
                        }
                        EVOpenGLControlState vp = ring.GetRingView(viewID);
                        if (vp != null)
                        {
                            glc.SetViewState(vp);
                            glc.SetMouseRefPoint(vp.WorldCentre);
                            _Project.Invalidate(SPInvalidationSet.INVLD_SELECTION);
                            glc.Update(SPInvalidationSet.INVLD_SELECTION);
                            glc.RefreshView();
                        }
                        // The trackbar is reset even when no view was found, but the direction
                        // control updates only when a view exists.
                        ResetRingViewTrackbar();
                        if (vp != null)
                            ResetRingViewDirection(vp);
                    }
                }
            }
            else if (anObject is NotificationFindHolesRequest)
            {
                FindHoles((anObject as NotificationFindHolesRequest)._Type);
            }

        }

        /// <summary>
        /// Acts only when the layer is missing from the combo list: it makes the layer visible,
        /// updates the layer manager and refills the combo so the layer appears. The caller then
        /// selects it.
        /// </summary>
        private void MakeLayerVisibleAndDefault(int id)
        {
            if (ListItemHelperBase<string, Galmevo.EVLibrary.ILayer>.FindHelperInList(repositoryItemComboLayers.Items,
                _Project.LayerManager.LayerByID(id)) == null)
            {
                _Project.LayerManager.LayerByID(id).Visible = true;
                _Project.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
                _Project.LayerManager.Update();
                this.PopulateLayerCombo();
            }

        }

        /// <summary>
        /// Saves the outgoing ring's viewport, then points every consumer (view, project, ring
        /// manager, controls) at the new item. A plan or other non-ring item leaves FocussedRing
        /// null, and FocussedPlan is set only for plans. The single grid and limited zoom are
        /// applied even when ring is null.
        /// </summary>
        private void EnterRingViewMode(IRingViewable ring, bool closeTools = true)
        {
            SPUGBasePlane oldring = _RingViewItem as SPUGBasePlane;
            if (oldring != null)
            {
                EVOpenGLControl glc = _ToolManager.EditView as EVOpenGLControl;
                if (glc != null)
                {
                    oldring.SaveRingView(glc.Viewport);
                }
            }

            SPUGBasePlane ring2 = ring as SPUGBasePlane;
            _RingViewItem = ring;
            glControl1.FocussedObject = ring2;
            _Project.FocussedRing = ring2;
            _Project.FocussedPlan = ring as SPUGPlanClass;
            ucRingManager1.SelectedRing = ring;
            ucRingViewControls1.SelectedRing = ring;

            if (_RingViewItem != null)
            {
                if (closeTools)
                    _ToolManager.CloseAllTools();

                if (ring2 != null)
                    ring2.Visible = true;

                // The view state returned here is used without a null check, both to set the
                // viewport and to set the direction control below.
                EVOpenGLControlState vp = ring.GetRingView();
                EVOpenGLControl glc = _ToolManager.EditView as EVOpenGLControl;
                if (glc != null)
                {
                    glc.SetViewState(vp);
                    glc.SetMouseRefPoint(vp.WorldCentre);
                }

                dockRingViewControls.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                ResetRingViewTrackbar();
                ResetRingViewDirection(vp);
            }

            glControl1.GridMode = EVGridMode.One;
            glControl1.Zoomable = ZoomMode.RatioOnly | ZoomMode.KeepWithinRange;
            UpdateEnableState();
        }

        /// <summary>
        /// Focus, the current-only flags and normal zoom are reset before the _RingViewItem check,
        /// so they are cleared even when no ring is being viewed. The viewport is saved only when
        /// an item is active. viewChanged picks LastViewState, the view before an action tool
        /// changed it, instead of the current viewport.
        /// </summary>
        private void CloseRingViewMode(bool viewChanged)
        {
            glControl1.FocussedObject = null;
            if (_Project != null)
            {
                _Project.FocussedRing = null;
                _Project.FocussedPlan = null;
                _Project.ShowCurrentRingOnly = false;
            }
            if (ucRingViewControls1 != null)
            {
                ucRingViewControls1.ShowCurrentOnly = false;
            }
            glControl1.Zoomable = ZoomMode.Normal;
            if (_RingViewItem == null)
                return;

            EVOpenGLControl glc = _ToolManager.EditView as EVOpenGLControl;
            if (glc != null)
            {
                if (viewChanged)
                {
                    if (glc.LastViewState != null)
                    {
                        SPUGBasePlane oring = _RingViewItem as SPUGBasePlane;
                        if (oring != null)
                        {
                            oring.SaveRingView(glc.LastViewState);
                        }
                    }
                }
                else
                {
                    SPUGBasePlane ring = _RingViewItem as SPUGBasePlane;
                    if (ring != null)
                    {
                        ring.SaveRingView(glc.Viewport);
                    }
                }
            }
            _RingViewItem = null;

            // Drops the EBS lead-in tool, so it does not stay active outside ring view.
            if (_ToolManager.CurrentTool is SPUGEbsLeadinTool)
                _ToolManager.CurrentTool = null;

            // Clears clip planes and hides the ring controls, then restores the three-plane grid
            // and redraws.
            glControl1.ResetClipPlanes();
            UpdateEnableState();

            dockRingViewControls.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;

            glControl1.GridMode = EVGridMode.Three;
            _Project.Invalidate(SPInvalidationSet.INVLD_SELECTION);
            glControl1.Update(SPInvalidationSet.INVLD_LAYERS);
            glControl1.RefreshView();
        }

        /// <summary>
        /// Sets the trackbar range to the clip-space Z of every hole's collar and toe, widened by
        /// 0.5 on each side. Values from -0.2 to 0.3 give limits of -0.7 to 0.8, and a ring with no
        /// holes gets -0.5 to 0.5. Plans and sections use the default limits.
        /// </summary>
        private void ResetRingViewTrackbar()
        {
            if (ucRingViewControls1 == null)
                return;
            SPUGBasePlane ring = _RingViewItem as SPUGBasePlane;
            if (ring != null)
            {
                if (ring.Holes.Count == 0)
                {
                    ucRingViewControls1.ResetTrackbarLimits(-0.5, 0.5);
                    return;
                }
                double mn = double.MaxValue;
                double mx = double.MinValue;
                foreach (SPUGHole h in ring.Holes)
                {
                    double z = glControl1.WorldToClipZ(h.Coords);
                    mn = Math.Min(mn, z);
                    mx = Math.Max(mx, z);
                    z = glControl1.WorldToClipZ(h.ToePt);
                    mn = Math.Min(mn, z);
                    mx = Math.Max(mx, z);
                }
                ucRingViewControls1.ResetTrackbarLimits(mn - 0.5, mx + 0.5);
            }
            else
            {
                SPUGPlanClass plan = _RingViewItem as SPUGPlanClass;
                if (plan != null)
                {
                    ucRingViewControls1.ResetTrackbarLimits();
                }
                else
                {
                    SectionClass section = _RingViewItem as SectionClass;
                    if (section != null)
                    {
                        ucRingViewControls1.ResetTrackbarLimits();
                    }
                }
            }
        }

        /// <summary>
        /// Points the direction control along the viewport's eye line.
        /// </summary>
        private void ResetRingViewDirection(EVOpenGLControlState viewport)
        {
            ucRingViewControls1.SetRingViewDirection(T3DVector.FromVector3(viewport.EyeLine));
        }

        /// <summary>
        /// Resizes the palette only while it floats, to its needed size plus the caption height; a
        /// docked palette keeps its size.
        /// </summary>
        private void ISPalette_SizeChanged()
        {
            if (dockISPalette.Dock == DockingStyle.Float)
                dockISPalette.FloatSize = new Size(ucISPalette1.NecessaryWidth(), ucISPalette1.NecessaryHeight() + SystemInformation.CaptionHeight);

        }
        #endregion

        /// <summary>
        /// Returns true when there is no tool manager, and otherwise the tool manager's own result.
        /// </summary>
        private bool FinishAllEdits()
        {
            if (_ToolManager == null)
                return true;
            return _ToolManager.FinishAllEdits();
        }
    }
}
