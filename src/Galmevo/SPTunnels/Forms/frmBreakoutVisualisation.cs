/*
 * Plays back a blast's breakout events one step at a time over an OpenGL plan of its holes, in a
 * floating window that hides rather than closes when the user closes it. Events come from the data
 * owner's breakout calculation. AfterRender draws each event's polygon up to the index _NextEvent,
 * coloured by delay number. The timer, the VCR buttons, the space bar and the track bar all move
 * that index, then call VisualiseTo to post the current event's time, sync the slider and redraw,
 * and UpdateEnableState to set the buttons and the timer. The form is also the GL control's entity
 * owner, supplying hole timing view objects, and it stays registered for notifications until a
 * forced or system close.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using C5;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPCommon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmBreakoutVisualisation: DevExpress.XtraEditors.XtraForm, IFloatingWindow, IEntityOwner, INotifyObserver, IFormTranslationCheck
    {
        #region private data
        /// <summary>
        /// Set through DataOwner before the form is shown, because Shown dereferences _Blast
        /// straight away; ZoomAll, ViewObjects, CoordinateOrigin and FormClosing all read it.
        /// </summary>
        private SPBaseBlast _DataOwner;
        private SPTBlast _Blast { get { return _DataOwner as SPTBlast; } }
        
        /// <summary>
        /// Re-read on every access, so recalculating timing replaces the list seen by playback.
        /// Both this and _Blast need a data owner that is an SPTBlast; otherwise _Blast is null.
        /// </summary>
        private List<BreakoutEvent> _FiringEvents { get { return _Blast.BreakoutCalculation.Events; } }
        /// <summary>
        /// Set only by ForceClose; FormClosing reads it to choose between hiding and really
        /// closing.
        /// </summary>
        private bool _ForcedClose;
		/// <summary>
		/// Set by the GL control's Load handler and not cleared in this code; Paint and Resize do
		/// nothing until it is true.
		/// </summary>
		private bool _FormLoaded;

        /// <summary>
        /// Set while the code moves the track bar, so repositoryItemTrackBar1_EditValueChanging
        /// does not treat that move as a user seek.
        /// </summary>
        private bool _ManualProgressChange;
        /// <summary>
        /// Copied from SoundManager.UseSound on Load. The two sound buttons change only this field,
        /// so muting here does not change the global setting.
        /// </summary>
        private bool _UseSound;
        /// <summary>
        /// Source view for the copy-view-settings button; while it is null that button does
        /// nothing.
        /// </summary>
        public EVOpenGLControl _ParentWindow;

        /// <summary>
        /// True from Play until Pause, Back to Start, Forward, the space bar or reaching the end
        /// clears it; UpdateEnableState reads it to decide whether the timer runs.
        /// </summary>
        private bool _Playing;
        /// <summary>
        /// Index of the event drawn grey as the current one. Events below it are drawn in delay
        /// colours. It equals _FiringEvents.Count once playback has passed the last event.
        /// </summary>
        private int _NextEvent;
        /// <summary>
        /// Interval is 500 ms, so playback advances about two events a second, plus redraw time,
        /// because the tick handler stops the timer while it works.
        /// </summary>
        private Timer timer1;
        private BarManager barManager1;
        private Bar bar1;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem mnuMainPrint;
        private BarButtonItem mnuMainCopy;
        private BarButtonItem mnuZoomAllTool;
        private BarButtonItem mnuMainRotateNorth;

        private EVOpenGLControl glControl;
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private PopupMenu popupMenuTools;
        private BarButtonItem mnuPopupCloseTool;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarButtonItem mnuVCRBackToStart;
        private BarButtonItem mnuVCRPause;
        private BarButtonItem mnuVCRPlay;
        private BarButtonItem mnuVCRForwardToEnd;
        private BarEditItem mnuMainTrackBar;
        private RepositoryItemTrackBar repositoryItemTrackBar1;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private System.ComponentModel.IContainer components;
        private BarButtonItem mnuMainSoundOn;
        private BarButtonItem mnuMainSoundOff;
        /// <summary>
        /// Nine delay colours indexed modulo 9 in AfterRender, so delay numbers wrap: delay 10 uses
        /// index 1 (yellow), the same as delay 1.
        /// </summary>
        private readonly Color[] _SPInholeColors = new Color[] { Color.FromArgb(128, 128, 0), Color.Yellow, Color.Red, Color.FromArgb(0, 128, 255), Color.FromArgb(255, 128, 0), Color.FromArgb(254, 239, 180), Color.FromArgb(202, 202, 36), Color.FromArgb(128, 255, 0), Color.FromArgb(190, 241, 171) };
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        private BarEditItem barVisualiseAtCollar;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private BarEditItem barShowCollarsOnly;
        private RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarButtonItem mnuMain3DRotate;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private BarButtonItem mnuMainNullTool;
        private BarButtonItem mnuZoomInTool;
        private BarButtonItem mnuZoomOutTool;
        private BarButtonItem mnuViewResetOrientation;
        private BarButtonItem mnuUndoZoomTool;
        private BarButtonItem mnuMainCopyViewSetting;
        private BarButtonItem mnuViewPlanView;
        /// <summary>
        /// Loaded from user data on Load and written back on every toggle of its checkbox.
        /// </summary>
        private bool _VisualiseAtCollar;
        /// <summary>
        /// Chooses the branch in ViewObjects; loaded on Load (default true) and saved on every
        /// close, including a close that only hides.
        /// </summary>
        private bool _ShowCollarsOnly = true;
        private BarButtonItem mnuPanTool;
        /// <summary>
        /// Holds only Firing, set in the constructor; it is passed to every hole's
        /// GetTimingViewObject.
        /// </summary>
        private Set<SPHoleVisibilityType> _VisibilityOptions;
        private UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Wired to the GL control, this form and the bar manager in Load, but its tools are added
        /// only in Shown by SetAllTools.
        /// </summary>
        private ToolManager _ToolManager = new ToolManager();
        private BarButtonItem mnuTextBigger;
        private BarButtonItem mnuTextSmaller;
        private BarButtonItem mnuZoomTool;
        private BarAndDockingController barAndDockingController1;
        private BarEditItem mnuFireCommonDelays;
        private RepositoryItemCheckEdit repositoryItemCheckEdit5;
        private DevExpress.Utils.ImageCollection imageCollection1;
        #endregion private data

        #region constructor
        public frmBreakoutVisualisation()
        {
            this.InitializeComponent();
            // The prefs manager is asked to remember size and position in Load and saves them in
            // FormClosing.
            _UIPrefs = new UserInterfacePrefsMgr(this);
            _VisibilityOptions = new Set<SPHoleVisibilityType>();
            // Hole timing view objects are requested with firing visibility only.
            _VisibilityOptions.Add(SPHoleVisibilityType.Firing);
        }
        #endregion constructor

        #region IDataOwner related methods
        [System.ComponentModel.Browsable(false)]
        public IDataView Viewer { get { return glControl; } }

        [System.ComponentModel.Browsable(false)]
        public SPBaseBlast DataOwner { get { return _DataOwner; } set { _DataOwner = value; } }

        public void InitialiseView()
        {
            // Makes this form the GL control's data owner; Load does the same, so either order of
            // calls ends with the same link.
            glControl.DataOwner = this;
        }

        /// <summary>
        /// Centres on the blast extents. The orthographic scale is set to the larger of the X and Y
        /// spans, so the whole plan fits.
        /// </summary>
        public void ZoomAll()
        {
            T3DRectPrism ext = _DataOwner.BlastExtents();
            glControl.Viewport.WorldCentre = ext.Centre();
            // The larger span wins so both axes fit: extents 200 wide by 80 deep give an
            // orthographic scale of 200.
            glControl.Viewport.OrthoScale = Math.Max(ext.XExtent, ext.YExtent);
            // The viewport is rebuilt from the new centre and scale before the mouse reference is
            // reset against it.
            glControl.SetupViewport();
            glControl.InitialiseMouseReference();
        }

        public void InvalidateView()
        {
            glControl.InvalidateView();
        }
        #endregion

        #region form events
        /// <summary>
        /// Skipped in the designer and in translation-check mode, where no blast data is attached.
        /// </summary>
        private void frmTimingCalculation_Load(object sender, EventArgs e)
        {
            if (DesignMode || _TransCheck)
                return;
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // Matched by UnRegisterObserver in FormClosing, which runs only on a forced or system
            // close.
            NotificationMgr.RegisterObserver(this);
            // Hooks the breakout polygon drawing onto every render of the GL control.
            glControl.AfterRender += this.AfterRender;
            // The tool manager and the GL control refer to each other, and the tool manager gets
            // this form as its entity owner and the bar manager for its buttons.
            glControl.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = this;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;
            this.Text = this.Caption;
            // Plan views use an orthographic projection; ZoomAll relies on OrthoScale.
            glControl.Perspective = false;
            glControl.Zoomable = ZoomMode.Full;
            glControl.DataOwner = this;
            // The collar option is read from and written to the same user-data key, so the setting
            // persists across sessions.
            _VisualiseAtCollar = AppUtils.UserData.asBool("DefaultValues/VisualizeAtCollar", false);
            barVisualiseAtCollar.EditValue = _VisualiseAtCollar;
            // In the tunnels edition the collar checkbox is hidden, but its value is still loaded
            // from user data.
            if (SPFeatures.IsTunnels) barVisualiseAtCollar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            _UseSound = SoundManager.UseSound;
            // Shows the sound button that matches the copied setting.
            SetSound();
            // The key is missing on first use, so the default of true applies.
            _ShowCollarsOnly = AppUtils.UserData.asBool("ShowCollarsOnly", true);
            barShowCollarsOnly.EditValue = _ShowCollarsOnly;
        }

        /// <summary>
        /// Texture and tool setup wait until the form is shown. Fire-common-delays is forced on
        /// each time, and timing is invalidated so the events are recalculated with that setting.
        /// </summary>
        private void frmTimingCalculation_Shown(object sender, EventArgs e)
        {
            if (DesignMode || _TransCheck)
                return;
            // WinForms raises Shown only on the first display, so hiding and reopening the form
            // does not add the tools again or force fire-common-delays back on.
            glControl.TextureProvider = new SPHoleBitmaps(glControl);
            SetAllTools();
            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
            // Enables the buttons from the event list as it is before the recalculation below.
            UpdateEnableState();
            mnuFireCommonDelays.EditValue = true;
            _Blast.BreakoutCalculation.FireCommonDelaysTogether = true;
            // Invalidating timing with the flag set makes the next calculation group common
            // delays, which replaces the event list that _FiringEvents reads.
            _Blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _Blast.RefreshViews();
        }

        /// <summary>
        /// A user close only hides the window and clears firing nodes, so it can be reopened with
        /// its state intact. Observers are unregistered only on a forced or system close; a hidden
        /// form keeps receiving notifications.
        /// </summary>
        private void frmOverviewWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Without a data owner there is nothing to save or clear.
            if (_DataOwner == null)
                return;
            // Sound and timer stop before anything else, so nothing plays or ticks while the
            // window is hidden.
            if (_UseSound)
                SoundManager.StopSound();
            timer1.Enabled = false;
            // Saved on every close, whether the form hides or really closes.
            AppUtils.UserData.SetValue("ShowCollarsOnly", _ShowCollarsOnly);

            _UIPrefs.Save();
            if (e.CloseReason == CloseReason.UserClosing && !_ForcedClose)
            {
                e.Cancel = true;
                this.Hide();
                // Clears the firing nodes on the data owner while the window is hidden.
                _DataOwner.ClearFiringNodes();
                this.Owner.Focus();
            }
            else
            {
                NotificationMgr.UnRegisterObserver(this);
                NotificationMgr.UnRegisterObserver(_ToolManager);
            }
        }
        #endregion form events

        #region private methods
        /// <summary>
        /// Registers the view tools with their buttons. The null tool is both the default and the
        /// starting tool.
        /// </summary>
        private void SetAllTools()
        {
            // The context menu is given before tools are added, so each tool can use it.
            _ToolManager.ContextMenu = popupMenuTools;
            _ToolManager.AddTool(new NullTool(mnuMainNullTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVNorthTool(mnuMainRotateNorth));
            _ToolManager.AddTool(new EVRotate3DTool(mnuMain3DRotate));
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            // Looks up the tool registered for the null button and makes it both the fallback and
            // the current tool.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuMainNullTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }
        /// <summary>
        /// Exactly one of the two sound buttons is visible at a time, and it reflects the current
        /// state.
        /// </summary>
        private void SetSound()
        {
            mnuMainSoundOn.Visibility = IsVisible(_UseSound);
            // The two buttons always get opposite visibility.
            mnuMainSoundOff.Visibility = IsVisible(!_UseSound);
        }
        /// <summary>
        /// An instantaneous node is a hole that has no misfire and a mean time in [0, 9e6). It must
        /// also have at least one non-EBS charge with zero nominal in-hole time. Every other node
        /// returns false.
        /// </summary>
        private bool NodeIsInstantaneous(BaseNode aNode)
        {
            if (!(aNode is BaseHole))
                return false;
            BaseHole hole = aNode as BaseHole;
            if (hole.Loading.ContainsMisfire()) return false;
            // Times outside this range skip the charge check and return false.
            if (aNode.MeanTime < 9e6 && aNode.MeanTime >= 0)
            {
                bool ebsStrata = SPFeatures.StrataBlasting && BlastContext.Context.SPDesignData.EBSStrataTiming;
                foreach (Galmevo.CommonDesign.Classes.ChargeInfo charge in hole.Charges)
                {
                    // Returns on the first qualifying charge; a hole with no charges returns
                    // false.
                    if (!charge.EBS && charge.NomInholeTime == 0)
                        return true;
                }
            }
            return false;
        }
        private void ClearVisualisation()
        {
            // Forces an immediate redraw, and AfterRender draws from whatever _NextEvent holds at
            // that moment.
            glControl.RefreshViewImmediate(null);
        }

        private void VisualiseTo()
        {
            // Places the sound listener at the camera, looking at the view centre with the view's
            // up vector, so sounds follow the current view.
            SoundManager.SetListener(new SoundLocation(glControl.WorldViewer.X, glControl.WorldViewer.Y, glControl.WorldViewer.Z), new SoundLocation(glControl.CentreView.X, glControl.CentreView.Y, glControl.CentreView.Z), new SoundLocation(glControl.UpVector.X, glControl.UpVector.Y, glControl.UpVector.Z));
            // Reaching the end stops playback. UpdateEnableState then leaves the timer off and
            // Play disabled.
            if(_NextEvent == _FiringEvents.Count)
                _Playing=false;
            // With no events, nothing is posted and the slider keeps its value, but the view is
            // still redrawn.
            if (_FiringEvents.Count > 0)
            {
                // No notification is posted when the index is Count, since there is no event there
                // to report.
                if (_NextEvent >= 0 && _NextEvent < _FiringEvents.Count)
                    NotificationMgr.PostNotification(new NotificationBreakoutVisualiseEvent(_FiringEvents[_NextEvent]._NominalTime));
                _ManualProgressChange = true;
                // Integer percentage of events already passed. For example, 3 of 12 gives 25, and
                // Count gives 100.
                mnuMainTrackBar.EditValue = (_NextEvent * 100 / _FiringEvents.Count);
                _ManualProgressChange = false;
            }
            // The redraw runs AfterRender, which paints events up to the updated index.
            glControl.RefreshViewImmediate(null);
        }
        /// <summary>
        /// Called after each render of the GL control; it paints the breakout polygons over the
        /// scene.
        /// </summary>
        private void AfterRender(EVOpenGLControl glControl)
        {
            // Depth testing is off so the flat breakout polygons draw over the scene regardless of
            // depth. It is turned back on afterwards so later rendering is not affected.
            GL.Disable(EnableCap.DepthTest);
            // Fill mode makes the polygons solid whatever polygon mode the scene left set.
            GL.PolygonMode(MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.PolygonMode.Fill);
            // Draws from the current event back to the first. Later events are issued first, so
            // the earliest events are painted last and end up on top.
            for (int i = _NextEvent; i >= 0; i--)
            {
                // The index can equal Count after the last step; that event is skipped, so every
                // event shows in its delay colour and none is grey.
                if (i > _FiringEvents.Count - 1)
                    continue;
                BreakoutEvent evt = _FiringEvents[i];
                if (evt._Poly == null || evt._Poly.Count == 0)
                    continue;
                Color col;
                if (i == _NextEvent)
                    col = Color.Gray;
                else if (evt._DelayNum != 0) col = _SPInholeColors[evt._DelayNum % 9];
                else col = _SPInholeColors[i % 9];
                GL.Color3(col);
                GL.Begin(PrimitiveType.Polygon);
                foreach (T3DVector v in evt._Poly)
                    GL.Vertex3(v.X - glControl.Origin.X, v.Y - glControl.Origin.Y, v.Z - glControl.Origin.Z);
                GL.End();
            }
            GL.Enable(EnableCap.DepthTest);
        }
        private BarItemVisibility IsVisible(bool b)
        {
            if (b)
                return BarItemVisibility.Always;
            return BarItemVisibility.Never;
        }
        /// <summary>
        /// Called after every change of _NextEvent or _Playing, so the buttons and the timer always
        /// match the index.
        /// </summary>
        private void UpdateEnableState()
        {
            bool evts = _FiringEvents.Count > 0;
            // With 12 events and the index at 12, Back to Start is enabled while Play, Forward and
            // the timer are off.
            mnuVCRBackToStart.Enabled = evts && _NextEvent > 0;
            mnuVCRPause.Enabled = evts && _Playing;
            // Play is offered only when stopped and not past the last event.
            mnuVCRPlay.Enabled = evts && !_Playing && _NextEvent < _FiringEvents.Count;
            mnuVCRForwardToEnd.Enabled = evts && _NextEvent < _FiringEvents.Count;
            // The timer runs only while playing with events left. This makes UpdateEnableState the
            // single place that starts or stops stepping.
            timer1.Enabled = evts && _Playing && _NextEvent < _FiringEvents.Count;
            // The slider can only be moved when there is at least one event.
            mnuMainTrackBar.Enabled = evts;
        }
        #endregion private methods

        #region event handlers
        private void mnuMainCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        /// <summary>
        /// One step per tick. The timer is stopped here and only re-enabled by UpdateEnableState
        /// while still playing and before the end, so ticks cannot pile up during a slow redraw.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            _NextEvent++;
            timer1.Enabled=false;

            VisualiseTo();
            if (_UseSound)
            {
                // The sound plays on every tick, including the one that moves past the last event.
                SoundManager.PlaySound("HoleBang.WAV");
            }
            UpdateEnableState();
        }

        /// <summary>
        /// Draws the current position first. The timer then advances from there at its interval.
        /// </summary>
        private void mnuVCRPlay_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Draws the current event before playback starts, so the first tick moves on from what
            // is already shown.
            VisualiseTo();
            _Playing=true;
            UpdateEnableState();
        }

        /// <summary>
        /// Rewinds to the first event and stops playback. The view is cleared first so later events
        /// are not left on screen.
        /// </summary>
        private void mnuVCRBackToStart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _NextEvent = 0;
            ClearVisualisation();
            VisualiseTo();
            _Playing=false;
            UpdateEnableState();
        }

        private void mnuVCRPause_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The index is kept, so Play resumes from the same event.
            _Playing=false;
            UpdateEnableState();
        }

        /// <summary>
        /// Advances one event with its sound, then leaves playback stopped.
        /// </summary>
        private void mnuVCRForwardToEnd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The button is disabled once the index reaches Count, which stops it from going
            // further.
            _NextEvent++;
            VisualiseTo();
            if (_UseSound)
            {
                SoundManager.PlaySound("HoleBang.WAV");
            }
            _Playing=false;
            UpdateEnableState();
        }

        private void evOpenGLControl1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The space bar pauses playback if it is running. Otherwise it steps forward one
            // event.
            if (e.KeyChar == ' ')
            {
                if (_Playing)
                    _Playing = false;
                else
                {
                    _NextEvent++;
                    // Unlike the Forward button, a space-bar step plays no sound.
                    VisualiseTo();
                }
                UpdateEnableState();
            }
        }

        private void repositoryItemTrackBar1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (_ManualProgressChange)
                return;
            // Converts the slider percentage back to an event index by integer division. For
            // example, 50% of 12 events gives 6, and 100% gives Count, which shows all events as
            // fired.
            int percentage = Convert.ToInt32(e.NewValue);
            // The view is cleared before redrawing because a seek can move backwards.
            ClearVisualisation();
            // The division rounds down, so small percentages of short lists map to 0.
            _NextEvent = (_FiringEvents.Count * percentage) / 100;
            // VisualiseTo writes the slider back from the index: 50% of 7 events gives index 3,
            // and the slider then shows 3 * 100 / 7 = 42.
            VisualiseTo();
            UpdateEnableState();
        }

        /// <summary>
        /// The "on" button is visible only while sound is on, so clicking it mutes; the "off"
        /// button does the reverse.
        /// </summary>
        private void mnuMainSoundOn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _UseSound=false;
            SetSound();
        }

        private void mnuMainSoundOff_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _UseSound=true;
            SetSound();
        }

        private void mnuMainPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows a print preview of the GL view through the form's printing system.
            glControl.PrintPreviewBitmap(printingSystem1, this);
        }

        private void repositoryItemCheckEdit3_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            // The editor that changed is passed as sender and is read as a CheckEdit.
            _VisualiseAtCollar = edit.Checked;
            // Saved as soon as it changes, unlike ShowCollarsOnly, which is saved only on close.
            AppUtils.UserData.SetValue("DefaultValues/VisualizeAtCollar", _VisualiseAtCollar);
        }

        private void repositoryItemCheckEdit4_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ShowCollarsOnly = edit.Checked;
            // Invalidates the view so it is drawn again with the changed collar choice.
            glControl.InvalidateView();
        }
        #endregion event handlers

        /// <summary>
        /// Changing the option invalidates timing, so breakout events are recalculated and the
        /// views refreshed.
        /// </summary>
        private void repositoryItemCheckEdit5_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _Blast.BreakoutCalculation.FireCommonDelaysTogether = edit.Checked;
            _Blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _Blast.RefreshViews();
        }

        private void mnuMainCopyViewSetting_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_ParentWindow == null)
                return;
            // Takes the other view's viewport settings and redraws this view with them.
            glControl.SetViewportFromOther(_ParentWindow);
            glControl.InvalidateView();
        }

        private void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Turns the view back to plan, looking down, then fits the whole blast.
            glControl.SetViewPlanDown();
            glControl.ZoomAll();
        }

        #region IFloatingWindow implementation
        public string Caption
        {
            get { return Galmevo.SPTunnels.Properties.strResources.stBreakoutVisualise; }
            // The getter always returns the resource string; setting only changes the window text.
            set { this.Text = value; }
        }

        public string SubCaption { get { return ""; } }
        public Bitmap SmallImage { get { return Properties.Resources.BreakoutVisualise_icon16; } }

        public Bitmap LargeImage { get { return Properties.Resources.BreakoutVisualise_icon32; } }
        /// <summary>
        /// Sets the flag first so FormClosing closes the form instead of hiding it.
        /// </summary>
        public void ForceClose()
        {
            _ForcedClose = true;
            // The tool manager is told as well, before Close runs the FormClosing handler.
            _ToolManager.OwnerForceClose = true;
            this.Close();
        }
        #endregion IFloatingWindow implementation

        #region INotifyObserver

        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyPreferencesUpdated)
            {
                // Preference changes re-read the background colour and repaint at once.
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                glControl.Invalidate();
                glControl.Refresh();
                // SetSound re-applies this window's own sound choice and does not re-read the
                // global setting.
                SetSound();
            }
            else if (anObject is NotifyImmediateRefreshGLControl)
            {
                // Refreshes only the control carried in the message, and only when it is set.
                if ((anObject as NotifyImmediateRefreshGLControl)._glControl != null)
                {
                    (anObject as NotifyImmediateRefreshGLControl)._glControl.Refresh();
                }
            }
        }
        #endregion

        #region IEntityOwner member

        public void AddEntity(BaseEntity entity, bool silent = false)
        {
            throw new NotImplementedException();
        }

        public void RemoveEntity(BaseEntity entity, bool massive)
        {
            throw new NotImplementedException();
        }

        public System.Collections.Generic.IEnumerable<BaseEntity> Entities()
        {
            throw new NotImplementedException();
        }

        public int Count
        {
            get { throw new NotImplementedException(); }
        }

        public bool Contains(BaseEntity entity)
        {
            throw new NotImplementedException();
        }

        public IUndoManager UndoManager
        {
            get { throw new NotImplementedException(); }
        }

        public ILayerManager LayerManager
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsDirty
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsSelected(BaseEntity entity)
        {
            throw new NotImplementedException();
        }

        public bool SelectNone(bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public bool SelectAll(bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public bool Select(BaseEntity entity, bool clearPreviousSelection = true, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public bool Deselect(BaseEntity entity, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public bool SelectRange(IEnumerable<BaseEntity> entities, bool clearPreviousSelection = true, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public bool DeselectRange(System.Collections.Generic.IEnumerable<BaseEntity> entities, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public void SelectInvert(bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public void SelectLike(bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public void SelectExact(bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public void InvertSelection(BaseEntity entity, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public void InvertSelection(IEnumerable<BaseEntity> entities, bool? redraw = null)
        {
            throw new NotImplementedException();
        }

        public T3DVector MoveToSelected(int index)
        {
            throw new NotImplementedException();
        }

        public void HideSelectLayers()
        {
            throw new NotImplementedException();
        }

        public void LockSelectLayers()
        {
            throw new NotImplementedException();
        }

        public void UnLockSelectLayers()
        {
            throw new NotImplementedException();
        }

        public int SelectionCount
        {
            get { throw new NotImplementedException(); }
        }

        public IEnumerable<BaseEntity> Selected()
        {
            throw new NotImplementedException();
        }

        public void TransformCoordinates(EVLibrary.T3DVector origin)
        {
            throw new NotImplementedException();
        }

        public void Cut()
        {
            throw new NotImplementedException();
        }

        public void Copy()
        {
            throw new NotImplementedException();
        }

        public void Paste()
        {
            throw new NotImplementedException();
        }

        public virtual void Group()
        {
            throw new NotImplementedException();
        }

        public virtual void UnGroup()
        {
            throw new NotImplementedException();
        }

        public void Delete(bool allowUndo = true)
        {
        }

        public void Edit(ToolManager manager, IViewObject editViewObj, int grip)
        {
            throw new NotImplementedException();
        }

        public void Edit(IViewObject editViewObj, int grip)
        {
            throw new NotImplementedException();
        }

        public bool PasteAvailable()
        {
            throw new NotImplementedException();
        }

        public void AttachView(IDataView view)
        {
            throw new NotImplementedException();
        }

        public void ReleaseView(IDataView view)
        {
            throw new NotImplementedException();
        }

        public void AttachCalculation(ICalculation calculation)
        {
            throw new NotImplementedException();
        }

        public void ReleaseCalculation(ICalculation calculation)
        {
            throw new NotImplementedException();
        }

        public void ReleaseAll()
        {
            throw new NotImplementedException();
        }

        public void Invalidate(IInvalidationSet mask)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// With collars only, just the holes among the nodes are shown, with timing objects.
        /// Otherwise all visible entities are shown, holes with timing objects and others with
        /// their normal view objects.
        /// </summary>
        public IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            if (_ShowCollarsOnly)
            {
                // Built lazily: the nodes are walked only when the view enumerates the result.
                foreach (BaseNode aNode in _DataOwner.Nodes)
                {
                    if (aNode is BaseHole)
                        yield return (EVBaseViewObject)(aNode as BaseHole).GetTimingViewObject(view, _VisibilityOptions);
                }
            }
            else
            {
                // The data owner's layer manager is read as a BaseLayerManager to list only
                // visible entities.
                foreach (BaseEntity entity in (_DataOwner.LayerManager as BaseLayerManager).EnumerateVisibleEntities())
                {
                    if (entity is BaseHole)
                        yield return (EVBaseViewObject)(entity as BaseHole).GetTimingViewObject(view, _VisibilityOptions);
                    else
                        yield return (EVBaseViewObject)entity.GetViewObject(view);
                }
            }
        }

        /// <summary>
        /// The view rebuilds only when timing, layer properties or layers change.
        /// </summary>
        public bool NeedsUpdate(IInvalidationSet mask)
        {
            return mask.IsInvalid(SPInvalidationSet.INVLD_TIMING) ||
                   mask.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS) ||
                   mask.IsInvalid(SPInvalidationSet.INVLD_LAYERS);
        }

        /// <summary>
        /// Uses the first node that reports an origin. If no node does, it falls back to a default
        /// vector.
        /// </summary>
        public T3DVector CoordinateOrigin()
        {
            T3DVector origin = null;
            foreach (BaseNode aNode in _DataOwner.Nodes)
            {
                // Only the first node with a non-null origin is used; the order of Nodes decides
                // which one.
                if (origin == null && aNode.GetOrigin() != null)
                {
                    origin = aNode.GetOrigin();
                    break;
                }
            }
            if (origin == null)
                origin = new T3DVector();

            return origin;
        }

        #endregion IEntityOwner member

        public void RefreshViews(bool inUndo = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Painting and resizing wait for the GL control's Load. Until then the viewport is not set
        /// up.
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (!this._FormLoaded) return;
            glControl.DoPaint();
        }

        private void evOpenGLControl1_Load(object sender, System.EventArgs e)
        {
            // The flag is set before the viewport setup, and paints that arrive after this draw
            // normally.
            this._FormLoaded = true;
            glControl.SetupViewport();
        }

        private void evOpenGLControl1_Resize(object sender, System.EventArgs e)
        {
            if (!this._FormLoaded) return;
            // Resizing refits the viewport to the new client size, then schedules a repaint.
            glControl.ResizeWindow();
            glControl.Invalidate();
        }

		#region IFormTranslationCheck Member

        /// <summary>
        /// Set only by ShowTranslationView and not cleared, so Load and Shown skip setup for the
        /// whole life of this instance.
        /// </summary>
        bool _TransCheck;
		public int GetNumTranslationViews()
		{
			// One translation view is offered, and ShowTranslationView ignores its argument.
			return 1;
		}

		void Calnoza.WinForms.IFormTranslationCheck.Hide()
		{
			// The explicit interface members forward to the form's own Hide, Close and Location.
			this.Hide();
		}

		void Calnoza.WinForms.IFormTranslationCheck.Close()
		{
			this.Close();
		}

		public void ShowTranslationView(int view)
		{
			// Marks translation-check mode so Load and Shown skip data setup.
			_TransCheck = true;
			this.Show();
		}

		Point Calnoza.WinForms.IFormTranslationCheck.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		#endregion

        private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void frmBreakoutVisualisation_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (AppUtils.Help_Provider != null)
            {
                // F1 opens a fixed topic id from the application's help file, only when a help
                // provider is set.
                System.Windows.Forms.Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1053.ToString());
            }
        }

        /// <summary>
        /// Cancelling stops the default help-button behaviour after the topic is shown.
        /// </summary>
        private void frmBreakoutVisualisation_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (AppUtils.Help_Provider != null)
            {
                // The caption-bar help button opens the same topic as F1.
                System.Windows.Forms.Help.ShowHelp(this, AppUtils.Help_Provider.HelpNamespace, HelpNavigator.TopicId, 1053.ToString());
            }
            e.Cancel = true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposing the container also disposes the components created with it, such as the
            // timer, bar manager and printing system.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBreakoutVisualisation));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mnuMainPrint = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopy = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuPanTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainRotateNorth = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMain3DRotate = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
            this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainCopyViewSetting = new DevExpress.XtraBars.BarButtonItem();
            this.mnuVCRBackToStart = new DevExpress.XtraBars.BarButtonItem();
            this.mnuVCRPause = new DevExpress.XtraBars.BarButtonItem();
            this.mnuVCRPlay = new DevExpress.XtraBars.BarButtonItem();
            this.mnuVCRForwardToEnd = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainTrackBar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.mnuMainSoundOn = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainSoundOff = new DevExpress.XtraBars.BarButtonItem();
            this.barVisualiseAtCollar = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.barShowCollarsOnly = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.mnuFireCommonDelays = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemCheckEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.mnuPopupCloseTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuMainNullTool = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
            this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
            this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories2")))});
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuMainPrint,
            this.mnuMainCopy,
            this.mnuZoomAllTool,
            this.mnuMainRotateNorth,
            this.mnuPopupCloseTool,
            this.mnuVCRBackToStart,
            this.mnuVCRPause,
            this.mnuVCRPlay,
            this.mnuVCRForwardToEnd,
            this.mnuMainTrackBar,
            this.mnuMainSoundOn,
            this.mnuMainSoundOff,
            this.barVisualiseAtCollar,
            this.barShowCollarsOnly,
            this.mnuMain3DRotate,
            this.mnuMainNullTool,
            this.mnuZoomInTool,
            this.mnuZoomOutTool,
            this.mnuViewResetOrientation,
            this.mnuUndoZoomTool,
            this.mnuMainCopyViewSetting,
            this.mnuViewPlanView,
            this.mnuPanTool,
            this.mnuTextBigger,
            this.mnuTextSmaller,
            this.mnuZoomTool,
            this.mnuFireCommonDelays});
            this.barManager1.MaxItemId = 49;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemProgressBar1,
            this.repositoryItemTrackBar1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemCheckEdit3,
            this.repositoryItemComboBox1,
            this.repositoryItemCheckEdit4,
            this.repositoryItemCheckEdit5});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuPanTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainRotateNorth),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMain3DRotate),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainCopyViewSetting, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuVCRBackToStart, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuVCRPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuVCRPlay),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuVCRForwardToEnd),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.mnuMainTrackBar, "", false, true, true, 116),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainSoundOn, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuMainSoundOff, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barVisualiseAtCollar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barShowCollarsOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFireCommonDelays)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // mnuMainPrint
            // 
            resources.ApplyResources(this.mnuMainPrint, "mnuMainPrint");
            this.mnuMainPrint.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainPrint.Id = 0;
            this.mnuMainPrint.ImageOptions.DisabledImageIndex = 5;
            this.mnuMainPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainPrint.ImageOptions.ImageIndex")));
            this.mnuMainPrint.Name = "mnuMainPrint";
            this.mnuMainPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainPrint_ItemClick);
            // 
            // mnuMainCopy
            // 
            resources.ApplyResources(this.mnuMainCopy, "mnuMainCopy");
            this.mnuMainCopy.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopy.Id = 1;
            this.mnuMainCopy.ImageOptions.DisabledImageIndex = 3;
            this.mnuMainCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopy.ImageOptions.ImageIndex")));
            this.mnuMainCopy.Name = "mnuMainCopy";
            this.mnuMainCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopy_ItemClick);
            // 
            // mnuZoomTool
            // 
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomTool.Id = 44;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 29;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            // 
            // mnuZoomInTool
            // 
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomInTool.Id = 34;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 25;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            // 
            // mnuZoomOutTool
            // 
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomOutTool.Id = 35;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 27;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            // 
            // mnuPanTool
            // 
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuPanTool.GroupIndex = 2;
            this.mnuPanTool.Id = 40;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 17;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            // 
            // mnuZoomAllTool
            // 
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuZoomAllTool.Id = 2;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 7;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            // 
            // mnuUndoZoomTool
            // 
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuUndoZoomTool.Id = 37;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 21;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            // 
            // mnuMainRotateNorth
            // 
            this.mnuMainRotateNorth.AllowAllUp = true;
            this.mnuMainRotateNorth.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMainRotateNorth, "mnuMainRotateNorth");
            this.mnuMainRotateNorth.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainRotateNorth.GroupIndex = 2;
            this.mnuMainRotateNorth.Id = 3;
            this.mnuMainRotateNorth.ImageOptions.DisabledImageIndex = 1;
            this.mnuMainRotateNorth.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainRotateNorth.ImageOptions.ImageIndex")));
            this.mnuMainRotateNorth.Name = "mnuMainRotateNorth";
            // 
            // mnuMain3DRotate
            // 
            this.mnuMain3DRotate.AllowAllUp = true;
            this.mnuMain3DRotate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuMain3DRotate, "mnuMain3DRotate");
            this.mnuMain3DRotate.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMain3DRotate.GroupIndex = 2;
            this.mnuMain3DRotate.Id = 32;
            this.mnuMain3DRotate.ImageOptions.DisabledImage = ((System.Drawing.Image)(resources.GetObject("mnuMain3DRotate.ImageOptions.DisabledImage")));
            this.mnuMain3DRotate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuMain3DRotate.ImageOptions.Image")));
            this.mnuMain3DRotate.Name = "mnuMain3DRotate";
            // 
            // mnuTextBigger
            // 
            resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
            this.mnuTextBigger.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextBigger.Id = 42;
            this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
            this.mnuTextBigger.Name = "mnuTextBigger";
            this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
            // 
            // mnuTextSmaller
            // 
            resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
            this.mnuTextSmaller.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuTextSmaller.Id = 43;
            this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
            this.mnuTextSmaller.Name = "mnuTextSmaller";
            this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
            // 
            // mnuMainCopyViewSetting
            // 
            resources.ApplyResources(this.mnuMainCopyViewSetting, "mnuMainCopyViewSetting");
            this.mnuMainCopyViewSetting.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainCopyViewSetting.Id = 38;
            this.mnuMainCopyViewSetting.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMainCopyViewSetting.ImageOptions.ImageIndex")));
            this.mnuMainCopyViewSetting.Name = "mnuMainCopyViewSetting";
            this.mnuMainCopyViewSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainCopyViewSetting_ItemClick);
            // 
            // mnuVCRBackToStart
            // 
            resources.ApplyResources(this.mnuVCRBackToStart, "mnuVCRBackToStart");
            this.mnuVCRBackToStart.CategoryGuid = new System.Guid("99300202-0864-4537-ade1-efead87e3c40");
            this.mnuVCRBackToStart.Id = 19;
            this.mnuVCRBackToStart.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuVCRBackToStart.ImageOptions.ImageIndex")));
            this.mnuVCRBackToStart.Name = "mnuVCRBackToStart";
            this.mnuVCRBackToStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVCRBackToStart_ItemClick);
            // 
            // mnuVCRPause
            // 
            resources.ApplyResources(this.mnuVCRPause, "mnuVCRPause");
            this.mnuVCRPause.CategoryGuid = new System.Guid("99300202-0864-4537-ade1-efead87e3c40");
            this.mnuVCRPause.Id = 20;
            this.mnuVCRPause.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuVCRPause.ImageOptions.ImageIndex")));
            this.mnuVCRPause.Name = "mnuVCRPause";
            this.mnuVCRPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVCRPause_ItemClick);
            // 
            // mnuVCRPlay
            // 
            resources.ApplyResources(this.mnuVCRPlay, "mnuVCRPlay");
            this.mnuVCRPlay.CategoryGuid = new System.Guid("99300202-0864-4537-ade1-efead87e3c40");
            this.mnuVCRPlay.Id = 21;
            this.mnuVCRPlay.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuVCRPlay.ImageOptions.ImageIndex")));
            this.mnuVCRPlay.Name = "mnuVCRPlay";
            this.mnuVCRPlay.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVCRPlay_ItemClick);
            // 
            // mnuVCRForwardToEnd
            // 
            resources.ApplyResources(this.mnuVCRForwardToEnd, "mnuVCRForwardToEnd");
            this.mnuVCRForwardToEnd.CategoryGuid = new System.Guid("99300202-0864-4537-ade1-efead87e3c40");
            this.mnuVCRForwardToEnd.Id = 22;
            this.mnuVCRForwardToEnd.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuVCRForwardToEnd.ImageOptions.ImageIndex")));
            this.mnuVCRForwardToEnd.Name = "mnuVCRForwardToEnd";
            this.mnuVCRForwardToEnd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuVCRForwardToEnd_ItemClick);
            // 
            // mnuMainTrackBar
            // 
            resources.ApplyResources(this.mnuMainTrackBar, "mnuMainTrackBar");
            this.mnuMainTrackBar.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainTrackBar.Edit = this.repositoryItemTrackBar1;
            this.mnuMainTrackBar.EditValue = 0;
            this.mnuMainTrackBar.Id = 25;
            this.mnuMainTrackBar.Name = "mnuMainTrackBar";
            // 
            // repositoryItemTrackBar1
            // 
            this.repositoryItemTrackBar1.LabelAppearance.Options.UseTextOptions = true;
            this.repositoryItemTrackBar1.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemTrackBar1.Maximum = 100;
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            this.repositoryItemTrackBar1.SmallChange = 5;
            this.repositoryItemTrackBar1.TickFrequency = 20;
            this.repositoryItemTrackBar1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemTrackBar1_EditValueChanging);
            // 
            // mnuMainSoundOn
            // 
            resources.ApplyResources(this.mnuMainSoundOn, "mnuMainSoundOn");
            this.mnuMainSoundOn.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainSoundOn.Id = 27;
            this.mnuMainSoundOn.ImageOptions.Image = global::Galmevo.SPTunnels.Properties.Resources.VolumeOn;
            this.mnuMainSoundOn.Name = "mnuMainSoundOn";
            this.mnuMainSoundOn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainSoundOn_ItemClick);
            // 
            // mnuMainSoundOff
            // 
            resources.ApplyResources(this.mnuMainSoundOff, "mnuMainSoundOff");
            this.mnuMainSoundOff.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainSoundOff.Id = 28;
            this.mnuMainSoundOff.ImageOptions.Image = global::Galmevo.SPTunnels.Properties.Resources.VolumeMuted;
            this.mnuMainSoundOff.Name = "mnuMainSoundOff";
            this.mnuMainSoundOff.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuMainSoundOff_ItemClick);
            // 
            // barVisualiseAtCollar
            // 
            resources.ApplyResources(this.barVisualiseAtCollar, "barVisualiseAtCollar");
            this.barVisualiseAtCollar.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barVisualiseAtCollar.Edit = this.repositoryItemCheckEdit3;
            this.barVisualiseAtCollar.EditValue = true;
            this.barVisualiseAtCollar.Id = 29;
            this.barVisualiseAtCollar.Name = "barVisualiseAtCollar";
            this.barVisualiseAtCollar.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit3_EditValueChanged);
            // 
            // barShowCollarsOnly
            // 
            resources.ApplyResources(this.barShowCollarsOnly, "barShowCollarsOnly");
            this.barShowCollarsOnly.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.barShowCollarsOnly.Edit = this.repositoryItemCheckEdit4;
            this.barShowCollarsOnly.EditValue = true;
            this.barShowCollarsOnly.Id = 31;
            this.barShowCollarsOnly.Name = "barShowCollarsOnly";
            this.barShowCollarsOnly.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemCheckEdit4
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            this.repositoryItemCheckEdit4.EditValueChanged += new System.EventHandler(this.repositoryItemCheckEdit4_EditValueChanged);
            // 
            // mnuFireCommonDelays
            // 
            resources.ApplyResources(this.mnuFireCommonDelays, "mnuFireCommonDelays");
            this.mnuFireCommonDelays.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuFireCommonDelays.Edit = this.repositoryItemCheckEdit5;
            this.mnuFireCommonDelays.EditValue = true;
            this.mnuFireCommonDelays.Id = 46;
            this.mnuFireCommonDelays.Name = "mnuFireCommonDelays";
            this.mnuFireCommonDelays.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemCheckEdit5
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5");
            this.repositoryItemCheckEdit5.Name = "repositoryItemCheckEdit5";
            this.repositoryItemCheckEdit5.CheckedChanged += new System.EventHandler(this.repositoryItemCheckEdit5_CheckedChanged);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_RotateNorth.png");
            this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_RotateNorth_disabled.png");
            this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_Copy.png");
            this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_Copy_disabled.png");
            this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_Print.png");
            this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_Print_disabled.png");
            this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(8, "VCRBackToStart.png");
            this.imageCollection1.Images.SetKeyName(9, "VCRFastForward.png");
            this.imageCollection1.Images.SetKeyName(10, "VCRForwardToEnd.png");
            this.imageCollection1.Images.SetKeyName(11, "VCRPause.png");
            this.imageCollection1.Images.SetKeyName(12, "VCRPlay.png");
            this.imageCollection1.Images.SetKeyName(13, "VCRRewind.png");
            this.imageCollection1.Images.SetKeyName(14, "VCRStop.png");
            this.imageCollection1.Images.SetKeyName(15, "Camera-32.png");
            this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_Hand.png");
            this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Hand_disabled.png");
            this.imageCollection1.Images.SetKeyName(18, "OR2746_Icons_Textbigger.png");
            this.imageCollection1.Images.SetKeyName(19, "OR2746_Icons_Textsmaller.png");
            this.imageCollection1.Images.SetKeyName(20, "OR2746_icons_ZoomLast.png");
            this.imageCollection1.Images.SetKeyName(21, "OR2746_icons_ZoomLast_disabled.png");
            this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_ZoomArea.png");
            this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_ZoomArea_disabled.png");
            this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_ZoomIn.png");
            this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_ZoomIn_disabled.png");
            this.imageCollection1.Images.SetKeyName(26, "OR2746_icons_ZoomOut.png");
            this.imageCollection1.Images.SetKeyName(27, "OR2746_icons_ZoomOut_disabled.png");
            this.imageCollection1.Images.SetKeyName(28, "OR2746_icons_ZoomSelected.png");
            this.imageCollection1.Images.SetKeyName(29, "OR2746_icons_ZoomSelected_disabled.png");
            this.imageCollection1.Images.SetKeyName(30, "VCRRecord.png");
            this.imageCollection1.Images.SetKeyName(31, "VCRRecord_disabled.png");
            this.imageCollection1.Images.SetKeyName(32, "VCRStop.png");
            this.imageCollection1.Images.SetKeyName(33, "VCRStop_disabled.png");
            // 
            // mnuPopupCloseTool
            // 
            resources.ApplyResources(this.mnuPopupCloseTool, "mnuPopupCloseTool");
            this.mnuPopupCloseTool.Id = 15;
            this.mnuPopupCloseTool.Name = "mnuPopupCloseTool";
            // 
            // mnuMainNullTool
            // 
            resources.ApplyResources(this.mnuMainNullTool, "mnuMainNullTool");
            this.mnuMainNullTool.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuMainNullTool.Id = 33;
            this.mnuMainNullTool.Name = "mnuMainNullTool";
            // 
            // mnuViewResetOrientation
            // 
            resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
            this.mnuViewResetOrientation.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuViewResetOrientation.Id = 36;
            this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
            this.mnuViewResetOrientation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuViewResetOrientation_ItemClick);
            // 
            // mnuViewPlanView
            // 
            resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
            this.mnuViewPlanView.CategoryGuid = new System.Guid("c56a5bf8-d839-4829-b161-227ae02b74b4");
            this.mnuViewPlanView.Id = 39;
            this.mnuViewPlanView.Name = "mnuViewPlanView";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.DisplayFormat.FormatString = "F0";
            this.repositoryItemSpinEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.EditFormat.FormatString = "F0";
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // repositoryItemSpinEdit2
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // glControl
            // 
            this.glControl.AllowTabSelected = false;
            this.glControl.BackColor = System.Drawing.Color.Black;
            this.glControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.glControl, "glControl");
            this.glControl.GridMode = Galmevo.EVLibrary.EVGridMode.Simple;
            this.glControl.Name = "glControl";
            this.glControl.Perspective = false;
            this.barManager1.SetPopupContextMenu(this.glControl, this.popupMenuTools);
            this.glControl.ShowAxes = true;
            this.glControl.ViewCursor = System.Windows.Forms.Cursors.Default;
            this.glControl.VSync = false;
            this.glControl.Load += new System.EventHandler(this.evOpenGLControl1_Load);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
            this.glControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.evOpenGLControl1_KeyPress);
            this.glControl.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
            // 
            // popupMenuTools
            // 
            this.popupMenuTools.Manager = this.barManager1;
            this.popupMenuTools.Name = "popupMenuTools";
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmBreakoutVisualisation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.glControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpButton = true;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmBreakoutVisualisation.IconOptions.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmBreakoutVisualisation";
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmBreakoutVisualisation_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOverviewWindow_FormClosing);
            this.Load += new System.EventHandler(this.frmTimingCalculation_Load);
            this.Shown += new System.EventHandler(this.frmTimingCalculation_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmBreakoutVisualisation_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
