/*
 * Shows a blast's holes in a second OpenGL view, coloured by the selected hole exception type, and
 * can keep that view's viewport in step with a parent view. Load wires the tool manager and the
 * view's render and object callbacks, restores the label and collar options, and hooks the deck
 * and charge selectors. Shown then sets the indicator size, tools, controls and units, selects the
 * first list entry and copies the parent view's settings. A user close only hides the form; the
 * form really closes only through ForceClose or a non-user close reason. PrintRender draws the
 * same filtered holes onto a Graphics for printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Galmevo.SPCommon.Classes;


namespace Galmevo.SPCommon.Forms {
	public partial class frmAnalyticsView : DevExpress.XtraEditors.XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck, IScalePrint {

		/// <summary>
		/// The other view used for viewport synchronisation. SetSynchroniseViews and a real close
		/// use it directly, so it must be assigned before sync is switched or the form is finally
		/// closed.
		/// </summary>
		public Galmevo.EVLibrary.EVOpenGLControl _ParentWindow = null;

		/// <summary>
		/// Blast whose nodes and entities are drawn and printed. Load and Shown tolerate null, but
		/// Shown does almost nothing without an owner.
		/// </summary>
		private SPBlast _DataOwner = null;

		/// <summary>
		/// Chooses which radio group GetSubMode reads, and is passed to every hole render and to
		/// GetAfterPrintRenderData.
		/// </summary>
		private SPHoleException _ExceptionType = SPHoleException.CollarProximity;
		/// <summary>
		/// Display filters passed straight to SPExceptionViewObj.PrintRender; abandoned and
		/// not-drilled holes are also dropped from the print queries unless their flag is set.
		/// </summary>
		private bool _ZoneOfInfluence = false;
		private bool _ShowNotDrilled = false;
		private bool _ShowAbandoned = false;
		/// <summary>
		/// Only these two options are persisted, under the ExceptionView keys read in Load and
		/// written in FormClosing.
		/// </summary>
		private bool _ShowLabels = true;
		private bool _ShowCollarsOnly = true;
		/// <summary>
		/// True while AfterViewportChanged is attached to both controls' _ViewportChanged events.
		/// </summary>
		private bool _SynchroniseViews = false;
		/// <summary>
		/// Set when this form pushes a viewport to the other control, so that an echo from that
		/// control is swallowed once instead of bouncing back.
		/// </summary>
		private bool _SynchronisingViews = false;

		/// <summary>
		/// Deck and charge indexes counted from the other end of the selector list; -1 until a
		/// selection is made.
		/// </summary>
		private int _SelectedDeck = -1;
		private int _SelectedCharge = -1;

		private System.Drawing.Point _LastMouseLocation = new Point(0, 0);
		private bool _HintVisible = false;
		private System.Drawing.Point _HintLastPos = new Point(0, 0);

		/// <summary>
		/// Set only by ForceClose so that FormClosing skips the hide-and-cancel path and runs the
		/// real shutdown.
		/// </summary>
		private bool _ForcedClose = false;
		/// <summary>
		/// Set by the GL control's Load after SetupViewport; paint and resize are ignored until
		/// then so the GL view is never drawn or resized before its viewport exists.
		/// </summary>
		private bool _FormLoaded = false;

		private Galmevo.SPCommon.Classes.MwdValueHeatmap _mwdValueHeatmap;
		private Galmevo.SPCommon.Tools.SPPrintMgrTool _PrintMgrTool;

		/// <summary>
		/// Bound to this form in the constructor so that Load can register position and size memory
		/// and FormClosing can save it.
		/// </summary>
		private readonly UserInterfacePrefsMgr _UIPrefs;




		public frmAnalyticsView() {

			InitializeComponent();

			_UIPrefs = new UserInterfacePrefsMgr(this as Form);
		}




		/// <summary>
		/// Shared with glControl; Load gives it the entity owner, edit view, bar manager and parent
		/// form, and it is registered and unregistered as an observer alongside the form.
		/// </summary>
		private Galmevo.EVLibrary.ToolManager _ToolManager = new Galmevo.EVLibrary.ToolManager();

		/// <summary>
		/// Exposes the GL control rather than the form itself as the data view.
		/// </summary>
		[Browsable(false)]
		public IDataView Viewer {
			get {
				return glControl;
			}
		}

		[Browsable(false)]
		public SPBlast DataOwner {
			get {
				return _DataOwner;
			}
			set {
				_DataOwner = value;
			}
		}


		/// <summary>
		/// True only while Load runs. _MaxDecks is the count used to turn selector positions into
		/// reversed indexes.
		/// </summary>
		private bool _Loading = false;
		private int _MaxDecks = 0;



		#region "Form Events"

		/// <summary>
		/// Load wires everything that does not need the data owner's settings; that work is left to
		/// Shown. The selector handlers are attached last, so the restored option values set
		/// earlier cannot trigger a deck or charge refresh.
		/// </summary>
		private void frmExceptionView_Load(object sender, EventArgs e) {

			_Loading = true;

			// Register for UI Preferences loading
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

			// Register for UI Preferences updated event
			Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);
			// Registers the form so Notification receives preference, projection and add/delete
			// messages.
			NotificationMgr.RegisterObserver(this);

			// Setup the tool manager
			this.glControl.ToolManager = this._ToolManager;
			// The explicit cast requires a non-null owner to implement IEntityOwner; a null owner
			// passes through as null.
			this._ToolManager.EntityOwner = (Galmevo.EVLibrary.IEntityOwner)this._DataOwner;
			NotificationMgr.RegisterObserver(_ToolManager);

			// Setup a reference to the edit view for each tool
			this._ToolManager.EditView = this.glControl;

			// Setup the barmanager for the tool manager
			this._ToolManager._BarManager = this.barManager1;

			this._ToolManager._ParentForm = this;

			// The analytics view is an orthographic plan-style view with the control's own zooming
			// disabled.
			this.glControl.Perspective = false;
			this.glControl.Zoomable = ZoomMode.None;
			this.glControl.DataOwner = this._DataOwner;
			this.glControl.BeforeRender += BeforeRender;
			this.glControl.AfterRender += AfterRender;
			this.glControl.GetViewObjectsDelegate += GetViewObjects;
			this.glControl._TextPrinterOptions = Galmevo.EVLibrary.TextPrinter.Graphics.TextPrinterOptions.SPExceptions;
			this.glControl.UniqueID = _UniqueID;

			// Reads the persisted options, defaulting to true, and mirrors them into the bar check
			// items.
			_ShowLabels = Calnoza.WinForms.AppUtils.UserData.asBool("ExceptionView/ShowLabels", true);
			barShowLabels.EditValue = _ShowLabels;
			_ShowCollarsOnly = Calnoza.WinForms.AppUtils.UserData.asBool("ExceptionView/ShowCollarsOnly", true);
			barShowCollarsOnly.EditValue = _ShowCollarsOnly;

			// The other three flags are not persisted, so each new form starts with them off.
			this.mnuZoneOfInfluence.EditValue = _ZoneOfInfluence;
			this.mnuShowAbandoned.EditValue = _ShowAbandoned;
			this.mnuShowNotDrilled.EditValue = _ShowNotDrilled;

			// Tab headers are hidden, so option pages can only be switched from code.
			this.tabControlOptions.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;

			ucDeckSelector.OnUpdate += DeckSelected;
			ucChargeSelector.OnUpdate += ChargeSelected;

			_Loading = false;
		}


		/// <summary>
		/// Runs after Load, once the form is first displayed. Everything past the owner check
		/// depends on _DataOwner and its UserSettings.
		/// </summary>
		private void frmExceptionView_Shown(object sender, EventArgs e) {

			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);

			// The deck selector lists all decks, while the charge selector is limited to charges.
			ucDeckSelector.ChargesOnly = false;
			ucChargeSelector.ChargesOnly = true;

			if( _DataOwner == null ) return;

			this.SetIndicatorSize(_DataOwner.UserSettings.ExceptionIndicatorSize);

			this.glControl.TextureProvider = new SPHoleBitmaps(this.glControl);
			this.glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

			SetAllTools();

			SetControls();
			SetUnits();

			PopulateListboxSelection();

			// Selecting index 0 assumes PopulateListboxSelection added at least one entry.
			this.listBoxSelection.SelectedIndex = 0;

			// Call the invalidate view
			this.glControl.InvalidateView();

			// Copies the current view settings by calling the menu handler directly with a null
			// event argument.
			this.mnuMainCopyViewSetting_ItemClick(sender, null);

			UpdateEnableState();
		}



		/// <summary>
		/// ProximityCalc.Enabled follows the form's visibility. When the form reappears after a
		/// hide, the view settings are copied again and the selection handler is re-run to refresh
		/// the display.
		/// </summary>
		private void frmExceptionView_VisibleChanged(object sender, EventArgs e) {

			if( _DataOwner == null ) return;

			_DataOwner.ProximityCalc.Enabled = this.Visible;
			if( Visible == true ) {
				this.mnuMainCopyViewSetting_ItemClick(sender, null);
				this.listBoxSelection_SelectedIndexChanged(sender, null);
			}
		}



		/// <summary>
		/// Options and UI preferences are saved first, so they persist on both the hide path and
		/// the real close.
		/// </summary>
		private void frmExceptionView_FormClosing(object sender, FormClosingEventArgs e) {

			AppUtils.UserData.SetValue("ExceptionView/ShowLabels", _ShowLabels);
			AppUtils.UserData.SetValue("ExceptionView/ShowCollarsOnly", _ShowCollarsOnly);

			_UIPrefs.Save();

			// A user close hides the form instead: proximity work stops, sync is switched off and
			// its menu item released, and focus returns to the main form.
			if( e.CloseReason == CloseReason.UserClosing && _ForcedClose == false ) {
				this._DataOwner.ProximityCalc.Enabled = false;
				SetSynchroniseViews(false);
				mnuSynchroniseViews.Down = false;

				e.Cancel = true;
				this.Hide();

				Calnoza.WinForms.AppUtils.MainForm.Focus();
				return;
			}

			// Remove hooks into viewport changes of "the other viewer"
			this._ParentWindow._ViewportChanged -= AfterViewportChanged;

			// Reached only on a real close, so the observers stay registered while the form is
			// merely hidden.
			NotificationMgr.UnRegisterObserver(this);
			NotificationMgr.UnRegisterObserver(this._ToolManager);

			e.Cancel = false;
		}

		/// <summary>
		/// GL resources are released only after the close has gone through, never on the cancelled
		/// hide path.
		/// </summary>
		private void frmExceptionView_FormClosed(object sender, FormClosedEventArgs e) {
			this.glControl.FreeGlResources();
		}

		#endregion

		#region "Support Methods"

		private const double INDICATOR_SCALE = 2.0;


		/// <summary>
		/// Returns the selected index of the radio group that belongs to the current exception
		/// type. For example, DrillingAccuracy with its second option chosen returns 1. Any type
		/// without a sub-mode returns -1.
		/// </summary>
		private int GetSubMode() {
			switch( _ExceptionType ) {
				case SPHoleException.DrillingAccuracy:
					return radioGroupDrillingAccuracyMode.SelectedIndex;
				case SPHoleException.LoadingAccuracyMass:
					return radioGroupLoadingAccuracyType.SelectedIndex;
				case SPHoleException.LoadingAccuracy:
					return radioGroupHorizonAccuracyType.SelectedIndex;
				default:
					return -1;
			}
		}


		#endregion

		#region "Control Events"


		/// <summary>
		/// Reverses the selector position. With _MaxDecks = 5, a selector position of 0 gives
		/// _SelectedDeck = 4, and position 4 gives 0. Exceptions are then recomputed before the
		/// view is invalidated.
		/// </summary>
		private void DeckSelected(object sender, EventArgs e) {

			_SelectedDeck = _MaxDecks - this.ucDeckSelector.SelectedDeck - 1;
			SetHoleExceptions();
			this.glControl.InvalidateView();
			UpdateEnableState();
		}


		/// <summary>
		/// Uses the same _MaxDecks reversal as DeckSelected, applied to the charge selector.
		/// </summary>
		private void ChargeSelected(object sender, EventArgs e) {

			_SelectedCharge = _MaxDecks - this.ucChargeSelector.SelectedDeck - 1;
			SetHoleExceptions();
			this.glControl.InvalidateView();
			UpdateEnableState();
		}


		/// <summary>
		/// Both controls call this when their viewport changes. If copying a viewport raises the
		/// receiving control's event, that echo arrives with _SynchronisingViews set, clears it and
		/// returns. For example, a pan in glControl pushes to the parent, and the parent's echo is
		/// then dropped.
		/// </summary>
		private void AfterViewportChanged(Galmevo.EVLibrary.EVOpenGLControl openGLControl) {

			if( _SynchronisingViews ) {
				_SynchronisingViews = false;
				return;
			}

			_SynchronisingViews = true;


			// The control that changed is the source; the other control copies its viewport and
			// both are refreshed.
			if( openGLControl == glControl ) {
				_ParentWindow.SetViewportFromOther(glControl);
				_ParentWindow.Invalidate();
				_ParentWindow.Refresh();
				glControl.Refresh();
			}
			else {
				glControl.SetViewportFromOther(_ParentWindow);
				glControl.Invalidate();
				glControl.Refresh();
				_ParentWindow.Refresh();
			}
		}

		#endregion

		#region "Form Methods"

		/// <summary>
		/// Attaches or detaches AfterViewportChanged on both controls together. The
		/// copy-view-settings command is disabled while sync is on.
		/// </summary>
		private void SetSynchroniseViews( bool set) {

			if( set ) {
				_SynchroniseViews = true;
				glControl._ViewportChanged += AfterViewportChanged;
				_ParentWindow._ViewportChanged += AfterViewportChanged;
			}
			else {
				_SynchroniseViews = false;
				glControl._ViewportChanged -= AfterViewportChanged;
				_ParentWindow._ViewportChanged -= AfterViewportChanged;
			}

			mnuMainCopyViewSetting.Enabled = !_SynchroniseViews;
	}


		#endregion

		#region IFloatingWindow Members

		/// <summary>
		/// Rebinds the GL control to the current owner, for use when DataOwner is replaced after
		/// Load.
		/// </summary>
		public void InitialiseView() {
			this.glControl.DataOwner = this._DataOwner;
		}

		public void ZoomAll() {
			this.glControl.ZoomAll();
		}

		public void InvalidateView() {
			this.glControl.InvalidateView();
		}

		/// <summary>
		/// The getter always returns the resource string; the setter changes only the window Text,
		/// so a set value is not read back.
		/// </summary>
		public string Caption {
			get {
				return Galmevo.SPCommon.Properties.StrResources.stAnalyticsWindow;
			}
			set {
				this.Text = value;
			}
		}

	public string SubCaption {
			get {
				return "";
			}
		}

		public Bitmap SmallImage {
			get {
				return Galmevo.SPCommon.Properties.Resources.OR3471_Icons_Exceptions_View;
			}
		}

		public Bitmap LargeImage {
			get {
				return Galmevo.SPCommon.Properties.Resources.OR3471_Icons_Exceptions_View32;
			}
		}

		/// <summary>
		/// The flags are set before Close, so FormClosing takes the real shutdown path and the tool
		/// manager knows its owner is closing.
		/// </summary>
		public void ForceClose() {
			_ForcedClose = true;
			_ToolManager.OwnerForceClose = true;
			this.Close();
		}

		#endregion



		/// <summary>
		/// Each message check is independent. A preferences update re-applies editors, controls,
		/// units and background. A projection change from the main window is copied only while sync
		/// is on. Any entity add or delete repopulates the gamma data.
		/// </summary>
		public void Notification(NotificationMessage anObject) {

			if( anObject is NotifyPreferencesUpdated ) {
				Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);
				SetControls();
				SetUnits();
				this.glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
				this.glControl.Invalidate();
				this.glControl.Refresh();
				RefreshView();
			}

			NotificationSelectionChanged selectionChanged = anObject as NotificationSelectionChanged;
			NotificationOpenGLChangeProjection changedProjection = anObject as NotificationOpenGLChangeProjection;

			if( changedProjection != null && _SynchroniseViews && changedProjection._glControl.UniqueID == "MAIN_WINDOW") {
				this.glControl.SetViewportFromOther(_ParentWindow);
				this.glControl.InvalidateView();
			}

			NotificationAddDeleteEntity addDeleteEntity = anObject as NotificationAddDeleteEntity;
			if( addDeleteEntity != null ) {
				PopulateGammaData();
			}
		}


		/// <summary>
		/// Painting is skipped until the GL control's Load has set up the viewport.
		/// </summary>
		private void evOpenGLControl1_Paint(object sender, PaintEventArgs e) {
			if( !_FormLoaded ) return;
			this.glControl.DoPaint();
		}



		/// <summary>
		/// The flag is set before SetupViewport, so paint and resize events from here on go to the
		/// GL control.
		/// </summary>
		private void evOpenGLControl1_Load(object sender, EventArgs e) {
			_FormLoaded = true;
			this.glControl.SetupViewport();
		}

		/// <summary>
		/// Resizes the GL viewport and invalidates the control so it repaints at the new size.
		/// </summary>
		private void evOpenGLControl1_Resize(object sender, EventArgs e) {
			if( !_FormLoaded ) return;
			this.glControl.ResizeWindow();
			this.glControl.Invalidate();
		}





		#region IScalePrint Members

		/// <summary>
		/// In collars-only mode, only holes are drawn. Otherwise non-hole entities on visible
		/// layers are drawn first through their own PrintRender, and the filtered holes are drawn
		/// over them. GetSubMode is re-read for each hole, and the gamma trace name is null when no
		/// string item is selected.
		/// </summary>
		public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint) {

			// Render the collar point
			if( _ShowCollarsOnly ) {

				// Keeps visible holes, dropping abandoned or not-drilled ones unless their show
				// flags are set.
				IEnumerable<SPHole> holes = from x in _DataOwner.Nodes.OfType<SPHole>() where x.IsVisible()
										where _ShowAbandoned || x.IsAbandoned == false
										where _ShowNotDrilled || x.NotDrilled == false
										select x;

				foreach( var hole in holes )
					SPExceptionViewObj.PrintRender(gr, rect, viewport, hole, _ExceptionType, GetSubMode(), _ShowLabels, SPExceptionViewObj.DrawElements.All,
											_ZoneOfInfluence, _ShowAbandoned, _ShowNotDrilled, listboxGammaTraceNames.SelectedItem as string, false);
			}
			else {
				IEnumerable<BaseEntity> objects = from x in _DataOwner.Entities()
												  where x.Layer.Visible == true && !(x is BaseHole)
												  select x;

				foreach( var obj in objects )
					obj.PrintRender(gr, rect, viewport, screenPrint);

				IEnumerable<SPHole> holes = from x in _DataOwner.Nodes.OfType<SPHole>() where x.IsVisible()
										where _ShowAbandoned || x.IsAbandoned == false
										where _ShowNotDrilled || x.NotDrilled == false
										select x;

				foreach( var hole in holes )
					SPExceptionViewObj.PrintRender(gr, rect, viewport, hole, _ExceptionType, GetSubMode(), _ShowLabels, SPExceptionViewObj.DrawElements.All,
											_ZoneOfInfluence, _ShowAbandoned, _ShowNotDrilled, listboxGammaTraceNames.SelectedItem as string, false);
			}
		}

		/// <summary>
		/// Packs the exception type and sub-mode, so post-print handling can tell which analysis
		/// was printed.
		/// </summary>
		public object GetAfterPrintRenderData() {
			return new Tuple<SPHoleException, int>(_ExceptionType, GetSubMode());
		}


		/// <summary>
		/// Reports a single translation view; ShowTranslationView ignores its index and just shows
		/// the form.
		/// </summary>
		public int GetNumTranslationViews() {
			return 1;
		}

		public void ShowTranslationView(int view) {
			this.Show();
		}

		#endregion

		#region "Designer Fields"

		private BarManager barManager1;
		private Bar bar1;
		private Bar bar3;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private ImageCollection imageCollection1;
		private BarButtonItem mnuMainPrint;
		private BarButtonItem mnuMainCopy;
		private BarButtonItem mnuZoomAllTool;
		private BarButtonItem mnuMainRotateNorth;
		/// <summary>
		/// The analytics GL control that the tool manager, render callbacks and sync handlers all
		/// act on.
		/// </summary>
		private Galmevo.EVLibrary.EVOpenGLControl glControl;
		private BarStaticItem mnuStatusMouseCoords;
		private BarStaticItem barStaticItem1;
		private BarButtonItem mnuPopupCloseTool;
		private BarEditItem barShowLabels;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
		private PopupMenu popupMenuTools;
		private BarButtonItem mnuMainSelect;
		private BarButtonItem mnuZoomInTool;
		private BarButtonItem mnuZoomOutTool;
		private BarButtonItem mnuViewResetOrientation;
		private BarButtonItem mnuUndoZoomTool;
		private BarButtonItem mnuMainNullTool;
		private BarButtonItem mnuMainCopyViewSetting;
		private BarButtonItem mnuPanTool;
		private BarButtonItem mnuViewPlanView;
		private BarButtonItem mnuZoomTool;
		private BarButtonItem mnuTextBigger;
		private BarButtonItem mnuTextSmaller;
		private BarAndDockingController barAndDockingController1;
		private PanelControl panelControl1;
		private ListBoxControl listBoxSelection;
		private DevExpress.XtraTab.XtraTabControl tabControlOptions;
		private DevExpress.XtraTab.XtraTabPage TSProximity;
		private LabelControl labelControl1;
		private DevExpress.XtraTab.XtraTabPage TSProfileMap;
		private SimpleButton btnHoleMeasurementTool;
		private SpinEdit spinThreshold;
		private SpinEdit spinElevation;
		private LabelControl labelControl2;
		private DevExpress.XtraTab.XtraTabPage TSWaterRecharge;
		private RadioGroup radioRechargeUnit;
		private LabelControl labelControl3;
		private LabelControl labelUnitStr2;
		private LabelControl labelControl5;
		private SpinEdit spinRechargeMax;
		private LabelControl labelUnitStr1;
		private LabelControl labelControl4;
		private SpinEdit spinRechargeMin;
		private DevExpress.XtraTab.XtraTabPage TSPowderFactor;
		private LabelControl labelUnitStr4;
		private LabelControl labelControl7;
		private SpinEdit spinPowderFactorMax;
		private LabelControl labelUnitStr3;
		private LabelControl labelControl6;
		private SpinEdit spinPowderFactorMin;
		private DevExpress.XtraTab.XtraTabPage TSLoadingAccuracy;
		private SpinEdit spinLoadingAccuracyTolerancePC;
		private LabelControl labelControl8;
		private LabelControl labelUnitStr5;
		private LabelControl labelUnitStr6;
		private RadioGroup radioGroupCategory;
		private BarEditItem mnuMainIndicatorSize;
		private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar1;
		private DevExpress.XtraTab.XtraTabPage TSTemperature;
		private ColorPickEdit colorPickExtreme;
		private ColorPickEdit colorPickHot;
		private ColorPickEdit colorPickWarm;
		private ColorPickEdit colorPickCold;
		private LabelControl labelUnitStr8;
		private SpinEdit spinExtremeTemperature;
		private LabelControl labelControl10;
		private LabelControl labelUnitStr7;
		private LabelControl labelUnitStr9;
		private SpinEdit spinHotTemperature;
		private SpinEdit spinWarmTemperature;
		private LabelControl labelControl13;
		private LabelControl labelControl14;
		private DevExpress.XtraTab.XtraTabPage TSDrillDepth;
		private ComboBoxEdit comboDrillDepthCompare;
		private LabelControl labelControl11;
		private FlyoutPanel flyoutPanel1;
		private FlyoutPanelControl flyoutPanelControl1;
		private DevExpress.XtraCharts.ChartControl chartControl1;
		private ToolTipController toolTipController1;
		private System.Windows.Forms.Timer timer1;
		private DevExpress.XtraTab.XtraTabPage TSDrillingVariance;
		private LabelControl labelUnitStr12;
		private SpinEdit spinDrillingVarianceThreshold;
		private LabelControl labelControl15;
		private CheckEdit checkDrillingVarianceAtToe;
		private BarEditItem barShowCollarsOnly;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private RadioGroup radioGroupPowderFactorMode;
		private DevExpress.XtraTab.XtraTabPage TSEnergyFactor;
		private RadioGroup radioGroupEnergyFactorMode;
		private LabelControl labelUnitStr14;
		private LabelControl labelControl16;
		private SpinEdit spinEnergyFactorMax;
		private LabelControl labelUnitStr13;
		private LabelControl labelControl18;
		private SpinEdit spinEnergyFactorMin;
		private CheckEdit checkUseHoleTypeTolerances;
		private SimpleButton btnDrillingVarianceSetTolerances;
		private DevExpress.XtraTab.XtraTabPage TSDrillingAccruacy;
		/// <summary>
		/// This group and the loading and horizon accuracy groups below are what GetSubMode reads
		/// for their exception types.
		/// </summary>
		private RadioGroup radioGroupDrillingAccuracyMode;
		private SimpleButton btnDrillingAccuracySetTolerances;
		private ComboBoxEdit comboDrillingAccuracyMode;
		private CheckEdit checkDrillingAccuracyShowVariance;
		private Galmevo.CommonDesign.Controls.ucToleranceRangeEditor ucToleranceRangeEditor1;
		private DevExpress.XtraTab.XtraTabPage TSHorizonAccuracy;
		private Galmevo.CommonDesign.Controls.ucDeckSelector ucChargeSelector;
		private Galmevo.CommonDesign.Controls.ucDeckSelector ucDeckSelector;
		private PanelControl panelControl2;
		private CheckEdit chkShowTolerance;
		private CheckEdit chkShowHorizonTolerances;
		private PanelControl panelControl3;
		private LabelControl labelControl9;
		private CheckEdit checkDrillingAccuracyWithinTolerance;
		private CheckEdit checkDrillingAccuracyOverdrill;
		private CheckEdit checkDrillingAccuracyUnderdrill;
		private RadioGroup radioCollarProximityThresholdType;
		private DropDownButton btnTemperatureResetToDefault;
		private BarButtonItem mnuTemperatureResetFromBlastIq;
		private PopupMenu popupTemperatureReset;
		private BarButtonItem mnuRotateViewsTool;
		private BarButtonItem mnu3DRotateTool;
		private BarButtonItem mnuSynchroniseViews;
		private BarEditItem mnuZoneOfInfluence;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraTab.XtraTabPage TSStrataDefinition;
		private SimpleButton btnStrataRules;
		/// <summary>
		/// Its selected item supplies the gamma trace name passed to every hole print render.
		/// </summary>
		private ListBoxControl listboxGammaTraceNames;
		private BarEditItem mnuShowNotDrilled;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
		private BarEditItem mnuShowAbandoned;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit5;
		private BarButtonItem mnuViewSetBlastOrientation;
		private SimpleButton btnLoadingAccuracySetTolerances;
		private RadioGroup radioGroupLoadingAccuracyType;
		private LabelControl labelControl12;
		private ComboBoxEdit comboLoadingAccuracyCompareTo;
		private CheckEdit checkLoadingAccuracyUserDefinedTolerances;
		private SpinEdit spinLoadingAccuracyToleranceKg;
		private LabelControl labelUnitStr15;
		private SimpleButton btnHorizonAccuracySetTolerances;
		private RadioGroup radioGroupHorizonAccuracyType;
		private LabelControl labelControl17;
		private ComboBoxEdit comboHorizonAccuracyCompareTo;
		private DevExpress.XtraTab.XtraTabPage TSTemperatureTrend;
		private LabelControl labelControl23;
		private LabelControl labelControl22;
		private LabelControl labelControl21;
		private LabelControl labelControl20;
		private LabelControl labelControl19;
		private ColorPickEdit colorTempTrendColorStable;
		private ColorPickEdit colorTempTrendColorUnstable;
		private SpinEdit spinTempTrendMinMeasurements;
		private SpinEdit spinTempTrendTempChange;
		private SpinEdit spinTempTrendTimePeriod;
		private CheckEdit checkTemperatureAboveAmbient;
		private LabelControl labelControl24;
		private CheckEdit checkAbsoluteTemperature;
		private SpinEdit spinTrendRelativeTemperature;
		private LabelControl labelControl26;
		private SpinEdit spinTrendAbsoluteTemperature;
		private LabelControl labelControl25;
		private LabelControl labelUnitStr17;
		private LabelControl labelUnitStr16;
		private LabelControl labelControl27;
		private LabelControl labelUnitStr18;
		private LabelControl labelControl28;
		private ColorPickEdit colorTempTrendColorAmbient;
		private DevExpress.XtraTab.XtraTabPage TSPenetrationRate;
		private LabelControl labelUnitStr20;
		private LabelControl labelControl30;
		private SpinEdit spinPenetrationRateMax;
		private LabelControl labelUnitStr19;
		private LabelControl labelControl32;
		private SpinEdit spinPenetrationRateMin;

		#endregion
	}
}
