/*
 * Shows a blast's holes in an OpenGL view, coloured by one chosen exception kind (hole type or toe
 * burden), with legends, a side list for picking the kind and min/max spin editors for the
 * thresholds. Load wires the tool manager, the notifications and the render callbacks. Shown then
 * fills the list and selects its first entry, and when a blast is attached it loads the
 * thresholds, builds the tools and copies the parent window's viewport. Each change of list entry
 * or threshold writes to the blast, calls SetHoleExceptions and invalidates the view, which then
 * pulls per-hole exception objects through ViewObjects. Printing follows the same split as
 * rendering: holes are always drawn, and other visible entities only when collars-only is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Calnoza.WinForms;

using Galmevo.EVLibrary;

using Galmevo.CommonDesign;
using QuateLio;
using Galmevo.WinForms;

using Galmevo.SPCommon;

using OpenTK;
using OpenTK.Graphics.OpenGL;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

using Galmevo.SPCommon.Tools;
using SHOTPlus.Services;
using System.Linq;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmExceptionView : XtraForm, IFloatingWindow, IEntityOwner, IDataView, INotifyObserver, IFormTranslationCheck, IScalePrint
    {
        /// <summary>
        /// Key returned through UniqueID; it starts as this fixed value and any caller may replace
        /// it.
        /// </summary>
        private string _UniqueID = "EXCEPTION_WINDOW";
        [Browsable(false)]
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
            }
        }

        private SPTBlast _DataOwner;
        private SPHoleException _ExceptionType = SPHoleException.HoleType;
        private bool _ForcedClose;
        private bool _FormLoaded; // used as a hack to purge OpenGL faults when switching screens
        /// <summary>
        /// Starts true and is replaced in Load by the saved "ShowCollarsOnly" user setting. It is
        /// written back on every closing attempt, including the ones that only hide the form.
        /// </summary>
        private bool _ShowCollarsOnly = true;
        /// <summary>
        /// Set only while SetControls assigns the spin editors, so that editor_EditValueChanged
        /// ignores the changes those assignments raise.
        /// </summary>
        private bool _Loading;

        /// <summary>
        /// Source view whose viewport mnuMainCopyViewSetting_ItemClick copies. While it is null,
        /// that copy does nothing.
        /// </summary>
        public EVOpenGLControl _ParentWindow;

        /// <summary>
        /// Gives the OpenGL control itself as the data view, not this form.
        /// </summary>
        [Browsable(false)]
        public IDataView Viewer
        {
            get
            {
                return glControl as IDataView;
            }
        }

        private ToolManager _ToolManager = new ToolManager();
        [Browsable(false)]
        public ToolManager ToolManager
        {
            get
            {
                return _ToolManager;
            }
            set
            {
                _ToolManager = value;
            }
        }

        [Browsable(false)]
        public SPTBlast DataOwner
        {
            get
            {
                return _DataOwner;
            }
            set
            {
                _DataOwner = value;
            }
        }

        /// <summary>
        /// The setter uses an "as" cast, so an owner that is not an SPTBlast is stored as null. The
        /// code below then treats the form as having no blast.
        /// </summary>
        [Browsable(false)] // to avoid infinite loop !
        IEntityOwner IDataView.DataOwner
        {
            get
            {
                return _DataOwner;
            }
            set
            {
                _DataOwner = value as SPTBlast;
            }
        }

        /// <summary>
        /// Stays null until SetAllTools runs in Shown; listBoxSelection_SelectedIndexChanged checks
        /// for this before it sets the print title.
        /// </summary>
        private SPPrintMgrTool _PrintMgrTool;

        private UserInterfacePrefsMgr _UIPrefs;

        // ========================================================
        // Construction

        public frmExceptionView()
        {
            InitializeComponent();
            // Created after InitializeComponent so that the form's controls exist when the
            // preferences manager is handed the form; Load then asks it to restore position and
            // size.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        // ========================================================
        // UI Events

        private void frmExceptionView_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            NotificationMgr.RegisterObserver(this);

            // The control, this form (as EntityOwner) and barManager1 all share one ToolManager;
            // SetAllTools adds the tools to it later, in Shown.
            glControl.ToolManager = _ToolManager;

            _ToolManager.EntityOwner = this;
            NotificationMgr.RegisterObserver(_ToolManager);
            _ToolManager.EditView = glControl;
            _ToolManager._BarManager = barManager1;

            glControl.Perspective = false;
            glControl.Zoomable = ZoomMode.Full;

            glControl.DataOwner = this;
            // The control calls AfterRender on each draw; that is where the two legends are
            // painted.
            glControl.BeforeRender += BeforeRender;
            glControl.AfterRender += AfterRender;

            _ShowCollarsOnly = AppUtils.UserData.asBool("ShowCollarsOnly", true);
            barShowCollarsOnly.EditValue = _ShowCollarsOnly;

            // The tab headers are hidden, so the only way to change the options page is the list
            // selection.
            tabControlOptions.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Runs after Load. It fills the options, then selects the first entry, which fires
        /// listBoxSelection_SelectedIndexChanged and sets the tab page and, with a blast attached,
        /// _ExceptionType.
        /// </summary>
        private void frmExceptionView_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);

            // Shown is raised only the first time the form is displayed, so hiding and showing it
            // again does not add the two list entries twice. Selecting index 0 runs
            // listBoxSelection_SelectedIndexChanged straight away, before the tools exist.
            PopulateOptions();
            listBoxSelection.SelectedIndex = 0;

            // With no blast the list is still filled, but the thresholds, tools, units and
            // viewport are left unset.
            if (_DataOwner == null)
            {
                return;
            }

            glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

            // These must follow the null check: SetControls reads _DataOwner.UserSettings.
            // SetControls also sets _Loading, so loading the spin values does not write them back.
            SetAllTools();
            SetControls();
            SetUnits();

            // The event args are passed as null, which the handler does not read. It copies the
            // parent viewport only if _ParentWindow has been set.
            mnuMainCopyViewSetting_ItemClick(sender, null);

            UpdateEnableState();
        }

        private void frmExceptionView_FormClosing(object sender, FormClosingEventArgs e)
        {
            AppUtils.UserData.SetValue("ShowCollarsOnly", _ShowCollarsOnly);
            _UIPrefs.Save();

            // A user close is turned into a hide, so the form and its tools stay alive for the
            // next show. Only ForceClose, or any other close reason, lets the close go on and
            // unregister both observers.
            if ((e.CloseReason == CloseReason.UserClosing) && !_ForcedClose)
            {
                e.Cancel = true;
                Hide();
                AppUtils.MainForm.Focus();
            }
            else
            {
                NotificationMgr.UnRegisterObserver(this);
                NotificationMgr.UnRegisterObserver(_ToolManager);
            }
        }


        private void frmExceptionView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reached only when closing was not cancelled, so hiding the window keeps the GL
            // resources.
            glControl.FreeGlResources();
        }

        // ========================================================

        public void InitialiseView()
        {
            glControl.DataOwner = this;
        }

        public void ZoomAll()
        {
            glControl.ZoomAll();
        }

        public void InvalidateView()
        {
            glControl.InvalidateView();
        }

        /// <summary>
        /// Reading this gives a fixed resource string, while setting it changes only the window
        /// Text, so a value that was set is not read back here.
        /// </summary>
        public string Caption
        {
            get
            {
                return Properties.strResources.stExceptionWindow;
            }
            set
            {
                Text = value;
            }
        }

        public string SubCaption
        {
            get
            {
                return "";
            }
        }

        public Bitmap SmallImage
        {
            get
            {
                return Properties.Resources.OR3471_Icons_Exceptions_View;
            }
        }

        public Bitmap LargeImage
        {
            get
            {
                return Properties.Resources.OR3471_Icons_Exceptions_View32;
            }
        }

        // ========================================================

        public void ForceClose()
        {
            // The flag must be set before Close so that frmExceptionView_FormClosing takes the
            // real-close branch rather than hiding the form.
            _ForcedClose = true;
            _ToolManager.OwnerForceClose = true;
            Close();
        }

        /// <summary>
        /// Only preference updates are handled here. They refresh the unit labels and the
        /// background colour, then force an immediate repaint.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyPreferencesUpdated)
            {
                SetUnits();
                glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                glControl.Invalidate();
                glControl.Refresh();
            }
        }

        // ========================================================

        public void AddEntity(BaseEntity entity, bool silent = false) { throw new NotImplementedException(); }
        public void RemoveEntity(BaseEntity entity, bool massive) { throw new NotImplementedException(); }

        /// <summary>
        /// The entity-collection members of IEntityOwner are not supported by this view and throw
        /// NotImplementedException when called.
        /// </summary>
        public IEnumerable<BaseEntity> Entities() { throw new NotImplementedException(); }

        public int Count { get { throw new NotImplementedException(); } }

        public bool Contains(BaseEntity entity) { throw new NotImplementedException(); }

        public IUndoManager UndoManager => throw new NotImplementedException();

        public ILayerManager LayerManager => throw new NotImplementedException();

        public bool IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        // ----- Selection

        public bool IsSelected(BaseEntity entity) { return false; }

        /// <summary>
        /// The selection members report an empty selection: the bool ones return false and
        /// SelectionCount is 0, while Selected and MoveToSelected throw.
        /// </summary>
        public bool SelectNone(bool? redraw = null) { return false; }

        public bool SelectAll(bool? redraw = null) { return false; }

        public bool Select(BaseEntity entity, bool clearPreviousSelection = true, bool? redraw = null) { return false; }

        public bool Deselect(BaseEntity entity, bool? redraw = null) { return false; }

        public bool SelectRange(IEnumerable<BaseEntity> entities, bool clearPreviousSelection = true, bool? redraw = null) { return false; }

        public bool DeselectRange(IEnumerable<BaseEntity> entities, bool? redraw = null) { return false; }

        public void SelectInvert(bool? redraw = null) { return; }

        public void SelectLike(bool? redraw = null) { return; }

        public void SelectExact(bool? redraw = null) { return; }

        public void InvertSelection(BaseEntity entity, bool? redraw = null) { return; }

        public void InvertSelection(IEnumerable<BaseEntity> entities, bool? redraw = null) { return; }

        public T3DVector MoveToSelected(int index) { throw new NotImplementedException(); }

        // ----- Layer selection

        public void HideSelectLayers() { throw new NotImplementedException(); }

        public void LockSelectLayers() { throw new NotImplementedException(); }

        public void UnLockSelectLayers() { throw new NotImplementedException(); }

        public int SelectionCount { get { return 0; } }
        public IEnumerable<BaseEntity> Selected() { throw new NotImplementedException(); }

        public void TransformCoordinates(T3DVector origin)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The clipboard and edit commands do nothing here, and PasteAvailable always reports
        /// false.
        /// </summary>
        public void Cut() { }

        public void Copy() { }

        public void Paste() { }

        public void Delete(bool allowUndo = true) { }

        public void Group() { }
        public void UnGroup() { }

        public void Edit(ToolManager manager, IViewObject editViewObj, int grip)
        {
            return;
        }

        public bool PasteAvailable()
        {
            return false;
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
        /// This is a lazy iterator, so the blast's holes are read each time the view enumerates it,
        /// not when it is called.
        /// </summary>
        public IEnumerable<EVBaseViewObject> ViewObjects(IDataView view)
        {
            var enumerator = _DataOwner.Holes().Where(h => h.IsVisible());

            // Holes that are visible but not SPTHole are skipped by OfType. Each one that remains
            // yields an exception object built from the current kind, passed as an int, and the
            // collars-only flag.
            foreach ( Entities.SPTHole hole in enumerator.OfType<Entities.SPTHole>() )
            {
                yield return hole.GetExceptionViewObject(view, (int)_ExceptionType, _ShowCollarsOnly) as EVBaseViewObject;
            }

            // With collars-only off, everything the blast itself yields for this view is added
            // after the hole objects.
            if (!_ShowCollarsOnly)
            {
                foreach (var entity in _DataOwner.ViewObjects(view))
                {
                    yield return entity;
                }
            }
        }

        /// <summary>
        /// True when hole data, layer properties or the layer list have changed; any other mask
        /// leaves the exception values alone.
        /// </summary>
        public bool NeedsUpdate(IInvalidationSet mask)
        {
            return mask.IsInvalid(SPInvalidationSet.INVLD_HOLEDATA)
                || mask.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS)
                || mask.IsInvalid(SPInvalidationSet.INVLD_LAYERS);
        }

        public void Update(IInvalidationSet mask)
        {
            if (NeedsUpdate(mask))
            {
                // The kind is read again from the list, not taken from _ExceptionType, so the
                // recompute follows the visible selection. With nothing selected (index -1) no
                // recompute happens.
                if (listBoxSelection.SelectedIndex > -1)
                {
                    _ExceptionType = (listBoxSelection.Items[listBoxSelection.SelectedIndex] as ListItemHelper<SPHoleException>).Payload;
                    _DataOwner.SetHoleExceptions(_ExceptionType, 0, 0);
                }
            }
            // The mask is always passed on to the control, whether or not the exceptions were
            // recomputed.
            glControl.Update(mask);
        }

        public void RefreshView()
        {
            glControl.RefreshView();
        }

        /// <summary>
        /// Returns the origin of the first blast node that has one; if none has one, a new
        /// T3DVector() is returned instead of null.
        /// </summary>
        public T3DVector CoordinateOrigin()
        {
            T3DVector origin = null;
            foreach (BaseNode node in _DataOwner.Nodes)
            {
                if (origin == null && node.GetOrigin() != null)
                {
                    origin = node.GetOrigin();
                    break;
                }
            }

            if (origin == null)
            {
                origin = new T3DVector();
            }

            return origin;
        }

        public void RefreshViews(bool inUndo = false)
        {
            glControl.RefreshViewImmediate();
            glControl.Refresh();
        }

        /// <summary>
        /// Paint and Resize do nothing until the GL control's own Load has set _FormLoaded and set
        /// up the viewport.
        /// </summary>
        private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!_FormLoaded)
            {
                return;
            }

            glControl.DoPaint();
        }

        private void evOpenGLControl1_Load(object sender, EventArgs e)
        {
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        private void evOpenGLControl1_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
            {
                return;
            }

            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        /// <summary>
        /// Print callback given to SPPrintMgrTool. It drops the entity owner and passes pixelPerM
        /// on as PrintRender's last argument.
        /// </summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        /// <summary>
        /// Both branches print every BaseHole with the current exception kind. With collars-only
        /// off, entities that are not holes are also printed, but only when their layer is visible.
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            if (_ShowCollarsOnly)
            {
                foreach (BaseNode node in _DataOwner.Nodes)
                {
                    if (node is BaseHole)
                    {
                        SPExceptionViewObj.PrintRender(gr, rect, viewport, node as BaseHole, _ExceptionType, true);
                    }
                }
            }
            else
            {
                foreach (BaseNode node in _DataOwner.Nodes)
                {
                    if (node is BaseHole)
                    {
                        SPExceptionViewObj.PrintRender(gr, rect, viewport, node as BaseHole, _ExceptionType, true);
                    }
                }

                foreach (BaseEntity entity in _DataOwner.Entities())
                {
                    if (entity.Layer.Visible && !(entity is BaseHole))
                    {
                        entity.PrintRender(gr, rect, viewport, screenPrint);
                    }
                }
            }
        }

        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport,
            float textSize, int logoHeight, bool screenPrint, int startY)
        {
            // render exceptions legend
            int columnHeight;
            // The exceptions legend reports its column height through the out parameter. The hole
            // legend then starts from that height by ref, so the two stack rather than overlap.
            global::Galmevo.SPTunnels.ViewObjects.SPTExceptionViewObj.PrintRenderLegend(gr, rect, out columnHeight, _ExceptionType, _DataOwner, viewport.BlackAndWhite, textSize);

            // render holes legend
            SPExceptionViewObj.PrintRenderHoleLegend(gr, rect, ref columnHeight, _ExceptionType, 0, viewport.BlackAndWhite, textSize);
        }

        /// <summary>
        /// Function for the ITranslationCheck Interface
        /// </summary>
        public int GetNumTranslationViews()
        {
            // The translation check has one view, and showing it just shows this form.
            return 1;
        }

        /// <summary>
        /// Function for the ITranslationCheck Interface
        /// </summary>
        /// <param name="view">which view index to show</param>
        public void ShowTranslationView(int view)
        {
            Show();
        }

        #region Menu-Setup
        // =============================================================
        // Setup Tools
        // =============================================================

        /// <summary>
        /// setup ToolManager and all our tools in one place
        /// </summary>
        private void SetAllTools()
        {
            // The context menu is assigned here, in Shown, after Load has already set up the rest
            // of the tool manager.
            _ToolManager.ContextMenu = popupMenuTools;  // this works here, but not in Setup, so strange

            // Viewport changes in the control are forwarded to the tool manager. This runs once
            // per form, because Shown is raised once.
            glControl._ViewportChanged += new ViewportChangedDelegate(_ToolManager.ViewportChanged);

            // set up the print manager tool and add it
            _PrintMgrTool = MakePrintMgrTool();
            _ToolManager.AddTool(_PrintMgrTool);

            // null tool
            _ToolManager.AddTool(new NullTool(mnuMainNullTool));  // first tool is default

            // add the editing tools
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            // Each tool is bound to its bar button. Pan, rotate-north and select share check group
            // 2, so at most one of them shows as pressed.
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVNorthTool(mnuMainRotateNorth));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));

            // The default tool is found again through its button and made current, so the null
            // tool is active until the user picks another.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuMainNullTool);    // default
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        /// <summary>
        /// The print title starts as the window text; listBoxSelection_SelectedIndexChanged
        /// replaces it later. The two delegates are this form's print and after-print renderers.
        /// </summary>
        private SPPrintMgrTool MakePrintMgrTool()
        {
            SPPrintMgrTool ret = new SPPrintMgrTool(mnuMainPrint,
                                                null,
                                                new SPPrintMgrTool.PrintDelegate(this.PrintRenderBeta),
                                                new SPPrintMgrTool.AfterPrintDelegate(this.AfterPrintRenderBeta),
                                                this)
            { Title = this.Text };
            return ret;
        }

        // ========================================================
        private BarItemVisibility IsVisible(bool b)
        {
            // Maps a flag to bar visibility: true gives Always, false gives Never.
            if (b)
            {
                return BarItemVisibility.Always;
            }
            else
            {
                return BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// The depth editor is shown only while toe burden is the selected kind; for example,
        /// choosing hole type hides it.
        /// </summary>
        private void UpdateEnableState()
        {
            mnuAtDepth.Visibility = IsVisible(_ExceptionType == SPHoleException.ToeBurden);
        }

        // ========================================================
        // <AFTER RENDER> delegate for 2nd leg Legend
        private void AfterRender(EVOpenGLControl openGLControl)
        {
            // Nothing is drawn without a blast, because both legends read from it.
            if (_DataOwner == null)
                return;

            // render exceptions legend
            int columnHeight;
            // As in printing, the out height of the exceptions legend becomes the ref start height
            // of the hole legend.
            global::Galmevo.SPTunnels.ViewObjects.SPTExceptionViewObj.RenderLegend(openGLControl, out columnHeight, _ExceptionType, _DataOwner);

            // render holes legend
            SPExceptionViewObj.RenderHoleLegend(openGLControl, ref columnHeight, _ExceptionType);
        }

        // <BEFORE RENDER> delegate
        private void BeforeRender(EVOpenGLControl openGLControl)
        {
            if (_DataOwner == null)
                return;
        }

        /// <summary>
        /// Straight-line pixel distance; for example, (0,0) and (3,4) give sqrt(9+16) = 5.
        /// </summary>
        private double Distance(Point p1, Point p2)
        {
            return Math.Sqrt((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y));
        }

        private void mnuMainCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        private void repositoryItemCheckEdit3_EditValueChanged(object sender, EventArgs e)
        {
            // The sender is the live check editor, so its Checked state becomes the flag that
            // ViewObjects and PrintRender read.
            CheckEdit ce = sender as CheckEdit;
            _ShowCollarsOnly = ce.Checked;
            glControl.InvalidateView();
        }

        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
            glControl.ZoomAll();
        }

        private void mnuMainCopyViewSetting_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Needs a parent view: first its viewport is copied, then the plan skew is applied on
            // top, and then a redraw is requested.
            if (_ParentWindow == null)
            {
                return;
            }

            // setup view
            glControl.SetViewportFromOther(_ParentWindow);

            // setup plan view (skew)
            glControl.SetViewPlanSkew();

            glControl.InvalidateView();
        }

        private void repositoryItemComboBox1_EditValueChanged(object sender, EventArgs e)
        {
            ComboBoxEdit cb = sender as ComboBoxEdit;
            // Takes the payload of the chosen combo item as the new kind, recomputes on the blast,
            // and updates the depth editor's visibility.
            _ExceptionType = (cb.Properties.Items[cb.SelectedIndex] as ListItemHelper<SPHoleException>).Payload;
            _DataOwner.SetHoleExceptions(_ExceptionType, 0, 0);
            glControl.InvalidateView();
            UpdateEnableState();
        }

        private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
        }

        private void mnuMainSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The view is redrawn straight away only when the settings dialog reports a change.
            if (_DataOwner.EditExceptionsSettings())
            {
                glControl.RefreshViewImmediate();
            }
        }

        private void repositoryItemSpinEdit2_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Recomputes the current kind with the same zero arguments used elsewhere, then marks
            // the view for redraw while the depth value is changing.
            _DataOwner.SetHoleExceptions(_ExceptionType, 0, 0);
            glControl.InvalidateView();
        }

        private void frmExceptionView_VisibleChanged(object sender, EventArgs e)
        {
            // Only a form becoming visible matters here. Each re-show after a hide copies the
            // parent viewport again, once a blast is attached.
            if (!Visible)
            {
                return;
            }

            if (_DataOwner != null)
            {
                mnuMainCopyViewSetting_ItemClick(sender, null);
            }
        }
        #endregion

        /// <summary>
        /// Populate the list box,
        /// </summary>
        private void PopulateOptions()
        {
            //add the options to the list box
            listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(Properties.strResources.stExceptHoleType, SPHoleException.HoleType));
            // The list order sets the tab index: entry 0 (hole type) shows the first page and
            // entry 1 (toe burden) shows the second.
            listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(Properties.strResources.stExceptToeBurden, SPHoleException.ToeBurden));
        }

        /// <summary>
        /// Event Handler for the 
        /// selection chagned event of the listhbox
        /// 
        /// Updates the currently displayed exceptions
        /// </summary>
        private void listBoxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            //update the currently displayed options
            tabControlOptions.SelectedTabPageIndex = listBoxSelection.SelectedIndex;

            ListBoxControl lb = sender as ListBoxControl;
            // The index is -1 when the selection is cleared. The exception type is then left
            // unchanged, as it is when no blast is attached.
            if (lb.SelectedIndex == -1 || _DataOwner == null)
                return;
            // The chosen payload becomes the kind used by rendering, printing and Update; the
            // blast recomputes the exceptions before the redraw.
            _ExceptionType = (lb.Items[lb.SelectedIndex] as ListItemHelper<SPHoleException>).Payload;
            _DataOwner.SetHoleExceptions(_ExceptionType, 0, 0);
            glControl.InvalidateView();

            // update title
            if (_PrintMgrTool != null)
            {
                // On the first selection, raised inside Shown, _PrintMgrTool is still null, so the
                // title keeps the window text until the list changes again. Later selections add
                // the entry's Data after the base title, or leave only the base title if no entry
                // matches.
                ListItemHelper<SPHoleException> helper = (ListItemHelper<SPHoleException>)ListItemHelper<SPHoleException>.FindHelperInList(listBoxSelection.Items, _ExceptionType);
                _PrintMgrTool.Title = helper == null ? Properties.strResources.stExceptionView :
                                                       Properties.strResources.stExceptionView + ": " + helper.Data;
            }

            UpdateEnableState();
        }

        private void SetUnits()
        {
            // Setting up labels units
            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Depth);
            labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Depth);
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.PF);
            labelUnitStr4.Text = UnitsMgr.UnitStr(UnitType.PF);

            // The shared editor setup runs again after each unit change, so the spin editors
            // follow the current unit settings.
            UIEditControlsMgr.SetUIEditors(this);
        }
        private void SetControls()
        {
            // The stored values are converted into display units for the editors. _Loading covers
            // all four assignments, so the events they raise do not start GetControls.
            _Loading = true;
            //Update Controls
            spinPowderFactorMin.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPowderFactorMin, UnitType.PF);
            spinPowderFactorMax.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPowderFactorMax, UnitType.PF);
            spinToeBurdenMin.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionToeBurdenMin, UnitType.Depth);
            spinToeBurdenMax.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionToeBurdenMax, UnitType.Depth);
            _Loading = false;
        }

        private void GetControls()
        {
            // This reverses SetControls: display values are converted back to stored units before
            // they are saved to the blast's user settings.
            _DataOwner.UserSettings.ExceptionPowderFactorMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPowderFactorMin.Value), UnitType.PF);
            _DataOwner.UserSettings.ExceptionPowderFactorMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPowderFactorMax.Value), UnitType.PF);
            _DataOwner.UserSettings.ExceptionToeBurdenMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinToeBurdenMin.Value), UnitType.Depth);
            _DataOwner.UserSettings.ExceptionToeBurdenMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinToeBurdenMax.Value), UnitType.Depth);
        }

        private void editor_EditValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;

            // The new thresholds must be saved to UserSettings before SetHoleExceptions
            // recomputes, or the recompute would still use the old limits.
            GetControls();
            SetUnits();

            _DataOwner.SetHoleExceptions(_ExceptionType, 0, 0);
            glControl.InvalidateView();
            UpdateEnableState();
        }
    }
}
