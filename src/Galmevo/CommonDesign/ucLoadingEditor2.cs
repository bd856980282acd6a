/*
 * Draws a blast hole's charge column as an editable chart and turns mouse actions on it into
 * undoable changes to the hole's loading. SetBlasthole caches the hole's lengths and its water,
 * grade and intercept fractions, and SetupCoords lays out the planned, design and as-loaded
 * outlines. Each paint runs Render, which redraws the columns and rebuilds the hotspot list that
 * the mouse handlers hit-test. The handlers form a state machine on _MouseState: tool buttons arm
 * insert, delete or select modes, and the middle button pans. Each edit opens an undo transaction,
 * changes the loading, commits, then repaints and refreshes the blast context's views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign.Classes;
using static Galmevo.CommonDesign.Classes.MwdRockStrataDefinition;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.CommonDesign
{
	public class ucLoadingEditor2 : DevExpress.XtraEditors.XtraUserControl, IucTranslationCheck, ILoadingEditor
	{
		const double MAX_ZOOM = 5.0;
		const double MIN_ZOOM = 0.5;
		/// <summary>
		/// Pan bound in hole fractions; used only by the clamp in the middle-button pan handler.
		/// </summary>
		const double MIN_PAN = 0.5;
		const int INFO_DECAY_TIME = 5000;
		/// <summary>
		/// Rest time in milliseconds before hover info appears. Each mouse move in Default mode
		/// restarts the one-shot move timer, so the box opens only after the pointer stays still
		/// for 750 ms over a hotspot.
		/// </summary>
		const int INFO_STILL_TIME = 750;
		const int DRAG_TOL = 5;
		const int MIN_TEXT_WIDTH = 150;
		/// <summary>
		/// Pixel width of the intercept tape at the control's edge. It is also the length of the
		/// collar stubs on either side of each column and serves as several label offsets.
		/// </summary>
		const int TAPE_WIDTH = 10;
		/// <summary>
		/// Pixel width of each hole column. SetupCoords places the planned column from x 200 to
		/// 220, and several labels sit one HOLE_WIDTH to the right of a column.
		/// </summary>
		const int HOLE_WIDTH = 20;
		/// <summary>
		/// Side of the square drop box under the editable column's bottom, in pixels. The design
		/// view also uses it as the sideways shift for the grade RL label.
		/// </summary>
		const int HOLE_EXTENSION = 30;
		/// <summary>
		/// Vertical gap above and below the columns, added to the button row height in SetupCoords.
		/// The design view's left-hand initiation text also starts at this x.
		/// </summary>
		const int TOP_MARGIN = 45;
		/// <summary>
		/// Pixel size of an initiation point marker: a dot without a primer, a small rectangle with
		/// one.
		/// </summary>
		const int PRIMER_SIZE = 4;
		/// <summary>
		/// Length each recent-pick list behind the Add drop-down is cut back to after a new pick.
		/// </summary>
		const int MAX_HISTORY = 5;
		/// <summary>
		/// Hit areas for the editable view. Render clears and refills them on every paint and sorts
		/// them by rank, so a plain loop finds the most specific item first.
		/// </summary>
		List<BaseHotspot> _Hotspots = new List<BaseHotspot>();
		/// <summary>
		/// Outline of the editable loading column; every screen-to-depth conversion in the mouse
		/// handlers uses it. SetupCoords replaces these initial values once a hole is set.
		/// </summary>
		Rectangle _HoleOutline = new Rectangle(100, 100, 30, 400);
		/// <summary>
		/// Outline used when the design loading is shown instead of the editable one.
		/// </summary>
		Rectangle _DesignHoleOutline = new Rectangle(100, 100, 30, 400);
		/// <summary>
		/// Outline of the as-loaded column, drawn only when the hole has actual data.
		/// </summary>
		Rectangle _ActualHoleOutline = new Rectangle(100, 100, 30, 400);
		/// <summary>
		/// Drop box just below the editable outline, where InsertDeck accepts a click past the hole
		/// bottom.
		/// </summary>
		Rectangle _HoleExtension = new Rectangle(100, 500, HOLE_EXTENSION, HOLE_EXTENSION);
		/// <summary>
		/// Ratio of each loading's length to the longest length SetupCoords considers, from 0 to 1.
		/// It sets each outline's height, so the three columns share one depth scale.
		/// </summary>
		float _LoadingScale = 1;
		float _DesignScale = 1;
		float _ActualScale = 1;
		/// <summary>
		/// Zoom factor applied in every fraction-to-pixel conversion; at 1 the whole hole fits the
		/// outline. The pan clamps and the insert-deck edge band divide by it.
		/// </summary>
		double _Scale = 1.0;
		/// <summary>
		/// Position of the press that started a hotspot action or pan. The pan handler moves it
		/// along on each step, so deltas stay incremental.
		/// </summary>
		Point _StartCoords;
		/// <summary>
		/// Hotspot under the pointer in Default and Delete modes, or the one being pressed or
		/// dragged. Delete, edit and move act on its Target.
		/// </summary>
		BaseHotspot _ActiveHotSpot;
		/// <summary>
		/// Hotspot whose info box is open, so ShowInfo can tell a new hover from a repeat on the
		/// same item.
		/// </summary>
		BaseHotspot _InfoHotSpot;
		/// <summary>
		/// Current interaction mode. The mouse handlers branch on it, and most actions return it to
		/// Default.
		/// </summary>
		HotspotMouseStates _MouseState;
		/// <summary>
		/// Hole fraction shown at the top of the view. At 0 the collar sits at the outline top;
		/// negative values show space above the collar.
		/// </summary>
		double _PanPos;
		/// <summary>
		/// Pointer position for the drag or insert guide line; an X of -1 switches the guide off.
		/// </summary>
		Point _MouseLoc;
		/// <summary>
		/// One-shot timer that closes the info box after INFO_DECAY_TIME.
		/// </summary>
		System.Timers.Timer _InfoHideTimer = new System.Timers.Timer(INFO_DECAY_TIME);
		/// <summary>
		/// One-shot timer restarted on each hover move; when it fires, the hovered hotspot's info
		/// box is shown.
		/// </summary>
		System.Timers.Timer _MoveTimer = new System.Timers.Timer(INFO_STILL_TIME);
		Calnoza.WinForms.frmInfoBox _InfoBox;
		/// <summary>
		/// Which profile series, if any, is plotted in the panel left of the column; btnData cycles
		/// it.
		/// </summary>
		DataDisplayMode _DataMode;
		/// <summary>
		/// Custom cursors built from embedded resources in the constructor; MovePtCur exposes one
		/// of them.
		/// </summary>
		internal Cursor _DeletePtCur, _DeleteDeckCur, _InsertPtCur, _InsertDeckCur, _MovePtCur;
		/// <summary>
		/// Recent explosive picks, newest first; restored from and saved through ExplChoices.
		/// </summary>
		List<ExplChoice> _ExplChoices = new List<ExplChoice>();
		/// <summary>
		/// Explosive choice armed for InsertDeck mode.
		/// </summary>
		ExplChoice _SelectedExpl;
		/// <summary>
		/// Recent initiation-system picks, newest first; restored from and saved through ISChoices.
		/// </summary>
		List<ISChoice> _ISChoices = new List<ISChoice>();
		/// <summary>
		/// Initiation-system choice armed for InsertPt mode.
		/// </summary>
		ISChoice _SelectedIS;
		/// <summary>
		/// The hole as an undo object, set by SetBlasthole when the hole implements
		/// IUndoDataObject. Edits invalidate it and pass it, cast to BaseHole, in the OnUpdate
		/// arguments.
		/// </summary>
		IUndoDataObject _UndoHole;
		/// <summary>
		/// Hole being shown; null until SetBlasthole. Most drawing and all edits read its Loading.
		/// </summary>
		IBlastHoleData _Hole;
		/// <summary>
		/// MWD sections behind the MWD profile; null when no log data source is configured.
		/// </summary>
		List<MwdSection> _Sections;
		/// <summary>
		/// Colour per intercept band, indexed by intercept. When null, bands alternate silver and
		/// black.
		/// </summary>
		List<Color> _StrataColors;
		/// <summary>
		/// Per-intercept flag that appends '*' to the intercept's letter.
		/// </summary>
		List<bool> _StrataStar;
		/// <summary>
		/// Collar level used for RL labels; a value of 1E20 or above hides them.
		/// </summary>
		double _CollarRL = 10000.0;
		/// <summary>
		/// Water height as a fraction of hole length, measured up from the bottom; 0 draws no
		/// water.
		/// </summary>
		double _Water;
		/// <summary>
		/// Fraction of hole length from the bottom to where the water strip starts.
		/// </summary>
		double _WaterStart;
		/// <summary>
		/// Wet-sides height as a fraction of hole length from the bottom.
		/// </summary>
		double _WetSides;
		/// <summary>
		/// When set, the water-measures conflict warning is drawn near the collar.
		/// </summary>
		bool _WaterConflict;
		double _Diameter = 89.0;
		double _HoleLength = 15.0;
		/// <summary>
		/// Hole angle in radians from the vertical: deck RLs subtract depth × cos(angle) from the
		/// collar level.
		/// </summary>
		double _HoleAngle;
		/// <summary>
		/// Grade depth as a fraction of hole length. The default -1 lies outside the window at zoom
		/// 1 and zero pan, so no grade line shows before a hole is set.
		/// </summary>
		double _Grade = -1.0;
		/// <summary>
		/// Intercept depths as hole fractions, in the hole's intercept order.
		/// </summary>
		double[] _Intercepts = new double[0];
		/// <summary>
		/// Hole label drawn above each column.
		/// </summary>
		string _HoleID = "A1";
		/// <summary>
		/// Per-deck hint text for the deck hotspots, rebuilt at the start of each Render.
		/// </summary>
		string[] _DeckHints;
		/// <summary>
		/// When set, the design view labels RLs from this collar level instead of the hole's.
		/// </summary>
		double? _DesignCollar;
		/// <summary>
		/// Profile series for the data panel. All are null until the first paint with a data mode
		/// loads them, and SetBlasthole resets them.
		/// </summary>
		XYSeries _BurdenSeries;
		XYSeries _SpacingSeries;
		XYSeries _AreaSeries;
		XYSeries _BurdenXSeries;
		XYSeries _BurdenSqSeries;
		XYSeries _MwdSeries;
		/// <summary>
		/// Blocks dragging, double-click editing and the Add, Delete and Empty buttons. It is set
		/// from whether the hole has actual loading data.
		/// </summary>
		bool _Readonly;
		/// <summary>
		/// True when the hole has any as-loaded data, even inconsistent data. It turns on the third
		/// column and read-only mode.
		/// </summary>
		bool _HasActual;
		/// <summary>
		/// Shows the design loading instead of the editable one; mouse input is ignored while it is
		/// set.
		/// </summary>
		bool _ShowDesign;
		/// <summary>
		/// Sides for explosive, IS, depth, RL and intercept labels. DontShow hides the item
		/// wherever the drawing code checks it.
		/// </summary>
		LoadDiaShowPosition _ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
		LoadDiaShowPosition _ISDataPosition;
		LoadDiaShowPosition _DepthPosition = LoadDiaShowPosition.ShowOnLeft;
		LoadDiaShowPosition _RLPosition;
		LoadDiaShowPosition _InterceptPosition;
		bool _ShowHoleID = true;
		bool _ShowIS = true;
		bool _ShowExpl = true;
		bool _ShowWater = true;
		bool _ShowGrade = true;
		bool _ShowDiam = true;
		/// <summary>
		/// Shows estimated as-loaded values in italics instead of as placeholder text.
		/// </summary>
		bool _ShowInferredValues;

		#region Public Interface

		public ucLoadingEditor2()
		{
			// Designer controls must exist before the timers and cursors are wired.
			InitializeComponent();
			_InfoHideTimer.Elapsed += OnInfoTimer;
			// Both timers are one-shot: each Start arms a single Elapsed, so the hover and hide
			// delays restart rather than repeat.
			_InfoHideTimer.AutoReset = false;
			_MoveTimer.Elapsed += OnMoveTimer;
			_MoveTimer.AutoReset = false;
			// Elapsed is raised on the UI thread, so ShowInfo can create forms safely.
			_MoveTimer.SynchronizingObject = this;
			// No guide line until a drag or insert mode sets a position.
			_MouseLoc = new Point(-1, 0);

			// Cursors are read from embedded cursor images through memory streams.
			_DeletePtCur = new Cursor(new System.IO.MemoryStream(Galmevo.CommonDesign.Properties.Resources.LoadEditDeletePt));
			_DeleteDeckCur = new Cursor(new System.IO.MemoryStream(Galmevo.CommonDesign.Properties.Resources.LoadEditDeleteEx));
			_InsertPtCur = new Cursor(new System.IO.MemoryStream(Galmevo.CommonDesign.Properties.Resources.LoadEditInsPt));
			_InsertDeckCur = new Cursor(new System.IO.MemoryStream(Galmevo.CommonDesign.Properties.Resources.LoadEditInsEx));
			_MovePtCur = new Cursor(new System.IO.MemoryStream(Galmevo.CommonDesign.Properties.Resources.LoadEditPtMove));
		}

		/// <summary>
		/// Display flags are read only while rendering. Setting one does not repaint, so callers
		/// such as SetOptions refresh afterwards.
		/// </summary>
		[Browsable(true)]
		public bool ShowHoleID
		{
			get { return _ShowHoleID; }
			set { _ShowHoleID = value; }
		}

		[Browsable(true)]
		public bool ShowIS
		{
			get { return _ShowIS; }
			set { _ShowIS = value; }
		}

		[Browsable(true)]
		public bool ShowExpl
		{
			get { return _ShowExpl; }
			set { _ShowExpl = value; }
		}

		[Browsable(true)]
		public bool ShowWater
		{
			get { return _ShowWater; }
			set { _ShowWater = value; }
		}

		[Browsable(true)]
		public bool ShowInferredValues
		{
			get { return _ShowInferredValues; }
			set { _ShowInferredValues = value; }
		}

		[Browsable(true)]
		public bool ShowGrade
		{
			get { return _ShowGrade; }
			set { _ShowGrade = value; }
		}

		[Browsable(true)]
		public bool ShowDiameter
		{
			get { return _ShowDiam; }
			set { _ShowDiam = value; }
		}

		/// <summary>
		/// Label side settings are read by Render; DontShow suppresses the item.
		/// </summary>
		[Browsable(true)]
		public LoadDiaShowPosition ISDataPosition
		{
			get { return _ISDataPosition; }
			set { _ISDataPosition = value; }
		}

		[Browsable(true)]
		public LoadDiaShowPosition ExplDataPosition
		{
			get { return _ExplDataPosition; }
			set { _ExplDataPosition = value; }
		}

		[Browsable(true)]
		public LoadDiaShowPosition DepthPosition
		{
			get { return _DepthPosition; }
			set { _DepthPosition = value; }
		}

		[Browsable(true)]
		public LoadDiaShowPosition RLPosition
		{
			get { return _RLPosition; }
			set { _RLPosition = value; }
		}

		[Browsable(true)]
		public LoadDiaShowPosition InterceptPosition
		{
			get { return _InterceptPosition; }
			set { _InterceptPosition = value; }
		}

		/// <summary>
		/// Recent explosive picks as a '|'-separated save string. Setting it reparses the list,
		/// drops choices whose resource is missing and rebuilds the Add drop-down.
		/// </summary>
		public string ExplChoices
		{
			get { return ExplChoice.MakeChoicesStr(_ExplChoices); }
			set
			{
				_ExplChoices = ExplChoice.GetChoices(value);
				UpdateAddItems();
			}
		}

		/// <summary>
		/// Recent initiation picks in the same '|'-separated form. Setting it drops blank,
		/// unparsable or unresolved entries and rebuilds the Add drop-down.
		/// </summary>
		public string ISChoices
		{
			get { return ISChoice.MakeChoicesStr(_ISChoices); }
			set
			{
				_ISChoices = ISChoice.GetChoices(value);
				UpdateAddItems();
			}
		}

		/// <summary>
		/// Changing the view recomputes the layout, because the design length only widens the
		/// common length in design view or in updated design mode; it then repaints.
		/// </summary>
		public bool ShowDesign
		{
			get { return _ShowDesign; }
			set { SetShowDesign(value); }
		}

		/// <summary>
		/// Collar level used for RL labels while the design view is shown.
		/// </summary>
		public double? DesignCollar
		{
			get { return _DesignCollar; }
			set { _DesignCollar = value; }
		}

		/// <summary>
		/// Write-only. Indexed by intercept number. With no intercepts the entry at
		/// CDDefinitions.MAX_HORIZONS - 1 is used, so the list must reach that index.
		/// </summary>
		public List<Color> StrataColors
		{
			set { _StrataColors = value; }
		}

		/// <summary>
		/// Write-only. Entry i true marks intercept i's letter with '*', so the list needs an entry
		/// for each intercept.
		/// </summary>
		public List<bool> StrataStar
		{
			set { _StrataStar = value; }
		}

		/// <summary>
		/// Exposes the point-move cursor so hotspots can return it from MoveCursor.
		/// </summary>
		public Cursor MovePtCur
		{
			get { return _MovePtCur; }
		}

		/// <summary>
		/// Raised by InsertPt, InsertDeck, DeleteDeck, DeletePoint and Empty while their undo
		/// transaction is still open.
		/// </summary>
		public event LoadingEditorUpdateEventHandler OnUpdate;

		/// <summary>
		/// Only the tool buttons are disabled. _Readonly, which gates dragging and double-click
		/// editing, keeps the value SetBlasthole gave it.
		/// </summary>
		public void SetReadOnlyMode()
		{
			btnAdd.Enabled = false;
			btnDelete.Enabled = false;
			btnEmpty.Enabled = false;
			btnData.Enabled = false;
			btnSettings.Enabled = false;
		}

		/// <summary>
		/// Re-reads length and diameter from the current hole and repaints; the hole must already
		/// be set by SetBlasthole.
		/// </summary>
		public void InvalidateData()
		{
			// Only length and diameter are refreshed here. The water, grade and intercept
			// fractions keep the values set by SetBlasthole.
			_HoleLength = _Hole.Loading.Length;
			_Diameter = _Hole.Loading.Diameter;
			Invalidate();
		}

		/// <summary>
		/// Loads a hole into the editor; null throws. Values are cached first, SetupCoords then
		/// lays out from them, and the template label and read-only state follow before the profile
		/// series are dropped and the control repaints.
		/// </summary>
		public void SetBlasthole(IBlastHoleData hole)
		{
			if (hole == null) throw new ArgumentNullException("hole");
			_Hole = hole;
			_Sections = null;
			// HoleLogDataSource is 1-based; 0 means no log source, so no MWD sections are loaded.
			if (BlastContext.Context.SPDefaultValues.HoleLogDataSource > 0)
			{
				// Example: a source index of 2 selects the second configured log name.
				string name = BlastContext.Context.SPDefaultValues.LogDataNames[BlastContext.Context.SPDefaultValues.HoleLogDataSource - 1];
				// MWD sections for that log feed the colour strips in the MWD data panel.
				_Sections = hole.GetMWDSections(name);
			}
			// Length and diameter come from the editable loading, not from the design or as-loaded
			// length.
			HoleLoading loading = GetLoading();
			_HoleID = hole.HoleID;
			_HoleLength = loading.Length;
			_Diameter = loading.Diameter;
			_HoleAngle = hole.Angle;
			_CollarRL = hole.CollarRL;
			// Any as-loaded data, even inconsistent data, puts the editor into read-only mode
			// below.
			_HasActual = !hole.ActualLoading.IsHoleEmptyNoInit() || hole.ActualLoading.Inconsistent;
			// Water, grade and intercepts are stored as fractions of the hole length. Example: 3 m
			// of water in a 15 m hole is 0.2. With a zero length these keep their previous values.
			if (_HoleLength != 0.0)
			{
				// A null water amount or wet-sides value counts as 0.
				_Water = ((hole.AmtWater == null) ? 0 : hole.AmtWater.Value) / _HoleLength;
				_WaterStart = hole.WaterStart / _HoleLength;
				_WetSides = ((hole.WetSides == null) ? 0 : hole.WetSides.Value) / _HoleLength;
				_WaterConflict = hole.WaterConflict;
				_Grade = hole.Grade / _HoleLength;
				// Intercepts are fetched 1-based from the hole and stored 0-based. Example:
				// intercept 1 at 4.5 m on a 15 m hole becomes _Intercepts[0] = 0.3.
				_Intercepts = new double[hole.NumIntercepts];
				for (int i = 0; i < hole.NumIntercepts; i++)
					_Intercepts[i] = hole.GetIntercept(i + 1) / _HoleLength;
			}
			// Only replaced when the new hole supports undo.
			if (hole is IUndoDataObject)
				_UndoHole = hole as IUndoDataObject;
			// Layout must follow the fields above, because it reads _HasActual and the hole's
			// lengths.
			SetupCoords();
			SetTemplateNameLabel(loading.TemplateName);
			// Any actual data makes the editor read-only; with none, editing is re-enabled.
			SetReadonly(_HasActual);
			// Profile series are dropped so the next paint with a data mode reloads them for the
			// new hole.
			ClearProfileData();
			Invalidate();
		}

		/// <summary>
		/// Editable loading of the current hole, or null before SetBlasthole.
		/// </summary>
		private HoleLoading GetLoading()
		{
			return (_Hole != null) ? _Hole.Loading : null;
		}

		/// <summary>
		/// One hint per deck for the hotspot tooltips, formatted with ToStringX(true) for actual
		/// loadings and ToStringX(false) otherwise. With no loading the array is null.
		/// </summary>
		private void UpdateDeckHints()
		{
			HoleLoading loading = GetLoading();
			bool showActualHints = (loading != null) && loading.LoadingType == HoleLoadingType.Actual;
			_DeckHints = (loading != null) ? loading.Decks.Select(d => d.ToStringX(showActualHints)).ToArray() : null;
		}

		/// <summary>
		/// Renders the chart into a client-sized bitmap over a white fill and puts it on the
		/// clipboard. Render also rebuilds the hotspot list and sets button visibility, just as a
		/// paint does.
		/// </summary>
		public void CopyToClipboard()
		{
			Bitmap qbImage = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
			using (Graphics gg = Graphics.FromImage(qbImage))
			{
				gg.FillRectangle(Brushes.White, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
				Render(gg);
				Clipboard.SetImage(qbImage);
			}
		}

		public void SetOptions(LoadingChartPrefs prefs)
		{
			// With no prefs, all items are shown except inferred values, IS text goes left,
			// explosives right, and RL is hidden.
			ShowDiameter = (prefs == null) || (prefs.ShowDiameter);
			ShowGrade = (prefs == null) || (prefs.ShowGrade);
			ShowHoleID = (prefs == null) || (prefs.ShowHoleId);
			ShowWater = (prefs == null) || (prefs.ShowWater);
			ShowInferredValues = (prefs != null) && (prefs.ShowInferredValues);
			ShowIS = (prefs == null) || (prefs.InitSys != LoadDiaShowPosition.DontShow);
			ShowExpl = (prefs == null) || (prefs.Explos != LoadDiaShowPosition.DontShow);
			ISDataPosition = (prefs == null) ? LoadDiaShowPosition.ShowOnLeft : prefs.InitSys;
			ExplDataPosition = (prefs == null) ? LoadDiaShowPosition.ShowOnRight : prefs.Explos;
			InterceptPosition = (prefs == null) ? LoadDiaShowPosition.ShowOnLeft : prefs.Intercepts;
			RLPosition = (prefs == null) ? LoadDiaShowPosition.DontShow : prefs.RelLevel;
			// Refresh updates the template label and repaints with the new flags.
			Refresh();
		}

		#region Refresh
		/// <summary>
		/// Shows the template name in the editable view and a blank label in design view, then
		/// repaints.
		/// </summary>
		public override void Refresh()
		{
			HoleLoading loading = GetLoading();
			if (loading != null && !_ShowDesign)
				SetTemplateNameLabel(loading.TemplateName);
			else
				SetTemplateNameLabel("");

			base.Refresh();

		}

		/// <summary>
		/// Sets the template label, adding ' (mwd)' and ' (sdob)' for the rule sets applied.
		/// Example: template 'T1' with both rule sets gives 'T1 (mwd) (sdob)'.
		/// </summary>
		private void SetTemplateNameLabel(string s)
		{
			HoleLoading loading = GetLoading();
			if (loading == null)
			{
				labTemplate.Text = s;
			}
			else
			{
				string templateDisplay = s;
				if (loading.MwdRulesApplied)
					templateDisplay += " (mwd)";
				if (loading.SdobRulesApplied)
					templateDisplay += " (sdob)";
				labTemplate.Text = templateDisplay;
			}
			// The font is reset first so that a bold flag from an earlier call does not stick.
			labTemplate.Font = this.Font;
			// A template that has not been reapplied after a rule change is flagged in bold
			// italic. Manually edited loadings and empty labels are not flagged.
			if (_Hole != null && !_Hole.LoadingRuleValid && !_Hole.Loading.ManuallyEditted && !string.IsNullOrWhiteSpace(labTemplate.Text))
			{
				labTemplate.Text += " " + StrResources.stNotUpdated;
				labTemplate.Font = new Font(this.Font, FontStyle.Bold | FontStyle.Italic);
			}
		}
		#endregion

		/// <summary>
		/// Drops all six series. DrawData reloads them on next use because it tests _BurdenSeries
		/// for null.
		/// </summary>
		private void ClearProfileData()
		{
			_BurdenSeries = null;
			_SpacingSeries = null;
			_AreaSeries = null;
			_MwdSeries = null;
			_BurdenXSeries = null;
			_BurdenSqSeries = null;
		}

		/// <summary>
		/// Creates the six series and fills points, limits and names from the hole. Without a hole
		/// they stay empty with the limits given to their constructors.
		/// </summary>
		private void GetProfileData()
		{
			_BurdenSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 2.5, 5.0);
			_SpacingSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 0, 0);
			_AreaSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 0, 0);
			_MwdSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Red, 0, 0);
			_BurdenXSeries = new XYSeries(XYSeries.XYSeriesType.X, Color.Red, 0, 0);
			_BurdenSqSeries = new XYSeries(XYSeries.XYSeriesType.Square, Color.Coral, 0, 0);
			if (_Hole != null)
			{
				_Hole.GetProfileData(ProfileDataType.Burden, out _BurdenSeries.Points, out _BurdenSeries.MinLimit, out _BurdenSeries.MaxLimit, out _BurdenSeries.Name);
				_Hole.GetProfileData(ProfileDataType.Spacing, out _SpacingSeries.Points, out _SpacingSeries.MinLimit, out _SpacingSeries.MaxLimit, out _SpacingSeries.Name);
				_Hole.GetProfileData(ProfileDataType.Area, out _AreaSeries.Points, out _AreaSeries.MinLimit, out _AreaSeries.MaxLimit, out _AreaSeries.Name);
				_Hole.GetProfileData(ProfileDataType.Mwd, out _MwdSeries.Points, out _MwdSeries.MinLimit, out _MwdSeries.MaxLimit, out _MwdSeries.Name);
				_Hole.GetProfileData(ProfileDataType.PerpUnderBurden, out _BurdenXSeries.Points, out _BurdenXSeries.MinLimit, out _BurdenXSeries.MaxLimit, out _BurdenXSeries.Name);
				_Hole.GetProfileData(ProfileDataType.AbsUnderBurden, out _BurdenSqSeries.Points, out _BurdenSqSeries.MinLimit, out _BurdenSqSeries.MaxLimit, out _BurdenSqSeries.Name);

				// Outside metric units, the length series are scaled by the display value of 1
				// length unit and the area series by that of 1 area unit. MWD values keep their
				// own units.
				if (!UnitsMgr.IsMetric)
				{
					_BurdenSeries.YScaleData(UnitsMgr.Convert(1, UnitType.Length));
					_BurdenXSeries.YScaleData(UnitsMgr.Convert(1, UnitType.Length));
					_BurdenSqSeries.YScaleData(UnitsMgr.Convert(1, UnitType.Length));
					_SpacingSeries.YScaleData(UnitsMgr.Convert(1, UnitType.Length));
					_AreaSeries.YScaleData(UnitsMgr.Convert(1, UnitType.Area));
				}
			}
		}
		#endregion

		/// <summary>
		/// Builds the Add menu once the control loads.
		/// </summary>
		private void ucLoadingEditor_Load(object sender, EventArgs e)
		{
			UpdateAddItems();
		}

		/// <summary>
		/// Switches the MWD axis between filtered-fit and series limits, then repaints.
		/// </summary>
		private void chkProfileScaling_CheckedChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Rebuilds the Add drop-down in order: explosive choices, the explosive pick row, IS
		/// choices, then the IS pick row. Choices are objects and pick rows are strings, which is
		/// how the click handler tells them apart.
		/// </summary>
		private void UpdateAddItems()
		{
			lbxAddItems.Items.Clear();
			foreach (ExplChoice expl in _ExplChoices)
				lbxAddItems.Items.Add(expl);
			lbxAddItems.Items.Add("< " + StrResources.stPickExplToAdd + " >");
			foreach (ISChoice ic in _ISChoices)
				lbxAddItems.Items.Add(ic);
			lbxAddItems.Items.Add("< " + StrResources.stPickInitToAdd + " >");
		}

		/// <summary>
		/// Handles a click in the Add list. It picks or reuses a choice, then arms InsertDeck for
		/// an explosive or InsertPt otherwise; the insert itself happens on the next click in the
		/// outline.
		/// </summary>
		private void listBoxControl1_Click(object sender, EventArgs e)
		{
			object selItem = null;
			popupControlContainer1.HidePopup();
			// String entries are the "pick…" rows. They open a dialog, and cancelling it leaves
			// the mode unchanged.
			if (lbxAddItems.SelectedItem is string)
			{
				// The two pick rows differ by their resource text, so Contains decides which
				// dialog opens.
				if (((string)lbxAddItems.SelectedItem).Contains(StrResources.stPickExplToAdd))
				{
					string rid;
					double length;
					bool isPillow;
					bool isDecoupled;
					if (frmPickExplDlg.Execute(this, out rid, out length, out isPillow, out isDecoupled))
					{
						ExplChoice ec = new ExplChoice(rid, length, isPillow, isDecoupled);
						_ExplChoices.Insert(0, ec);
						// The choice just picked goes first and the list is cut to MAX_HISTORY
						// (5), the oldest entries dropping off.
						while (_ExplChoices.Count > MAX_HISTORY)
							_ExplChoices.RemoveAt(_ExplChoices.Count - 1);
						UpdateAddItems();
						selItem = ec;
					}
					else
						return;
				}
				else
				{
					string rid;
					string prid;
					int nprimers;
					if (frmPickInitPtDlg.Execute(this, out rid, out prid, out nprimers))
					{
						// The initiation pick is stored and trimmed the same way as an explosive
						// pick.
						ISChoice ec = new ISChoice(rid, prid, nprimers);
						_ISChoices.Insert(0, ec);
						while (_ISChoices.Count > MAX_HISTORY)
							_ISChoices.RemoveAt(_ISChoices.Count - 1);
						UpdateAddItems();
						selItem = ec;
					}
					else
						return;
				}
			}
			else
				selItem = lbxAddItems.SelectedItem;

			// Any non-explosive item, including an IS choice, switches to insert-point mode.
			if (selItem is ExplChoice)
			{
				// Stopping the move timer keeps a pending hover box from opening while the insert
				// mode is armed.
				_MoveTimer.Stop();
				Cursor = Cursors.Default;
				_MouseState = HotspotMouseStates.InsertDeck;
				_SelectedExpl = selItem as ExplChoice;
			}
			else
			{
				_MoveTimer.Stop();
				Cursor = Cursors.Default;
				_MouseState = HotspotMouseStates.InsertPt;
				_SelectedIS = selItem as ISChoice;
			}
		}

		#region Event Handlers
		/// <summary>
		/// Every paint redraws the whole chart and rebuilds the hotspot list.
		/// </summary>
		private void ucLoadingEditor_Paint(object sender, PaintEventArgs e)
		{
			Render(e.Graphics);
		}

		/// <summary>
		/// Presses are ignored in design view. Otherwise any press closes the info box and then
		/// acts on the current mode.
		/// </summary>
		private void ucLoadingEditor_MouseDown(object sender, MouseEventArgs e)
		{
			if (_ShowDesign)
				return;

			HideInfo();
			switch (_MouseState)
			{
				// Default mode: the middle button starts a pan, and the left button picks the
				// first hotspot hit, which after sorting has the highest rank.
				case HotspotMouseStates.Default:
					if (e.Button == MouseButtons.Middle)
					{
						// pan around
						_StartCoords = e.Location;
						Cursor = Cursors.Hand;
						_MouseState = HotspotMouseStates.Pan;
						break;
					}

					if (e.Button == MouseButtons.Left)
					{
						foreach (BaseHotspot hotspot in _Hotspots)  // _Hotspots is sorted by rank
						{
							if (hotspot.HitTest(e.Location))
							{
								_MouseState = HotspotMouseStates.OnHotspot;
								_ActiveHotSpot = hotspot;
								_StartCoords = e.Location;
								break;
							}
						}
						// A double click edits whichever hotspot the first click hit; read-only
						// mode blocks it.
						if (e.Clicks > 1 && !_Readonly && _ActiveHotSpot != null)
						{
							EditTarget(_ActiveHotSpot.Target);
							Cursor = Cursors.Default;
							_MouseState = HotspotMouseStates.Default;
						}
					}
					break;

				// A press that arrives while the state is still OnHotspot edits the target on a
				// double click.
				case HotspotMouseStates.OnHotspot:
					if (e.Button == MouseButtons.Left && e.Clicks > 1 && !_Readonly)
					{
						EditTarget(_ActiveHotSpot.Target);
						Cursor = Cursors.Default;
						_MouseState = HotspotMouseStates.Default;
					}
					break;

				// Presses during a drag only reset the cursor; the drop itself is handled in
				// MouseUp.
				case HotspotMouseStates.DragVert:
				case HotspotMouseStates.DragHoriz:
					Cursor = Cursors.Default;
					break;

				case HotspotMouseStates.InsertPt:
					// Screen y is turned into a hole fraction: (y - top) / zoom / height + pan.
					// Example: y 300, top 100, height 400, zoom 1, pan 0 gives 0.5.
					if (_HoleOutline.Contains(e.Location) && _HoleOutline.Height != 0)
						InsertPt(Convert.ToDouble(e.Y - _HoleOutline.Top) / _Scale / Convert.ToDouble(_HoleOutline.Height) + _PanPos);
					Cursor = Cursors.Default;
					_MouseState = HotspotMouseStates.Default;
					break;

				case HotspotMouseStates.InsertDeck:
					// A deck may also be dropped in the extension box below the hole, which gives
					// a fraction above 1 and appends it.
					if (_HoleOutline.Contains(e.Location) || _HoleExtension.Contains(e.Location))
					{
						if (_HoleOutline.Height != 0)
							InsertDeck(Convert.ToDouble(e.Y - _HoleOutline.Top) / _Scale / Convert.ToDouble(_HoleOutline.Height) + _PanPos);
					}
					Cursor = Cursors.Default;
					_MouseState = HotspotMouseStates.Default;
					break;

				// Deletes the target found by the last delete-mode mouse move, dispatching on its
				// type. Delete mode ends whether or not anything was hit.
				case HotspotMouseStates.Delete:
					if (_HoleOutline.Contains(e.Location) && _HoleOutline.Height != 0 && _ActiveHotSpot != null)
					{
						if (_ActiveHotSpot.Target is InitiationPoint)
							DeletePoint(_ActiveHotSpot.Target as InitiationPoint);
						else if (_ActiveHotSpot.Target is HoleLoadingDeck)
							DeleteDeck(_ActiveHotSpot.Target as HoleLoadingDeck);
					}
					_MouseState = HotspotMouseStates.Default;
					Cursor = Cursors.Default;
					break;

			}
		}

		/// <summary>
		/// Ignored in design view. Each move first syncs button focus with the mode, then updates
		/// cursor, guide line or pan for the current state.
		/// </summary>
		private void ucLoadingEditor_MouseMove(object sender, MouseEventArgs e)
		{
			if (_ShowDesign)
				return;

			UpdateButtons();
			switch (_MouseState)
			{
				case HotspotMouseStates.OnHotspot:
					// A press turns into a drag only after the mouse moves more than DRAG_TOL (5
					// px) in Manhattan distance, and only for movable hotspots.
					if (_ActiveHotSpot.Direction != HotSpotMovementDir.None &&
						(Math.Abs(e.X - _StartCoords.X) + Math.Abs(e.Y - _StartCoords.Y) > DRAG_TOL) && !_Readonly)
					{
						if (_ActiveHotSpot.Direction == HotSpotMovementDir.Vertical)
							_MouseState = HotspotMouseStates.DragVert;
						else
							_MouseState = HotspotMouseStates.DragHoriz;
					}
					else
					{
						Cursor = _ActiveHotSpot.MoveCursor(this);
						_MouseState = HotspotMouseStates.OnHotspot;
					}
					break;

				// Hover: the first hotspot hit sets the cursor and becomes active; with no hit the
				// active hotspot is cleared.
				case HotspotMouseStates.Default:
					_ActiveHotSpot = null;
					foreach (BaseHotspot hotspot in _Hotspots)
					{
						if (hotspot.HitTest(e.Location))
						{
							Cursor = hotspot.MoveCursor(this);
							_ActiveHotSpot = hotspot;
							break;
						}
					}
					if (_ActiveHotSpot == null)
						Cursor = Cursors.Default;
					_MouseState = HotspotMouseStates.Default;

					//may need to show data if the pointer remains idle
					_MoveTimer.Stop();
					_MoveTimer.Start();
					break;

				case HotspotMouseStates.Pan:
					if (e.Button == MouseButtons.Middle)
					{
						// pan around
						int deltaY = e.Y - _StartCoords.Y;
						// Dragging down moves the view up the hole. The pixel delta is converted
						// to a hole fraction at the current zoom. Example: 40 px on a 400 px
						// outline at zoom 1 shifts the pan by 0.1.
						_PanPos += Convert.ToDouble(-deltaY) / Convert.ToDouble(_HoleOutline.Height) / _Scale;
						// Pan is held between -0.5 and 1 - 0.5/zoom, so at least half a view of
						// hole stays on screen. At zoom 1 the upper bound is 0.5; at zoom 2 it is
						// 0.75.
						if (_PanPos < -MIN_PAN) _PanPos = -MIN_PAN;
						if (_PanPos > 1 - (MIN_PAN / _Scale)) _PanPos = 1 - (MIN_PAN / _Scale);
						// Resetting the start point makes the next move's delta relative to this
						// one.
						_StartCoords = e.Location;
						// Refresh repaints at once, so the view follows the drag.
						Refresh();
						Cursor = Cursors.Hand;
					}
					else
					{
						// Once the middle button is released, the next move ends the pan.
						Cursor = Cursors.Default;
						_MouseState = HotspotMouseStates.Default;
					}
					break;

				case HotspotMouseStates.DragVert:
					// Outside the hotspot's vertical limits, the drag shows a "no" cursor and
					// hides the guide line.
					if (_ActiveHotSpot.Limits.Top > e.Location.Y || _ActiveHotSpot.Limits.Bottom < e.Location.Y)
					{
						Cursor = Cursors.No;
						_MouseLoc = new Point(-1, 0);
					}
					else
					{
						Cursor = _ActiveHotSpot.MoveCursor(this);
						_MouseLoc = e.Location;
					}
					// Repaints so the guide line follows the pointer.
					Invalidate();
					break;

				// Insert-point mode is valid only inside the outline.
				case HotspotMouseStates.InsertPt:
					if (!_HoleOutline.Contains(e.Location))
					{
						Cursor = Cursors.No;
						_MouseLoc = new Point(-1, 0);
					}
					else
					{
						Cursor = _InsertPtCur;
						_MouseLoc = e.Location;
					}
					Invalidate();
					break;

				// Insert-deck mode also accepts the extension box, but only while the view is near
				// the bottom: pan above 1 - 1/zoom - 0.1. Example: zoom 1 needs pan above -0.1, so
				// an unpanned view accepts it; zoom 2 needs pan above 0.4.
				case HotspotMouseStates.InsertDeck:
					if (!_HoleOutline.Contains(e.Location) &&
						!(_HoleExtension.Contains(e.Location) && _PanPos > 1 - (1.0 / _Scale) - 0.1))
					{
						Cursor = Cursors.No;
						_MouseLoc = new Point(-1, 0);
					}
					else
					{
						Cursor = _InsertDeckCur;
						_MouseLoc = e.Location;
					}
					Invalidate();
					break;

				// Delete mode: the hovered hotspot becomes the delete target, and the cursor shows
				// whether a point or a deck would be removed.
				case HotspotMouseStates.Delete:
					// Leaving the outline clears the target, though a hotspot hit below sets it
					// again.
					if (!_HoleOutline.Contains(e.Location))
						_ActiveHotSpot = null;
					foreach (BaseHotspot hotspot in _Hotspots)
					{
						if (hotspot.HitTest(e.Location))
						{
							if (hotspot.Target is InitiationPoint)
							{
								Cursor.Current = _DeletePtCur;
								_ActiveHotSpot = hotspot;
							}
							else
							{
								Cursor.Current = _DeleteDeckCur;
								_ActiveHotSpot = hotspot;
							}
							// Returning here leaves the delete cursor set and skips the fallback
							// below.
							return;
						}
					}
					// Over the button row the cursor stays normal so the buttons can be used;
					// elsewhere a no-entry cursor shows there is nothing to delete.
					if (e.Location.Y < btnAdd.Bottom + 2)
						Cursor.Current = Cursors.Default;
					else
						Cursor.Current = Cursors.No;
					break;
			}
		}

		/// <summary>
		/// Applies a vertical drop, then resets mode, cursor and guide line for any state.
		/// </summary>
		private void ucLoadingEditor_MouseUp(object sender, MouseEventArgs e)
		{
			if (_ShowDesign)
				return;

			switch (_MouseState)
			{
				case HotspotMouseStates.DragVert:
					// The drop is applied only inside the hole outline and when editable;
					// otherwise the drag is discarded.
					if (_HoleOutline.Top <= e.Location.Y && _HoleOutline.Bottom >= e.Location.Y && !_Readonly)
						MoveTarget(_ActiveHotSpot.Target, Convert.ToDouble(e.Y - _HoleOutline.Top) / _Scale / Convert.ToDouble(_HoleOutline.Height) + _PanPos);
					// Repaints to clear the drag feedback.
					Invalidate();
					break;

				// Horizontal drags are not applied.
				case HotspotMouseStates.DragHoriz:
					break;
			}
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Default;
			_MouseLoc = new Point(-1, 0);
		}

		/// <summary>
		/// The base method is not called, so the MouseWheel event is not raised and the wheel
		/// changes neither zoom nor pan.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
		}

		/// <summary>
		/// Cancels the current mode and clears the guide line.
		/// </summary>
		private void ucLoadingEditor_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (Char.GetNumericValue(e.KeyChar) == 27) // Esc pressed
			{
				Cursor = Cursors.Default;
				_MouseState = HotspotMouseStates.Default;
				_MouseLoc = new Point(-1, 0);
			}
		}

		/// <summary>
		/// Stops the hover timer so no info box opens after the pointer leaves.
		/// </summary>
		private void ucLoadingEditor_MouseLeave(object sender, EventArgs e)
		{
			_MoveTimer.Stop();
		}

		/// <summary>
		/// Losing focus abandons any armed mode.
		/// </summary>
		private void ucLoadingEditor_Leave(object sender, EventArgs e)
		{
			_MoveTimer.Stop();
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Default;
			_MouseLoc = new Point(-1, 0);
		}

		/// <summary>
		/// The outlines depend on the client height, so layout is redone on resize.
		/// </summary>
		private void ucLoadingEditor_Resize(object sender, EventArgs e)
		{
			SetupCoords();
			Invalidate();
		}

		/// <summary>
		/// Arms delete mode; the next click on a hotspot inside the outline removes its point or
		/// deck.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			_MoveTimer.Stop();
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Delete;
			_MouseLoc = new Point(-1, 0);
			Invalidate();
		}

		/// <summary>
		/// Empties the loading after a Yes. Either way the mode resets and focus moves to Select.
		/// </summary>
		private void btnEmpty_Click(object sender, EventArgs e)
		{
			if (DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stConfrimEmpty, StrResources.stLoadingEdit, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Empty();
			_MoveTimer.Stop();
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Default;
			_MouseLoc = new Point(-1, 0);
			btnSelect.Focus();
			Invalidate();
		}

		/// <summary>
		/// Steps through the data modes in the order None, Burden, Spacing, Area, MWD and back to
		/// None. UpdateEnableState shows the scaling checkbox only for MWD.
		/// </summary>
		private void btnData_Click(object sender, EventArgs e)
		{
			switch (_DataMode)
			{
				case DataDisplayMode.None:
					_DataMode = DataDisplayMode.Burden;
					break;
				case DataDisplayMode.Burden:
					_DataMode = DataDisplayMode.Spacing;
					break;
				case DataDisplayMode.Spacing:
					_DataMode = DataDisplayMode.Area;
					break;
				case DataDisplayMode.Area:
					_DataMode = DataDisplayMode.MWD;
					break;
				case DataDisplayMode.MWD:
					_DataMode = DataDisplayMode.None;
					break;
			}
			btnSelect.Focus();
			Invalidate();
			UpdateEnableState();
		}

		/// <summary>
		/// Returns to plain hover mode.
		/// </summary>
		private void btnSelect_Click(object sender, EventArgs e)
		{
			_MoveTimer.Stop();
			Cursor = Cursors.Default;
			_MouseState = HotspotMouseStates.Default;
			_MouseLoc = new Point(-1, 0);
			Invalidate();
		}

		/// <summary>
		/// Opens the loading chart options page, then posts a preferences-updated notification.
		/// </summary>
		private void btnSettings_Click(object sender, EventArgs e)
		{
			AppSettingsMgr.EditData(LoadingChartPrefs.OPTION_PAGE_SETTINGS);
			NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
		}
		#endregion

		/// <summary>
		/// Sets the flag and enables or disables Add, Delete and Empty to match.
		/// </summary>
		private void SetReadonly(bool value)
		{
			_Readonly = value;

			btnAdd.Enabled = !_Readonly;
			btnDelete.Enabled = !_Readonly;
			btnEmpty.Enabled = !_Readonly;
		}

		private void SetupCoords()
		{
			// There is nothing to lay out without a hole, so the current rectangles stay.
			if (_Hole == null)
				return;

			// The outline spans the longest of the planned, the as-loaded and (when shown or
			// updated) the design length. Each loading is then scaled against that common length
			// so the three columns share one depth scale.
			double length = _Hole.Loading.Length;

			// The as-loaded length only counts when actual data exists.
			if (_HasActual && _Hole.ActualLoading.Length > length)
				length = _Hole.ActualLoading.Length;

			// The design length counts in design view or when the design is in Updated mode.
			if (_Hole.DesignLength != null && _Hole.DesignLength > length && (_ShowDesign || (_Hole.DesignMode == DesignModeType.Updated)))
				length = _Hole.DesignLength.Value;

			// A zero length gives all three scales 1 rather than dividing by zero.
			if (length != 0)
			{
				// Example: planned 12 m against a common 15 m gives a scale of 0.8.
				_LoadingScale = (float)(_Hole.Loading.Length / length);
				_ActualScale = (float)(_Hole.ActualLoading.Length / length);
				// Without a design length the design column uses the editable scale.
				if (_Hole.DesignLength != null)
					_DesignScale = (float)(_Hole.DesignLength.Value / length);
				else
					_DesignScale = _LoadingScale;
			}
			else
			{
				_LoadingScale = 1;
				_ActualScale = 1;
				_DesignScale = 1;
			}

			// The planned column's left edge sits at x 200, under the button row and top margin.
			int x = 210, y = btnAdd.Size.Height + TOP_MARGIN;
			// Usable height is the client height minus both margins and the button row. Example: a
			// 600 px client with 25 px buttons gives 485 px.
			int height = this.ClientSize.Height - TOP_MARGIN - TOP_MARGIN - btnAdd.Size.Height;
			// The height is blended between y and the full height by the scale. Example: y 65,
			// height 400, scale 0.5 gives round(32.5 + 200) = 232 px. At scale 1 it is the full
			// 400 px.
			_HoleOutline = new Rectangle(x - TAPE_WIDTH, y, HOLE_WIDTH, (int)Math.Round((1 - _LoadingScale) * y + _LoadingScale * height));
			// Same layout at the design scale.
			_DesignHoleOutline = new Rectangle(x - TAPE_WIDTH, y, HOLE_WIDTH, (int)Math.Round((1 - _DesignScale) * y + _DesignScale * height));
			// The as-loaded column is drawn 300 px to the right of the planned one.
			_ActualHoleOutline = new Rectangle(x + 300 - TAPE_WIDTH, y, HOLE_WIDTH, (int)Math.Round((1 - _ActualScale) * y + _ActualScale * height));
			// The extension box sits just below the hole bottom. It lets a deck be appended past
			// the current end.
			_HoleExtension = new Rectangle(_HoleOutline.Left, _HoleOutline.Bottom, HOLE_EXTENSION, HOLE_EXTENSION);
		}

		private void UpdateButtons()
		{
			// Focus on the tool buttons mirrors the mode: Select for default, Add for insert
			// modes.
			if ((_MouseState != HotspotMouseStates.Delete && btnDelete.Focused) ||
				(_MouseState == HotspotMouseStates.Default && !btnSelect.Focused))
			{
				btnSelect.Focus();
			}
			if (_MouseState == HotspotMouseStates.InsertPt ||
				_MouseState == HotspotMouseStates.InsertDeck)
			{
				if (!btnAdd.Focused)
					btnAdd.Focus();
			}
		}

		#region Enable State
		/// <summary>
		/// The profile scaling checkbox only matters for MWD data, so it is shown only in that
		/// mode.
		/// </summary>
		private void UpdateEnableState()
		{
			chkProfileScaling.Visible = (_DataMode == DataDisplayMode.MWD);
		}
		#endregion

		/// <summary>
		/// Opens the hovered hotspot's info at a screen position; nothing happens when the hotspot
		/// has no info.
		/// </summary>
		private void ShowInfo(Point position)
		{
			if (_ActiveHotSpot != null && _ActiveHotSpot.HasInfo())
			{
				// A new box is built only for a different hotspot; hovering the same one just
				// restarts the hide timer.
				if (_InfoBox == null || _ActiveHotSpot != _InfoHotSpot)
				{
					HideInfo();
					_InfoBox = new frmInfoBox();
					_ActiveHotSpot.AddInformation(_InfoBox.Lines);
					_InfoHotSpot = _ActiveHotSpot;
					_InfoBox.SetLocation(this, position);
					_InfoBox.Show(this);
					// Showing the box takes focus, so focus is returned to keep mouse and key
					// handling here.
					Focus(); // put input focus back on us
					// The hide timer is marshalled to the info box, which stays open for
					// INFO_DECAY_TIME (5000 ms) unless hovered again.
					_InfoHideTimer.SynchronizingObject = _InfoBox;
					_InfoHideTimer.Start();
				}
				else
				{
					_InfoHideTimer.Start();
				}
			}
		}

		/// <summary>
		/// Hides and forgets the box, so the next ShowInfo builds a new one.
		/// </summary>
		private void HideInfo()
		{
			if (_InfoBox != null)
			{
				_InfoBox.Hide();
				_InfoBox = null;
			}
		}

		/// <summary>
		/// Runs through the info box's thread because the timer is marshalled to it.
		/// </summary>
		private void OnInfoTimer(Object source, System.Timers.ElapsedEventArgs e)
		{
			HideInfo();
		}

		/// <summary>
		/// Fires 750 ms after the last hover move and shows info at the pointer's screen position
		/// when a hotspot is active.
		/// </summary>
		private void OnMoveTimer(Object source, System.Timers.ElapsedEventArgs e)
		{
			if (_MoveTimer.SynchronizingObject != null)
			{
				if (_ActiveHotSpot != null)
					ShowInfo(Cursor.Position);
			}
		}

		//helpers

		int YLength(double v, Rectangle holeOutline)
		{
			// Pixel length of a hole fraction at the current zoom. Example: 0.1 of a 400 px
			// outline at zoom 2 is 80 px.
			return Convert.ToInt32(v * _Scale * Convert.ToDouble(holeOutline.Height));
		}

		bool YVisible(double v)
		{
			// The small tolerance keeps items that sit exactly on the view edges, such as the
			// collar or the bottom, counted as visible.
			return (YFract(v) >= -0.001) && (YFract(v) <= 1.001);
		}

		/// <summary>
		/// Converts a depth in metres to a hole fraction and tests its visibility. Example: 3 m on
		/// a 15 m hole tests 0.2. A zero length counts as not visible.
		/// </summary>
		bool YVisibleDepth(double v, double holeLength)
		{
			return holeLength != 0 && YVisible(v / holeLength);
		}

		double YFract(double v)
		{
			// Position within the visible window: 0 is the top of the view and 1 is its bottom.
			// Example: v 0.6, pan 0.5, zoom 2 gives 0.2.
			return (v - _PanPos) * _Scale;
		}

		bool YVisible(double v1, double v2)
		{
			// A span is visible when any part of it overlaps the window, whichever end is given
			// first.
			if (v1 < v2)
				return YFract(v1) < 1.001 && YFract(v2) >= -0.001;
			else
				return YFract(v2) < 1.001 && YFract(v1) >= -0.001;
		}

		// determines of the item specified is visible in the current 'window'
		// pass the depth in metres
		bool YVisibleDepth(double v1, double v2, double holeLength)
		{
			return holeLength != 0 && YVisible(v1 / _HoleLength, v2 / holeLength);
		}

		// return the y fraction of the item at at specified current screen position
		double YFromScreen(int y, Rectangle holeOutline)
		{
			// Inverse of YPos without clamping. Example: y 300, top 100, height 400, zoom 1, pan 0
			// gives 0.5.
			return Convert.ToDouble(y - holeOutline.Top) / Convert.ToDouble(holeOutline.Height) / _Scale + _PanPos;
		}

		double DepthOfY(double y, double holeLength)
		{
			// Converts a hole fraction back to metres. Example: 0.2 of 15 m is 3 m.
			return y * holeLength;
		}

		// returns the y in screen coordinated of the item as a fraction of the length of the hole
		int YPos(double v, Rectangle holeOutline)
		{
			// Converts a hole fraction to a screen y inside the outline, clamped to its top and
			// bottom. Example: top 100, height 400, zoom 1, pan 0 gives v = 0.5 → 300. With pan
			// 0.25 the same v gives 200.
			int y = Convert.ToInt32(YLength(v - _PanPos, holeOutline) + Convert.ToDouble(holeOutline.Top));
			if (y < holeOutline.Top) y = holeOutline.Top;
			if (y > holeOutline.Bottom) y = holeOutline.Bottom;
			return y;
		}

		// 	returns the screen y for an item located the specified depth from the colar of the hole (provide depth in metres)
		int YPosDepth(double d, double holeLength, Rectangle holeOutline)
		{
			// A zero hole length maps to y 0 rather than dividing by zero.
			return holeLength != 0 ? YPos(d / holeLength, holeOutline) : 0;
		}

		/// <summary>
		/// True only when design data exists and enables sub-millisecond timing.
		/// </summary>
		private bool AllowSubMsTiming()
		{
			return BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData.AllowSubMSTiming;
		}

		/// <summary>
		/// Number format for EBS program times, finer when sub-millisecond timing is on.
		/// </summary>
		private string EbsTimeFormat()
		{
			if (!AllowSubMsTiming())
				return UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
			else
				return UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND");
		}

		/// <summary>
		/// Draws the profile panel. It gathers the values that set the axis range, autoscales a
		/// labelled axis across the top, then draws the series against the column's depth scale and
		/// adds the guide line.
		/// </summary>
		private void DrawData(Graphics g, Rectangle rect)
		{
			// Collects values only for the range fit; X of each point is depth and Y the value.
			List<XYPoint> data = new List<XYPoint>();
			string label = "";
			// Profile data is loaded lazily on the first paint that needs it, and again after
			// ClearProfileData.
			if (_BurdenSeries == null)
				GetProfileData();
			switch (_DataMode)
			{
				case DataDisplayMode.Burden:
					foreach (XYPoint xy in _BurdenSeries.Points)
						data.Add(xy);
					if (_BurdenSeries.MaxLimit != _BurdenSeries.MinLimit)
					{
						// The limit values are added as extra points at depth 0 only for the range
						// calculation, so both limits fall inside the axis.
						data.Add(new XYPoint(0.0, _BurdenSeries.MinLimit));
						data.Add(new XYPoint(0.0, _BurdenSeries.MaxLimit));
					}
					// Perpendicular and absolute underburden points share the burden axis, so they
					// join the range.
					foreach (XYPoint xy in _BurdenXSeries.Points)
						data.Add(xy);
					foreach (XYPoint xy in _BurdenSqSeries.Points)
						data.Add(xy);
					label = StrResources.stBurden;
					break;

				case DataDisplayMode.Spacing:
					foreach (XYPoint xy in _SpacingSeries.Points)
						data.Add(xy);
					if (_SpacingSeries.MaxLimit != _SpacingSeries.MinLimit)
					{
						data.Add(new XYPoint(0.0, _SpacingSeries.MinLimit));
						data.Add(new XYPoint(0.0, _SpacingSeries.MaxLimit));
					}
					label = StrResources.stSpacing;
					break;

				case DataDisplayMode.Area:
					foreach (XYPoint xy in _AreaSeries.Points)
						data.Add(xy);
					if (_AreaSeries.MaxLimit != _AreaSeries.MinLimit)
					{
						data.Add(new XYPoint(0.0, _AreaSeries.MinLimit));
						data.Add(new XYPoint(0.0, _AreaSeries.MaxLimit));
					}
					label = StrResources.stArea;
					break;

				case DataDisplayMode.MWD:
					if (chkProfileScaling.Checked)
					{
						// With profile scaling on, the axis is fitted to the filtered MWD values
						// instead of the series' own limits.
						var d1 = _MwdSeries.FilterData(3);
						// Only the axis fit uses the filtered values; the line drawn later is the
						// full series.
						foreach (XYPoint xy in d1)
							data.Add(xy);
						if (d1.Count > 0)
						{
							double minV = d1.Min(x => x.Y);
							double maxV = d1.Max(x => x.Y);
							if (maxV != minV)
							{
								data.Add(new XYPoint(0.0, minV));
								data.Add(new XYPoint(0.0, maxV));
							}
						}
					}
					else
					{
						foreach (XYPoint xy in _MwdSeries.Points)
							data.Add(xy);
						if (_MwdSeries.MaxLimit != _MwdSeries.MinLimit)
						{
							data.Add(new XYPoint(0.0, _MwdSeries.MinLimit));
							data.Add(new XYPoint(0.0, _MwdSeries.MaxLimit));
						}
					}
					// The MWD panel is titled with the series' own name.
					label = _MwdSeries.Name;
					break;
			}

			// draw border (with title?)
			g.DrawRectangle(Pens.Black, rect);
			// The title is centred half a line below the panel.
			SizeF s = g.MeasureString(label, this.Font);
			g.DrawString(label, this.Font, Brushes.Black, (rect.Right + rect.Left - s.Width) / 2, rect.Bottom + s.Height / 2);

			// Pixels per value unit. It stays 0 with no data, and then no axis or series is drawn.
			double xScale = 0;
			if (data.Count > 0)
			{
				// add minimum or maximum seperately to ensure that they are plotted
				double minX = 1E30;
				double maxX = -1E30;
				foreach (XYPoint xy in data)
				{
					maxX = Math.Max(maxX, xy.Y);
					minX = Math.Min(minX, xy.Y);
				}
				// just in case the baseline is flat, spread it a little to give a scale
				if (maxX - minX < 0.1)
				{
					minX -= 0.1;
					maxX += 0.1;
				}

				// the number of labels to use when autoscaling. 
				int autoScaleLabelCount = ((_DataMode == DataDisplayMode.MWD) ? 4 : 5);

				// do an auto scale to get nice even numbers
				double rangeMin;
				double step;
				int numS;
				int decimals;
				// ScaleData rounds the range to a start, a step and a step count so the labels are
				// even numbers.
				Utilities.ScaleData(minX, maxX, autoScaleLabelCount, out rangeMin, out step, out numS, out decimals);

				// see of the auto scale hits either of the limits
				if (Math.Abs(rangeMin - minX) < 0.01)
				{
					// An extreme that lands right on an axis end is pushed out by 10% of the range
					// and the axis is recomputed. Example: with min 2 and max 5 landing on the
					// axis start, min moves to 1.7.
					minX -= 0.1 * (maxX - minX);
					Utilities.ScaleData(minX, maxX, autoScaleLabelCount, out rangeMin, out step, out numS, out decimals);
				}
				if (Math.Abs(rangeMin + numS * step - maxX) < 0.01)
				{
					maxX += 0.1 * (maxX - minX);
					Utilities.ScaleData(minX, maxX, autoScaleLabelCount, out rangeMin, out step, out numS, out decimals);
				}

				// for each scale max'
				xScale = Convert.ToDouble(rect.Width) / Convert.ToDouble(numS) / step;
				// numS steps give numS + 1 ticks. Example: a 150 px panel with 5 steps of 1 gives
				// 30 px per unit and ticks at 0, 30, … 150.
				for (int i = 0; i < numS + 1; i++)
				{
					int xx = Convert.ToInt32(xScale * i * step) + rect.Left;
					g.DrawLine(Pens.Black, xx, rect.Top, xx, rect.Top + 5);
					// Values above 1000 use scientific notation to keep the labels short.
					string axisLabel = string.Format((maxX > 1000) ? "{0:0.#E+0}" : "{0:F1}", rangeMin + i * step);
					s = g.MeasureString(axisLabel, this.Font);
					g.DrawString(axisLabel, this.Font, Brushes.Black, xx - s.Width / 2, rect.Top - s.Height);
				}

				// now go and draw the points
				switch (_DataMode)
				{
					case DataDisplayMode.Burden:
						// Series are drawn from the top of the view, given as pan × hole length in
						// metres, at pixels per metre = height / hole length × zoom.
						_BurdenSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						_BurdenXSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						_BurdenSqSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						break;

					case DataDisplayMode.Spacing:
						_SpacingSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						break;

					case DataDisplayMode.Area:
						_AreaSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						break;

					case DataDisplayMode.MWD:
						// The MWD strips are painted first so the line sits over them.
						DrawGammaStrips(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale);
						_MwdSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, rangeMin, xScale);
						break;
				}
			}
			// The dotted red line follows the mouse while dragging or inserting. An X of -1 means
			// there is no current position.
			if (_MouseLoc.X > -1)
			{
				using (Pen p = new Pen(Color.Red))
				{
					p.DashStyle = DashStyle.Dot;
					g.DrawLine(p, rect.Left, _MouseLoc.Y, rect.Right, _MouseLoc.Y);
				}
			}
		}

		/// <summary>
		/// Paints the whole chart: the editable or design column, an as-loaded column when actual
		/// data exists, labels, overlays and the data panel. It also resets button visibility and
		/// rebuilds hotspots, so it runs the same way for paints and clipboard copies.
		/// </summary>
		private void Render(Graphics g)
		{
			// Edit buttons are hidden in design view. Mouse handlers also ignore input there.
			btnAdd.Visible = !_ShowDesign;
			btnData.Visible = !_ShowDesign;
			btnDelete.Visible = !_ShowDesign;
			btnEmpty.Visible = !_ShowDesign;
			btnSelect.Visible = !_ShowDesign;
			btnSettings.Visible = !_ShowDesign;

			// One text line height, used to space and centre labels.
			SizeF s = g.MeasureString("X", this.Font);
			int lineHeight = Convert.ToInt32(s.Height);
			int lineHeight2 = lineHeight / 2;
			// RL is shown only when enabled and the collar RL is below 1E20, which is treated as
			// "no RL".
			bool showRL = RLPosition != LoadDiaShowPosition.DontShow && _CollarRL < 1E20;
			// Hints are refreshed each paint so deck tooltips match the current decks.
			UpdateDeckHints();
			// The hotspot list is cleared here and refilled while drawing, so hit testing always
			// uses the geometry of the last paint.
			_Hotspots.Clear();
			// The pens and the bold font are disposed when drawing ends.
			using (Pen penBDash = new Pen(Color.Black))
			using (Pen penBDot = new Pen(Color.Black))
			using (Pen penRDot = new Pen(Color.Red))
			using (Pen penB2 = new Pen(Color.Black, 2))
			using (Pen penR2 = new Pen(Color.Red, 2))
			using (Pen wetSidesPen = new Pen(Color.LightSteelBlue, 3))
			using (Font bold = new Font(this.Font, FontStyle.Bold))
			{
				HoleLoading loading = GetLoading();
				// Empty means no loading or a zero length; the side lines, decks and initiation
				// are then skipped.
				bool empty = loading == null || loading.Length == 0;
				Brush waterStrikeBrush = Brushes.LightSteelBlue;
				penBDash.DashStyle = DashStyle.Dash;
				penBDot.DashStyle = DashStyle.Dot;
				penRDot.DashStyle = DashStyle.Dot;

				// Inconsistent decks get a red warning 100 px above the outline's centre.
				if (loading != null && loading.Inconsistent)
				{
					SizeF inconsSize = g.MeasureString(StrResources.stInconsistentDecks, bold);
					g.DrawString(StrResources.stInconsistentDecks, bold, Brushes.Red, new PointF(_HoleOutline.Left + (_HoleOutline.Width - inconsSize.Width) / 2, _HoleOutline.Top + (_HoleOutline.Height - inconsSize.Height) / 2 - 100));
				}

				// Editable view: draws the editable loading and adds hotspots. The else branch
				// draws the design loading without any.
				if (!_ShowDesign)
				{
					// Water
					if (this.ShowWater && !empty)
					{
						int top, bot, left, right;
						// Water is measured up from the bottom. The strip runs from 1 - WaterStart
						// up to 1 - Water - WaterStart. Example: water 0.2, start 0 covers 0.8 to
						// 1.0.
						if (_Water != 0.0 && YVisible(1.0 - _Water, 1.0))
						{
							left = _HoleOutline.Left - 4;
							right = _HoleOutline.Right + 4;
							// The extra 4 px carries the fill just past the bottom line, which is
							// drawn over it.
							top = YPos(1.0 - _WaterStart, _HoleOutline) + 4;
							bot = YPos(1.0 - _Water - _WaterStart, _HoleOutline);
							g.FillRectangle(waterStrikeBrush, left, bot, right - left, top - bot); // cannot draw on the bottom to the outline
						}
						// Wet Sides
						if (_WetSides != 0.0 && YVisible(1.0 - _WetSides, 1.0))
						{
							// Wet sides are two vertical strokes just outside the column, running
							// from the bottom up by the wet-sides fraction.
							left = _HoleOutline.Left - 3;
							right = _HoleOutline.Left - 3;
							bot = YPos(1.0, _HoleOutline);
							top = YPos(1.0 - _WetSides, _HoleOutline);
							g.DrawLine(wetSidesPen, left, top, right, bot);
							left = _HoleOutline.Right + 2;
							right = _HoleOutline.Right + 2;
							bot = YPos(1.0, _HoleOutline);
							top = YPos(1.0 - _WetSides, _HoleOutline);
							g.DrawLine(wetSidesPen, left, top, right, bot);
						}
						// The conflict warning sits left of the column near the collar.
						if (_WaterConflict)
						{
							s = g.MeasureString(StrResources.stMeasuresConflict, this.Font);
							top = _HoleOutline.Top - TAPE_WIDTH - Convert.ToInt32(s.Height / 2);
							left = _HoleOutline.Left - HOLE_WIDTH - Convert.ToInt32(s.Width);
							g.DrawString(StrResources.stMeasuresConflict, this.Font, Brushes.Red, left, top);
						}
					}

					// design loading label
					string designLoading = (_Hole == null || _Hole.DesignMode == DesignModeType.Updated) ? StrResources.stUpdatedDesignLoading : StrResources.DesignLoading;
					// The heading reads as the updated design when there is no hole or the design
					// is in updated mode.
					s = g.MeasureString(designLoading, bold);
					// The heading goes two lines above the collar, and the hole ID one line above
					// it.
					int y = YPos(0.0, _HoleOutline) - Convert.ToInt32(s.Height) * 2;
					int x = (_HoleOutline.Right + _HoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
					g.DrawString(designLoading, bold, Brushes.Black, new PointF(x, y));

					if (!empty)
					{
						// left bounding line
						g.DrawLine(penB2,
							_HoleOutline.Left,
							YPos(0.0, _HoleOutline),
							_HoleOutline.Left,
							YPos(1.0, _HoleOutline));
						// right bounding line
						g.DrawLine(penB2,
							_HoleOutline.Right,
							YPos(0.0, _HoleOutline),
							_HoleOutline.Right,
							YPos(1.0, _HoleOutline));
						// The bottom line is drawn only when the view reaches the hole bottom, and
						// the collar lines only when panned near the top.
						if (_PanPos > 0.999 - 1.0 / _Scale)
							g.DrawLine(penB2,       // bottom bounding line
								_HoleOutline.Left,
								YPos(1.0, _HoleOutline),
								_HoleOutline.Right,
								YPos(1.0, _HoleOutline));
					}
					// collar bounding lines
					if (_PanPos < 0.01)
					{
						// The collar stubs reach one tape width out from each side.
						g.DrawLine(penB2,
							_HoleOutline.Left - TAPE_WIDTH,
							YPos(0.0, _HoleOutline),
							_HoleOutline.Left,
							YPos(0.0, _HoleOutline));
						g.DrawLine(penB2,
							_HoleOutline.Right,
							YPos(0.0, _HoleOutline),
							_HoleOutline.Right + TAPE_WIDTH,
							YPos(0.0, _HoleOutline));
						g.DrawLine(Pens.Black,      // top bounding line
								_HoleOutline.Left,
								YPos(0.0, _HoleOutline),
								_HoleOutline.Right,
								YPos(0.0, _HoleOutline));
					}

					// Hole ID and Diameter
					if (this.ShowDiameter || this.ShowHoleID)
					{
						// The diameter label sits under the bottom line, or under the collar when
						// the hole is empty.
						string diameter = "ø" + UnitsMgr.DisplayStrWithUnits(_Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
						s = g.MeasureString(diameter, this.Font);
						if (this.ShowDiameter)
						{
							y = ((empty) ? YPos(0.0, _HoleOutline) + Convert.ToInt32(s.Height / 2) : YPos(1.0, _HoleOutline) + Convert.ToInt32(s.Height / 2));
							x = _HoleOutline.Left + TAPE_WIDTH - Convert.ToInt32(s.Width / 2);
							g.DrawString(diameter, this.Font, Brushes.Black, x, y);
						}
						if (this.ShowHoleID)
						{
							s = g.MeasureString(_HoleID, this.Font);
							y = YPos(0.0, _HoleOutline) - Convert.ToInt32(s.Height);
							x = (_HoleOutline.Right + _HoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
							g.DrawString(_HoleID, this.Font, Brushes.Black, x, y);
						}
					}
					// Intercepts
					if (InterceptPosition != LoadDiaShowPosition.DontShow)
					{
						// show intercepts in background
						double start = -0.5;
						double end = -0.5;
						// Width of the drawing area, used to place the right-hand tape.
						int width = Convert.ToInt32(g.VisibleClipBounds.Width) - 5; // 5 for the plus sign when panned
						// Walks the intercepts in order; each one draws its label and the band
						// from the previous intercept down to it. Example: intercepts 0.3 and 0.6
						// give bands -0.5 to 0.3 in colour 0 and 0.3 to 0.6 in colour 1.
						for (int i = 0; i < _Intercepts.Length; i++)
						{
							// write the Intercept value on top of the band
							double interceptValue = _Intercepts[i];
							// Labels are only drawn for intercepts between half a hole above the
							// collar and half a hole below the bottom.
							if (interceptValue >= -0.5 && interceptValue <= 1.5 && YVisible(interceptValue))
							{
								// The label shows the intercept depth in display length units.
								double value = UnitsMgr.Convert(DepthOfY(interceptValue, loading.Length), UnitType.Length);
								String iStr = value.ToString(UIEditControlsMgr.UINumberFormat("INTERCEPT"));
								// Letters follow intercept order. Example: i 2 gives C.
								String name = ((char)(Convert.ToInt32('A') + i)).ToString();
								if ((_StrataStar != null) && _StrataStar[i])
									name += "*";
								String label;
								if (InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
								{
									label = iStr + " " + name + ">";
									x = 13;  //Arbitary space to left of the intercept tape
								}
								else
								{
									label = "<" + name + " " + iStr;
									// Right-side labels end just inside the tape at the right
									// edge.
									int iRightOffset = width - TAPE_WIDTH - 3;
									s = g.MeasureString(label, this.Font);
									x = iRightOffset - Convert.ToInt32(s.Width);
								}
								// The label is centred on the intercept line.
								y = YPos(interceptValue, _HoleOutline) - lineHeight2;
								g.DrawString(label, this.Font, Brushes.Blue, x, y);
							}
							// Only an intercept at or below the previous one extends the band; one
							// that lies higher leaves end unchanged.
							if (interceptValue >= start)
								end = interceptValue;
							if (end != start && YVisible(start, end))
							{
								Brush fillBrush = null;
								if (_StrataColors != null)
									fillBrush = new SolidBrush(_StrataColors[i]);
								else
									fillBrush = (i % 2 == 0) ? Brushes.Silver : Brushes.Black;
								x = (InterceptPosition == LoadDiaShowPosition.ShowOnLeft) ? 2 : width - TAPE_WIDTH - 2;
								int yy1 = YPos(start, _HoleOutline);
								int yy2 = YPos(end, _HoleOutline);
								g.FillRectangle(fillBrush, x, yy1, TAPE_WIDTH, yy2 - yy1);
							}
							start = end;
						}
						// With no intercepts, one band covers the whole range in the last strata
						// colour.
						if (start == -0.5 && end == -0.5)
						{
							//Special case (usefull after deleting all intercepts) 
							//Arbitrate full colour range below top of the hole
							x = (InterceptPosition == LoadDiaShowPosition.ShowOnLeft) ? 2 : width - TAPE_WIDTH - 2;
							// The band runs from half a hole above the collar to half a hole below
							// the bottom.
							int yy1 = YPos(-0.5, _HoleOutline);
							int yy2 = YPos(1.5, _HoleOutline);
							if (_StrataColors != null)
								g.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), x, yy1, TAPE_WIDTH, yy2 - yy1);
							else
								g.FillRectangle(Brushes.Silver, x, yy1, TAPE_WIDTH, yy2 - yy1);
						}

						// tick marks (measured down the hole)
						for (double i = -50; i < _HoleLength + 50; i++)
						{
							// One tick per metre, from 50 m above the collar to 50 m past the
							// bottom. Example: metre 5 on a 15 m hole sits at fraction 0.333.
							double vv = i / _HoleLength;
							if (YVisible(vv))
							{
								int yy = YPos(vv, _HoleOutline);
								// Every 10th metre gets the longest tick and, at positive depths,
								// every 5th a medium one. The remainder is negative above the
								// collar, so -5 gets a short tick.
								int a = Convert.ToInt32(i) % 10;
								int x2;
								if (InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
								{
									// Left ticks run from x 2, 5 or 8 to x 12, giving lengths of
									// 10, 7 or 4 px.
									x2 = 12;
									if (a == 0) x = 2;
									else if (a == 5) x = 5;
									else x = 8;
								}
								else
								{
									// Right ticks start at the tape and are 12, 8 or 5 px long.
									x = width - TAPE_WIDTH - 2;  // 2 for the shadow and border of the tape
									if (a == 0) x2 = width; //+5 would go too close to the plus sign
									else if (a == 5) x2 = width - 4;
									else x2 = width - 7;
								}
								// White so the ticks show on the coloured tape.
								g.DrawLine(Pens.White, x, yy, x2, yy);
							}
						}
					}

					if (loading != null)
					{
						// collar RL label
						string digits = UIEditControlsMgr.UINumberFormat("HOLE_LENGTH");
						// The collar RL is shown only for non-actual loadings. In design view it
						// is replaced by the design collar when one is set.
						if (showRL && loading.LoadingType != HoleLoadingType.Actual)
						{
							// The collar RL label sits level with the collar, beside the stub on
							// the chosen side.
							string topRL = UnitsMgr.Convert(_CollarRL, UnitType.Length).ToString(digits) + "RL";
							if (_ShowDesign && _DesignCollar.HasValue)
								topRL = UnitsMgr.Convert(_DesignCollar.Value, UnitType.Length).ToString(digits) + "RL";
							s = g.MeasureString(topRL, this.Font);
							int width = Convert.ToInt32(s.Width);
							x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _HoleOutline.Left - TAPE_WIDTH - 4 - width : _HoleOutline.Right + TAPE_WIDTH + 4;
							y = YPos(0.0, _HoleOutline) - lineHeight2;
							g.DrawString(topRL, this.Font, Brushes.Black, new PointF(x, y));
						}

						if (!empty)
						{
							// actual bottom depth label
							if (loading.LoadingType == HoleLoadingType.Actual)
							{
								// The bottom depth label needs a measured hole length.
								if (_Hole is BaseHole && (_Hole as BaseHole).MeasuredLength.HasValue && YVisibleDepth(loading.Length, loading.Length))
								{
									string s1 = UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(digits);
									x = _HoleOutline.Left - 4;
									s = g.MeasureString(s1, this.Font);
									x = x - Convert.ToInt32(s.Width);
									y = YPosDepth(loading.Length, loading.Length, _HoleOutline) - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y));
								}
							}
							// decks
							for (int i = 0; i < loading.NumDecks; i++)
							{
								// Deck loop for the editable column; positions use the editable
								// loading's length.
								HoleLoadingDeck deck = loading.Decks[i];
								if (!YVisibleDepth(deck.DeckStart, deck.DeckEnd))
									continue;
								int y1 = YPosDepth(deck.DeckStart, loading.Length, _HoleOutline);
								int y2 = YPosDepth(deck.DeckEnd, loading.Length, _HoleOutline);
								if (ShowExpl)
								{
									// The fill follows the product. Non-air bulk stemming fills
									// the column; packaged decoupled stemming is a small ellipse
									// at the deck top; packaged decoupled product is a 12 px bar
									// banded white; packaged coupled product fills the column;
									// bulk decoupled product is an outlined 11 px hatched bar;
									// bulk coupled product is hatched full width. Air and packaged
									// coupled stemming get no fill.
									if (deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
										g.DrawEllipse(Pens.Black, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 3, 8);
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && (deck.Explosive.Decoupled || deck.Decoupled))
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _HoleOutline.Left + 4, y1 + 1, 12, y2 - y1 - 1);
										// White bands every 10 px mark the packaged items.
										for (int y_item = y1 + 10; y_item < y2; y_item += 10)
											g.DrawLine(Pens.White, _HoleOutline.Left + 4, y_item, _HoleOutline.Left + HOLE_WIDTH - 5, y_item);
									}
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && !deck.Explosive.Decoupled && !deck.Decoupled)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _HoleOutline.Left + 4, y1 + 1, 11, y2 - y1 - 1);
										g.DrawRectangle(Pens.Black, _HoleOutline.Left + 4, y1, 11, y2 - y1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
								}

								// linking line
								if (i != loading.NumDecks - 1 && YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									HoleLoadingDeck otherDeck = loading.Decks[i + 1];
									// A solid line marks a product change or a pillow below; a
									// dashed line marks the same product or hidden explosives.
									Pen linkPen = (ShowExpl && (deck.Explosive.GetGRID() != otherDeck.Explosive.GetGRID() || otherDeck.IsPillow)) ? Pens.Black : penBDash;
									g.DrawLine(linkPen, _HoleOutline.Left, y2, _HoleOutline.Right, y2);
									// corresponding hotspot
									int deckEndY = YPosDepth(otherDeck.DeckEnd, loading.Length, _HoleOutline);
									// Only untied deck boundaries get a drag handle, and only when
									// editable. The drag limits reach from this deck's top to the
									// next deck's bottom.
									if (deck.Strata == 0 && !_Readonly)
										_Hotspots.Add(new Stretcher(
											2,
											deck,
											new Point(_HoleOutline.Left, y2),
											new Point(_HoleOutline.Right, y2),
											new Rectangle(_HoleOutline.Left, y1, HOLE_WIDTH, deckEndY - y1),
											HotSpotMovementDir.Vertical,
											2,
											""));
								}

								// deck explosive data
								if (ShowExpl && ExplDataPosition != LoadDiaShowPosition.DontShow)
								{
									// cord trace
									if (loading.CordTracing != null && deck.Upline)
										g.DrawLine(penR2, _HoleOutline.Left + 3, y1, _HoleOutline.Left + 3, y2);
									// Falls back to the plain deck text when the hints are out of
									// step with the deck count.
									string expl = (_DeckHints != null && i < _DeckHints.Length) ? _DeckHints[i] : deck.ToStringX(false);
									// The deck-body hotspot is added whatever the read-only state,
									// so info tips still work. Dragging is blocked because its
									// direction is None.
									_Hotspots.Add(new HotSpot(1, deck, new Rectangle(_HoleOutline.Left, y1, HOLE_WIDTH, y2 - y1), _HoleOutline, HotSpotMovementDir.None, 0, expl)); // target will update when data does
									if (deck.Strata != 0)
									{
										// sort of arrow for tied to strata.
										x = _HoleOutline.Left;
										// A blue triangle just left of the column points at the
										// deck top.
										g.FillPolygon(Brushes.Blue, new Point[] {
											new Point(x-1,y1),
											new Point(x-4,y1-4),
											new Point(x-4,y1+4) }
										);
										// The tie marker tooltip names the intercept letter.
										// Example: strata 1 gives A.
										_Hotspots.Add(new HotSpot(1, deck, new Rectangle(x - 4, y1 - 4, 8, 8), _HoleOutline, HotSpotMovementDir.None, 0, StrResources.stTiedToIntercept
											+ ((char)(Convert.ToInt32('A') + deck.Strata - 1)).ToString()));
									}

									// Decimal places for weights come from the DECK_WEIGHT
									// setting, metric or imperial.
									int decimals = ((UnitsMgr.IsMetric) ? ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal : ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial);
									// For as-loaded data, weight and name count as inferred unless
									// the survey entered them. A loaded stemming deck is never
									// treated as inferred. Inferred values show as a placeholder,
									// or in italics when ShowInferredValues is on.
									bool inferredWeightItems = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight);
									bool inferredNameAndDimensions = loading.LoadingType == HoleLoadingType.Actual;
									if (deck.IsStemming && !deck.IsEmpty)
										inferredWeightItems = false;

									string explName;
									bool expalNameExplicitlySetBySurvey = deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);
									// The placeholder name needs actual data with neither the name
									// nor the weight entered, and inferred display turned off.
									if (inferredNameAndDimensions && !expalNameExplicitlySetBySurvey && inferredWeightItems && !ShowInferredValues)
										explName = StrResources.stInferredValuePlaceholder;
									else if (deck.Explosive.Stemming)
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									else
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									string weight;
									string items = "";
									// The weight placeholder ignores whether the name was entered;
									// stemming shows no weight.
									if (inferredNameAndDimensions && inferredWeightItems && !ShowInferredValues)
										weight = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
									else if (deck.Explosive.Stemming)
										weight = "";
									else
									{
										// Light decks get one more decimal. Example: with 1
										// decimal configured, 8.25 kg prints as 8.25 and 12.3 kg
										// as 12.3.
										if (deck.Weight < 10)
											++decimals;
										weight = string.Format("{0:F" + decimals.ToString() + "} {1}",
													UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight),
													UnitsMgr.UnitStr(UnitType.DeckWeight));
										// Packaged products list a rounded item count on the next
										// line.
										if (deck.Explosive.Packaged)
											items = string.Format("{0} {1}", deck.RoundedNItems, StrResources.stlcItems);
									}
									// Zero-length decks get no text.
									if (deck.Length > 0)
									{
										Size nSize = Size.Truncate(g.MeasureString(explName, this.Font));
										// Text is centred vertically on the deck. Example: y1 100,
										// y2 160 and text 14 px tall give y 123.
										y = (YPosDepth(deck.DeckStart, loading.Length, _HoleOutline) + YPosDepth(deck.DeckEnd, loading.Length, _HoleOutline) - nSize.Height) / 2;
										// Left text starts at x 55; right text starts one column
										// width past the outline.
										x = (ExplDataPosition == LoadDiaShowPosition.ShowOnLeft) ? 55 : _HoleOutline.Right + HOLE_WIDTH;

										// A red cross after the name and a faint red box behind it
										// flag an explosive whose IsValidCosmos is false.
										if (!deck.Explosive.IsValidCosmos)
										{
											//Draw 'No Cosmos' Icon
											Pen redPen = new Pen(Color.Red, 2);
											g.DrawLine(redPen, new PointF(x + nSize.Width, y + 2), new PointF(x + nSize.Width + TAPE_WIDTH, y + 12));
											g.DrawLine(redPen, new PointF(x + nSize.Width + TAPE_WIDTH, y + 2), new PointF(x + nSize.Width, y + 12));

											Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
											g.FillRectangle(semiRedBrush, new RectangleF(x, y, nSize.Width, nSize.Height));
										}

										g.DrawString(explName, this.Font, Brushes.Black, new PointF(x, y));
										// The weight is italic only when it is inferred and
										// inferred values are shown.
										FontStyle weightStyle = (inferredNameAndDimensions && inferredWeightItems && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
										using (Font f = new Font(this.Font, weightStyle))
											g.DrawString(weight, f, Brushes.Black, new PointF(x + nSize.Width + 3, y));
										if (items != "")
										{
											y += nSize.Height;
											g.DrawString(items, this.Font, Brushes.Black, new PointF(x, y));
										}
										// Deck comments are shown only for as-loaded loadings.
										if (deck.Comment != "" && loading.LoadingType == HoleLoadingType.Actual)
										{
											y += nSize.Height;
											g.DrawString(deck.Comment, this.Font, Brushes.Black, new PointF(x, y));
										}
									}

								}

								// deck depth labels
								if (loading.LoadingType == HoleLoadingType.Actual)
								{
									// actual
									if (YVisibleDepth(deck.DeckStart, loading.Length) && deck.Length > 0)
									{
										// A deck loaded but not measured, without an entered
										// horizon, only has an inferred start. A zero start is
										// then hidden rather than printed.
										bool isLengthOnlyProvided = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && (deck.CosmosLoadedNotMeasured == true);
										//do not display 0 for length
										if (!isLengthOnlyProvided || deck.DeckStart > 0)
										{
											// An inferred start is italic when inferred values are
											// on; otherwise it is replaced by the inferred-value
											// text.
											FontStyle itStyle = (isLengthOnlyProvided && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
											using (Font f = new Font(this.Font, itStyle))
											{
												string actual = (isLengthOnlyProvided && !ShowInferredValues) ? StrResources.stInferredValueLoadingChart + UnitsMgr.UnitStr(UnitType.Length) : UnitsMgr.Convert(deck.DeckStart, UnitType.Length).ToString(digits);
												s = g.MeasureString(actual, f);
												x = _HoleOutline.Left - 4 - Convert.ToInt32(s.Width);
												y = YPosDepth(deck.DeckStart, loading.Length, _HoleOutline) - lineHeight2;
												g.DrawString(actual, f, Brushes.Black, new PointF(x, y));
											}
										}
									}
								}
								else
								if (YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									// design
									string s1 = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length).ToString(digits);
									// Design loadings label each deck's end depth at its bottom
									// line.
									s = g.MeasureString(s1, this.Font);
									x = _HoleOutline.Left - 4 - Convert.ToInt32(s.Width);
									y = y2 - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y)); // regular for designed

									// Deck RL = collar RL - end depth × cos(angle). Example:
									// collar 100, end 10 m and angle 0 give 90; at π/6 it gives
									// about 91.34.
									if (showRL)
									{
										// deck end RL
										s1 = UnitsMgr.Convert(_CollarRL - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										if (_ShowDesign && _DesignCollar.HasValue)
											s1 = UnitsMgr.Convert(_DesignCollar.Value - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										s = g.MeasureString(s1, this.Font);
										x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _HoleOutline.Left - 4 - Convert.ToInt32(s.Width) : _HoleOutline.Right + 4;
										// Variable decks get their RL in red.
										Brush c = (deck.Variable) ? Brushes.Red : Brushes.Black;
										g.DrawString(s1, this.Font, c, new PointF(x, y));
									}
								}
							}
						}

						// Initiation points are drawn only for a non-empty hole with IS shown.
						if (this.ShowIS && !empty && ISDataPosition != LoadDiaShowPosition.DontShow)
						{
							// initiation
							int minPrevY = -1;
							// Left-side IS text starts at x 55.
							int x1 = 55;
							string initDesc = "";
							string initIfoDesc;
							initIfoDesc = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
							// y tracks the next free text line; it starts at the outline top and
							// only moves down.
							y = _HoleOutline.Top;
							x = _HoleOutline.Left + 2;
							string label2;
							// Points come in InitPointsByDepth order, which the overlap and
							// stacking logic relies on.
							foreach (InitiationPoint ip in loading.InitPointsByDepth())
							{
								int y1 = YPosDepth(ip.Depth, loading.Length, _HoleOutline);
								// For a cord selector in a deck without its own upline, a red line
								// joins the point to the nearest upline depth.
								if (ip.Selector != null && ip.Selector.ItemType == Galmevo.RMLibrary.SelectorType.ISPAL_CORD &&
									loading.CordTracing != null && !loading.Decks[ip.DeckInx].Upline)
								{
									double upline = ip.GetNearestUpline();
									if (upline > 0 && YVisibleDepth(ip.Depth, upline))
										g.DrawLine(penR2, _HoleOutline.Left + 3, YPosDepth(upline, loading.Length, _HoleOutline), _HoleOutline.Left + 3, y1);
								}
								if (!YVisibleDepth(ip.Depth, loading.Length))
									continue;
								// Initiation points closer than a line height are shifted 4 px
								// right so they do not overlap. Text labels are pushed down so
								// they never move up past the previous label.
								if (Math.Abs(y1 - minPrevY) < lineHeight)
									x += 4;
								else
								{
									x = _HoleOutline.Left + 2;
									y = Math.Max(y, y1 - lineHeight2);
								}
								minPrevY = y1;

								// primers are rendered differently
								if (ip.Primer == null)
								{
									// A dot marks a point without a primer; a small box marks one
									// with a primer.
									g.DrawEllipse(Pens.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
									g.FillEllipse(Brushes.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
								}
								else
								{
									g.DrawRectangle(Pens.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
									g.FillRectangle(Brushes.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
								}
								// Initiation points get a vertical drag hotspot only when
								// editable, at rank 3 so they win over deck hotspots.
								if (!_Readonly)
									_Hotspots.Add(new HotSpot(3, ip, new Rectangle(x, y1, PRIMER_SIZE + 1, PRIMER_SIZE + 1), _HoleOutline, HotSpotMovementDir.Vertical, 2, ip.ToStringX()));
								// A red cross marks a device that needs a length but has none
								// selected (negative length index).
								if (ip.ISLengthInx < 0 && ip.Selector != null && ip.Selector.HasLengths())
								{
									g.DrawLine(penR2, x - 3, y1 - 4, x + 5, y1 + 4);
									g.DrawLine(penR2, x - 3, y1 + 4, x + 5, y1 - 4);
								}
								// Initiation text is hidden while a data profile is shown, because
								// both use the left side.
								if (_DataMode == DataDisplayMode.None)
								{
									// IS text goes at x 55 on the left, or one column width right
									// of the outline.
									int textX = (ISDataPosition == LoadDiaShowPosition.ShowOnLeft) ? x1 : _HoleOutline.Right + HOLE_WIDTH;
									if (ip.Selector != null)
									{
										String iName = ip.Selector.DeviceResource.Abbrev;
										if (ip.Selector.DeviceResource.IsDeleted)
											iName = iName + "(" + StrResources.stDeleted + ")";
										// The delay text is the programmed time for EBS devices
										// and the nominal delay for other detonators.
										if (ip.Selector.IsEBS())
										{
											// An undefined EBS program time prints as "(?)ms"
											// instead of a number.
											if (ip.ProgramTime != ISResource.EBS_UNDEF_TIME)
												initDesc = String.Format("{0} {1:" + EbsTimeFormat() + "}ms", iName, ip.ProgramTime);
											else
												initDesc = String.Format("{0} (?)ms", iName);
										}
										else if (ip.Selector.IsGoldDet())
											initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom2);
										else if (ip.Selector.HasDelay())
											initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom1);
										else
											initDesc = String.Format("{0}", iName);
										// Devices with lengths append the chosen length rounded to
										// whole units.
										if (ip.Selector.HasLengths())
											initDesc += String.Format(" {0:F0}{1}", UnitsMgr.Convert(ip.Selector.GetLengthUsed(ip.ISLengthInx), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
									}
									else
										initDesc = "";
									if (initDesc != "")
									{
										// Cord initiators are exempt from the red cross.
										if (!ip.Selector.IsValidCosmos() && !ip.Selector.IsCordInit())
										{
											SizeF iNameSize = g.MeasureString(initDesc, this.Font);
											//Draw 'No Cosmos' icon
											Pen redPen = new Pen(Color.Red, 2);
											g.DrawLine(redPen, new PointF(textX + iNameSize.Width, y + 2), new PointF(textX + iNameSize.Width + 10, y + 12));
											g.DrawLine(redPen, new PointF(textX + iNameSize.Width + 10, y + 2), new PointF(textX + iNameSize.Width, y + 12));

											Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
											g.FillRectangle(semiRedBrush, new RectangleF(textX, y, iNameSize.Width, iNameSize.Height));
										}
										g.DrawString(initDesc, this.Font, Brushes.Black, new PointF(textX, y));
										// Each text line advances four-fifths of a line height; a
										// further fifth after the point's text separates points.
										y += lineHeight - lineHeight / 5;
									}
									if (ip.Primer != null)
									{
										string pName = ip.Primer.PackName;
										if (ip.Primer.IsDeleted)
											pName = pName + "(" + StrResources.stDeleted + ")";
										// Primer label: pack name, 'x' count, then total weight as
										// pack weight × count. Example: a 0.4 pack with 2 primers
										// shows 0.8 in display weight units.
										label2 = string.Format("{0} x{3} {1:" + UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT") + "}{2}", pName, UnitsMgr.Convert((ip.Primer.PackWght * ip.PrimerCount), UnitType.ProductWeight), UnitsMgr.UnitStr(UnitType.ProductWeight), ip.PrimerCount);
										if (!ip.Primer.IsValidCosmos)
										{
											SizeF iNameSize = g.MeasureString(label2, this.Font);
											//Draw 'No Cosmos' icon
											Pen redPen = new Pen(Color.Red, 2);
											g.DrawLine(redPen, new PointF(textX + iNameSize.Width, y + 2), new PointF(textX + iNameSize.Width + 10, y + 12));
											g.DrawLine(redPen, new PointF(textX + iNameSize.Width + 10, y + 2), new PointF(textX + iNameSize.Width, y + 12));

											Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
											g.FillRectangle(semiRedBrush, new RectangleF(textX, y, iNameSize.Width, iNameSize.Height));
										}
										g.DrawString(label2, this.Font, Brushes.Black, new PointF(textX, y));
										y += lineHeight - lineHeight / 5;
									}
									y += lineHeight / 5;
								}
							}
						}
					}
					// grade line
					if (this.ShowGrade && !empty)
					{
						// The grade line needs a visible grade and a grade RL.
						if (YVisible(_Grade) && loading != null)
						{
							if (loading.GradeRL != null)
							{
								// The dotted line spans from x 12 to just inside the right tape.
								g.DrawLine(penBDot, 12, YPos(_Grade, _HoleOutline), this.ClientRectangle.Right - TAPE_WIDTH, YPos(_Grade, _HoleOutline));
								if (RLPosition != LoadDiaShowPosition.DontShow)
								{
									if (loading.GradeRL != null)
									{
										string label1 = UnitsMgr.DisplayStr(loading.GradeRL.Value, UnitType.Length, UIEditControlsMgr.UINumberFormat("GRADERL")) + "RL";
										if (RLPosition == LoadDiaShowPosition.ShowOnLeft)
										{
											x = _HoleOutline.Left - 4;
											s = g.MeasureString(label1, this.Font);
											x = x - Convert.ToInt32(s.Width);
											// Near the bottom, the grade RL label is moved
											// sideways to clear the hole extension box.
											if (YPos(_Grade, _HoleOutline) > _HoleOutline.Bottom - HOLE_WIDTH)
												x -= 40; // address the collision with the hole add extension button
										}
										else
										{
											x = _HoleOutline.Right + 4;
											if (YPos(_Grade, _HoleOutline) > _HoleOutline.Bottom - HOLE_WIDTH)
												x += 40; // address the collision with the hole add extension button
										}
										g.DrawString(label1, this.Font, Brushes.Black, new PointF(x, YPos(_Grade, _HoleOutline)));
									}
								}
							}
						}
					}

					// The data panel fills the space left of the column. Example: outline left 200
					// gives a panel 150 px wide from x 15.
					if (_DataMode != DataDisplayMode.None)
						DrawData(g, new Rectangle(15, _HoleOutline.Top, _HoleOutline.Left - 40 - TAPE_WIDTH, _HoleOutline.Height));

					// While dragging, the active hotspot draws its own feedback with the depth
					// under the pointer in display units.
					if (_MouseState == HotspotMouseStates.DragHoriz ||
						_MouseState == HotspotMouseStates.DragVert)
					{
						if (_ActiveHotSpot != null && _MouseLoc.X > 0)
							_ActiveHotSpot.Draw(g, _MouseLoc, UnitsMgr.Convert(YFromScreen(_MouseLoc.Y, _HoleOutline) * _HoleLength, UnitType.Length), _HoleOutline.Right + TAPE_WIDTH, this.Font);
					}

					// Insert modes show a dotted red line and the depth under the pointer to one
					// decimal.
					if (_MouseState == HotspotMouseStates.InsertPt ||
						_MouseState == HotspotMouseStates.InsertDeck)
					{
						if (_MouseLoc.X > 0)
						{
							Point p1 = new Point(_HoleOutline.Left, _MouseLoc.Y);
							Point p2 = new Point(_HoleOutline.Right, _MouseLoc.Y);
							g.DrawLine(penRDot, p1, p2);
							SizeF sz = g.MeasureString("1.1", this.Font);
							double yfract = UnitsMgr.Convert(YFromScreen(_MouseLoc.Y, _HoleOutline) * _HoleLength, UnitType.Length);
							g.DrawString(yfract.ToString("F1"), this.Font, Brushes.Red, _HoleOutline.Right + 5, _MouseLoc.Y - sz.Height / 2);
						}
					}
					// Hotspots are rebuilt on every paint and sorted by Rank, highest first, so
					// the mouse handlers take the first hit. Initiation points (rank 3) beat deck
					// boundaries (rank 2), which beat deck bodies and tie markers (rank 1). This
					// sort only runs in the editable view; the design view adds no hotspots.
					_Hotspots.Sort((IComparer<BaseHotspot>)new DynamicComparer<BaseHotspot>("Rank DESC"));
				}
				else
				{
					// design loading label
					string label = StrResources.DesignLoading;
					// Design view: the same column drawing against the design outline, with no
					// hotspots added.
					s = g.MeasureString(label, bold);
					int y = YPos(0.0, _DesignHoleOutline) - Convert.ToInt32(s.Height) * 2;
					int x = (_DesignHoleOutline.Right + _DesignHoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
					g.DrawString(label, bold, Brushes.Black, new PointF(x, y));

					if (!empty)
					{
						// left bounding line
						g.DrawLine(penB2,
							_DesignHoleOutline.Left,
							YPos(0.0, _DesignHoleOutline),
							_DesignHoleOutline.Left,
							YPos(1.0, _DesignHoleOutline));
						// right bounding line
						g.DrawLine(penB2,
							_DesignHoleOutline.Right,
							YPos(0.0, _DesignHoleOutline),
							_DesignHoleOutline.Right,
							YPos(1.0, _DesignHoleOutline));
						if (_PanPos > 0.999 - 1.0 / _Scale)
							g.DrawLine(penB2,       // bottom bounding line
								_DesignHoleOutline.Left,
								YPos(1.0, _DesignHoleOutline),
								_DesignHoleOutline.Right,
								YPos(1.0, _DesignHoleOutline));
					}
					// collar bounding lines
					if (_PanPos < 0.01)
					{
						g.DrawLine(penB2,
							_DesignHoleOutline.Left - TAPE_WIDTH,
							YPos(0.0, _DesignHoleOutline),
							_DesignHoleOutline.Left,
							YPos(0.0, _DesignHoleOutline));
						g.DrawLine(penB2,
							_DesignHoleOutline.Right,
							YPos(0.0, _DesignHoleOutline),
							_DesignHoleOutline.Right + TAPE_WIDTH,
							YPos(0.0, _DesignHoleOutline));
						g.DrawLine(Pens.Black,      // top bounding line
								_DesignHoleOutline.Left,
								YPos(0.0, _DesignHoleOutline),
								_DesignHoleOutline.Right,
								YPos(0.0, _DesignHoleOutline));
					}

					// Hole ID and Diameter
					if (this.ShowDiameter || this.ShowHoleID)
					{
						string diameter = "ø" + UnitsMgr.DisplayStrWithUnits(_Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
						s = g.MeasureString(diameter, this.Font);
						if (this.ShowDiameter)
						{
							y = ((empty) ? YPos(0.0, _DesignHoleOutline) + Convert.ToInt32(s.Height / 2) : YPos(1.0, _DesignHoleOutline) + Convert.ToInt32(s.Height / 2));
							x = _DesignHoleOutline.Left + TAPE_WIDTH - Convert.ToInt32(s.Width / 2);
							g.DrawString(diameter, this.Font, Brushes.Black, x, y);
						}
						if (this.ShowHoleID)
						{
							s = g.MeasureString(_HoleID, this.Font);
							y = YPos(0.0, _DesignHoleOutline) - Convert.ToInt32(s.Height);
							x = (_DesignHoleOutline.Right + _DesignHoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
							g.DrawString(_HoleID, this.Font, Brushes.Black, x, y);
						}
					}

					// _Hole is read directly here, so this branch needs a hole. From here on
					// 'loading' is the design loading, so the grade line later reads its GradeRL.
					if (_Hole.DesignLoading != null)
					{
						loading = _Hole.DesignLoading;
						// collar RL label
						string digits = UIEditControlsMgr.UINumberFormat("HOLE_LENGTH");
						if (showRL && loading.LoadingType != HoleLoadingType.Actual)
						{
							string topRL = UnitsMgr.Convert(_CollarRL, UnitType.Length).ToString(digits) + "RL";
							if (_ShowDesign && _DesignCollar.HasValue)
								topRL = UnitsMgr.Convert(_DesignCollar.Value, UnitType.Length).ToString(digits) + "RL";
							s = g.MeasureString(topRL, this.Font);
							int width = Convert.ToInt32(s.Width);
							x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _DesignHoleOutline.Left - TAPE_WIDTH - 4 - width : _DesignHoleOutline.Right + TAPE_WIDTH + 4;
							y = YPos(0.0, _DesignHoleOutline) - lineHeight2;
							g.DrawString(topRL, this.Font, Brushes.Black, new PointF(x, y));
						}

						if (!empty)
						{
							// actual bottom depth label
							if (loading.LoadingType == HoleLoadingType.Actual)
							{
								if (_Hole is BaseHole && (_Hole as BaseHole).MeasuredLength.HasValue && YVisibleDepth(loading.Length, loading.Length))
								{
									string s1 = UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(digits);
									x = _DesignHoleOutline.Left - 4;
									s = g.MeasureString(s1, this.Font);
									x = x - Convert.ToInt32(s.Width);
									y = YPosDepth(loading.Length, loading.Length, _DesignHoleOutline) - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y));
								}
							}

							// decks
							for (int i = 0; i < loading.NumDecks; i++)
							{
								HoleLoadingDeck deck = loading.Decks[i];
								// Deck loop for the design column, sized by the design loading's
								// own length.
								if (!YVisibleDepth(deck.DeckStart, deck.DeckEnd))
									continue;
								int y1 = YPosDepth(deck.DeckStart, loading.Length, _DesignHoleOutline);
								int y2 = YPosDepth(deck.DeckEnd, loading.Length, _DesignHoleOutline);
								if (ShowExpl)
								{
									if (deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _DesignHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
										g.DrawEllipse(Pens.Black, _DesignHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 3, 8);
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && (deck.Explosive.Decoupled || deck.Decoupled))
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _DesignHoleOutline.Left + 4, y1 + 1, 12, y2 - y1 - 1);
										for (int y_item = y1 + 10; y_item < y2; y_item += 10)
											g.DrawLine(Pens.White, _DesignHoleOutline.Left + 4, y_item, _DesignHoleOutline.Left + HOLE_WIDTH - 5, y_item);
									}
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && !deck.Explosive.Decoupled && !deck.Decoupled)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _DesignHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _DesignHoleOutline.Left + 4, y1 + 1, 11, y2 - y1 - 1);
										g.DrawRectangle(Pens.Black, _DesignHoleOutline.Left + 4, y1, 11, y2 - y1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _DesignHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
								}
								// linking line
								if (i != loading.NumDecks - 1 && YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									HoleLoadingDeck otherDeck = loading.Decks[i + 1];
									Pen linkPen = (ShowExpl && (deck.Explosive.GetGRID() != otherDeck.Explosive.GetGRID() || otherDeck.IsPillow)) ? Pens.Black : penBDash;
									g.DrawLine(linkPen, _DesignHoleOutline.Left, y2, _DesignHoleOutline.Right, y2);
								}

								// deck explosive data
								if (ShowExpl && ExplDataPosition != LoadDiaShowPosition.DontShow)
								{
									// cord trace
									if (loading.CordTracing != null && deck.Upline)
										g.DrawLine(penR2, _DesignHoleOutline.Left + 3, y1, _DesignHoleOutline.Left + 3, y2);

									if (deck.Strata != 0)
									{
										// sort of arrow for tied to strata.
										x = _DesignHoleOutline.Left;
										g.FillPolygon(Brushes.Blue, new Point[] {
											new Point(x-1,y1),
											new Point(x-4,y1-4),
											new Point(x-4,y1+4) }
										);
									}
									// Design view decks get text but no hotspots; packaged item
									// counts go on the weight line.
									string explName;
									int decimals = ((UnitsMgr.IsMetric) ? ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal : ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial);
									bool inferredWeightItems = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight);
									bool inferredNameAndDimensions = loading.LoadingType == HoleLoadingType.Actual;
									if (deck.IsStemming && !deck.IsEmpty)
										inferredWeightItems = false;

									bool expalNameExplicitlySetBySurvey = deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);
									if (inferredNameAndDimensions && !expalNameExplicitlySetBySurvey && inferredWeightItems && !ShowInferredValues)
										explName = StrResources.stInferredValuePlaceholder;
									else if (deck.Explosive.Stemming)
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									else
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									string weight;
									if (inferredNameAndDimensions && inferredWeightItems && !ShowInferredValues)
										weight = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
									else if (deck.Explosive.Stemming)
										weight = "";
									else
									{
										if (deck.Weight < 10)
											++decimals;
										weight = string.Format("{0:F" + decimals.ToString() + "} {1}",
													UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight),
													UnitsMgr.UnitStr(UnitType.DeckWeight));
										if (deck.Explosive.Packaged)
											weight += string.Format(" {0} {1}", deck.RoundedNItems, StrResources.stlcItems);
									}
									if (deck.Length > 0)
									{
										Size nSize = Size.Truncate(g.MeasureString(explName, this.Font));
										y = (YPosDepth(deck.DeckStart, loading.Length, _DesignHoleOutline) + YPosDepth(deck.DeckEnd, loading.Length, _DesignHoleOutline) - nSize.Height) / 2;
										x = (ExplDataPosition == LoadDiaShowPosition.ShowOnLeft) ? 55 : _DesignHoleOutline.Right + HOLE_WIDTH;
										if (!deck.Explosive.IsValidCosmos)
										{
											//Draw 'No Cosmos' Icon
											Pen redPen = new Pen(Color.Red, 2);
											g.DrawLine(redPen, new PointF(x + nSize.Width, y + 2), new PointF(x + nSize.Width + TAPE_WIDTH, y + 12));
											g.DrawLine(redPen, new PointF(x + nSize.Width + TAPE_WIDTH, y + 2), new PointF(x + nSize.Width, y + 12));

											Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
											g.FillRectangle(semiRedBrush, new RectangleF(x, y, nSize.Width, nSize.Height));
										}
										g.DrawString(explName, this.Font, Brushes.Black, new PointF(x, y));
										FontStyle weightStyle = (inferredNameAndDimensions && inferredWeightItems && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
										using (Font f = new Font(this.Font, weightStyle))
											g.DrawString(weight, f, Brushes.Black, new PointF(x + nSize.Width + 13, y));// + 13 to respect the hole outline (border size etc)
										if (deck.Comment != "" && loading.LoadingType == HoleLoadingType.Actual)
											g.DrawString(deck.Comment, this.Font, Brushes.Black, new PointF(x, y + nSize.Height));
									}
								}

								// deck depth labels
								if (loading.LoadingType == HoleLoadingType.Actual)
								{
									// actual
									if (YVisibleDepth(deck.DeckStart, loading.Length) && deck.Length > 0)
									{
										bool isLengthOnlyProvided = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && (deck.CosmosLoadedNotMeasured == true);
										//do not display 0 for length
										if (!isLengthOnlyProvided || deck.DeckStart > 0)
										{
											FontStyle itStyle = (isLengthOnlyProvided && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
											using (Font f = new Font(this.Font, itStyle))
											{
												string actual = (isLengthOnlyProvided && !ShowInferredValues) ? StrResources.stInferredValueLoadingChart + UnitsMgr.UnitStr(UnitType.Length) : UnitsMgr.Convert(deck.DeckStart, UnitType.Length).ToString(digits);
												s = g.MeasureString(actual, f);
												x = _DesignHoleOutline.Left - 4 - Convert.ToInt32(s.Width);
												y = YPosDepth(deck.DeckStart, loading.Length, _DesignHoleOutline) - lineHeight2;
												g.DrawString(actual, f, Brushes.Black, new PointF(x, y));
											}
										}
									}
								}
								else
								if (YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									// design
									string s1 = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length).ToString(digits);
									s = g.MeasureString(s1, this.Font);
									x = _DesignHoleOutline.Left - 4 - Convert.ToInt32(s.Width);
									y = YPosDepth(deck.DeckEnd, loading.Length, _DesignHoleOutline) - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y)); // regular for designed

									if (showRL)
									{
										// deck end RL
										s1 = UnitsMgr.Convert(_CollarRL - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										if (_ShowDesign && _DesignCollar.HasValue)
											s1 = UnitsMgr.Convert(_DesignCollar.Value - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										s = g.MeasureString(s1, this.Font);
										x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _DesignHoleOutline.Left - 4 - Convert.ToInt32(s.Width) : _DesignHoleOutline.Right + 4;
										Brush c = (deck.Variable) ? Brushes.Red : Brushes.Black;
										g.DrawString(s1, this.Font, c, new PointF(x, y));
									}
								}
							}
						}
						// initiation
						if (this.ShowIS && !empty && ISDataPosition != LoadDiaShowPosition.DontShow)
						{
							int minPrevY = -1;
							// Left-side IS text starts at TOP_MARGIN (45) here, 10 px further left
							// than in the editable view.
							int x1 = TOP_MARGIN;
							string label2;
							int iShiftDecHight = lineHeight - lineHeight / 5;

							string initDesc;
							string initIfoDesc;
							initIfoDesc = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
							y = _DesignHoleOutline.Top;
							x = _DesignHoleOutline.Left + 2;
							foreach (InitiationPoint ip in loading.InitPointsByDepth())
							{
								int y1 = YPosDepth(ip.Depth, loading.Length, _DesignHoleOutline);
								if (ip.Selector != null && ip.Selector.ItemType == Galmevo.RMLibrary.SelectorType.ISPAL_CORD &&
									loading.CordTracing != null && !loading.Decks[ip.DeckInx].Upline)
								{
									double upline = ip.GetNearestUpline();
									if (upline > 0 && YVisibleDepth(ip.Depth, upline))
										g.DrawLine(penR2, _DesignHoleOutline.Left + 3, YPosDepth(upline, loading.Length, _DesignHoleOutline), _DesignHoleOutline.Left + 3, y1);
								}
								if (!YVisibleDepth(ip.Depth, loading.Length))
									continue;
								// Here only points at exactly the same y are offset.
								if (y1 == minPrevY)
									x += 4;
								else
								{
									x = _DesignHoleOutline.Left + 2;
									y = Math.Max(y, y1 - lineHeight2);
								}
								minPrevY = y1;

								// primers are rendered differently
								if (ip.Primer == null)
								{
									g.DrawEllipse(Pens.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
									g.FillEllipse(Brushes.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
								}
								else
								{
									g.DrawRectangle(Pens.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
									g.FillRectangle(Brushes.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
								}
								if (ip.Selector != null && ip.ISLengthInx < 0 && ip.Selector.HasLengths())
								{
									g.DrawLine(penR2, x - 3, y1 - 4, x + 5, y1 + 4);
									g.DrawLine(penR2, x - 3, y1 + 4, x + 5, y1 - 4);
								}

								if (_DataMode == DataDisplayMode.None)
								{
									int textX = (ISDataPosition == LoadDiaShowPosition.ShowOnLeft) ? x1 : (_DesignHoleOutline.Right + HOLE_WIDTH);
									if (ip.Selector != null)
									{
										String iName = ip.Selector.DeviceResource.Abbrev;
										if (ip.Selector.DeviceResource.IsDeleted)
											iName = iName + "(" + StrResources.stDeleted + ")";
										if (ip.Selector.IsEBS())
										{
											if (ip.ProgramTime != ISResource.EBS_UNDEF_TIME)
												initDesc = String.Format("{0} {1:" + EbsTimeFormat() + "}ms", iName, ip.ProgramTime);
											else
												initDesc = String.Format("{0} (?)ms", iName);
										}
										else if (ip.Selector.IsGoldDet())
											initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom2);
										else if (ip.Selector.HasDelay())
											initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom1);
										else
											initDesc = String.Format("{0}", iName);
										if (ip.Selector.HasLengths())
											initDesc += String.Format(" {0:F0}{1}", UnitsMgr.Convert(ip.Selector.GetLengthUsed(ip.ISLengthInx), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
									}
									else
										initDesc = "";
									// No cosmos marker is drawn for initiation text in the design
									// view.
									if (initDesc != "")
									{
										g.DrawString(initDesc, this.Font, Brushes.Black, new PointF(textX, y));
										y += iShiftDecHight;
									}
									if (ip.Primer != null)
									{
										label2 = string.Format("{0} x{3} {1:" + UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT") + "}{2}", ip.Primer.PackName, UnitsMgr.Convert((ip.Primer.PackWght * ip.PrimerCount), UnitType.ProductWeight), UnitsMgr.UnitStr(UnitType.ProductWeight), ip.PrimerCount);
										g.DrawString(label2, this.Font, Brushes.Black, new PointF(textX, y));
										y += iShiftDecHight;
									}
									y += lineHeight / 5;
								}
							}
						}
					}
					// grade line
					if (this.ShowGrade && !empty)
					{
						// The grade line is drawn at the design outline's scale.
						if (YVisible(_Grade) && loading != null)
						{
							if (loading.GradeRL != null)
							{
								g.DrawLine(penBDot, 12, YPos(_Grade, _DesignHoleOutline), this.ClientRectangle.Right - TAPE_WIDTH, YPos(_Grade, _DesignHoleOutline));
								if (RLPosition != LoadDiaShowPosition.DontShow)
								{
									if (loading.GradeRL != null)
									{
										string label1 = UnitsMgr.DisplayStr(loading.GradeRL.Value, UnitType.Length, UIEditControlsMgr.UINumberFormat("GRADERL")) + "RL";
										if (RLPosition == LoadDiaShowPosition.ShowOnLeft)
										{
											x = _HoleOutline.Left - 4;
											s = g.MeasureString(label1, this.Font);
											x = x - Convert.ToInt32(s.Width);
											// In the design view the sideways shift is
											// HOLE_EXTENSION (30 px) rather than 40.
											if (YPos(_Grade, _HoleOutline) > _HoleOutline.Bottom - HOLE_WIDTH)
												x -= HOLE_EXTENSION; // address the collision with the hole add extension button
										}
										else
										{
											x = _HoleOutline.Right + 4;
											if (YPos(_Grade, _HoleOutline) > _HoleOutline.Bottom - HOLE_WIDTH)
												x += HOLE_EXTENSION; // address the collision with the hole add extension button
										}
										g.DrawString(label1, this.Font, Brushes.Black, new PointF(x, YPos(_Grade, _HoleOutline)));
									}
								}
							}
						}
					}

					// Data panel beside the design column.
					if (_DataMode != DataDisplayMode.None)
						DrawData(g, new Rectangle(15, _DesignHoleOutline.Top, _DesignHoleOutline.Left - 40 - TAPE_WIDTH, _DesignHoleOutline.Height));
				}

				// *** Potential misfire notification
				if (_Hole != null && _Hole.IsPotentialMisfire)
				{
					// A potential misfire adds italic red text at the top right, 10 px in.
					Font f = new Font(this.Font, FontStyle.Italic);
					SizeF size = g.MeasureString(StrResources.stPotentialMisfire, f);
					g.DrawString(StrResources.stPotentialMisfire, f, Brushes.Red, (this.Width - size.Width) - 10, 10);
					f.Dispose();
				}

				// Only if there are actuals.. draw them on the right of the design
				if (_HasActual)
				{
					// Actual label
					string label = StrResources.ActualLoading;
					// As-loaded column: drawn whenever the hole has actual data, in either view.
					s = g.MeasureString(label, bold);
					int y = YPos(0.0, _ActualHoleOutline) - Convert.ToInt32(s.Height) * 2;
					int x = (_ActualHoleOutline.Right + _ActualHoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
					g.DrawString(label, bold, Brushes.Black, new PointF(x, y));
					// Its inconsistency warning is centred on the column, without the upward
					// offset used for the editable column.
					if (_Hole.ActualLoading != null && _Hole.ActualLoading.Inconsistent)
					{
						SizeF inconsSize = g.MeasureString(StrResources.stInconsistentDecks, bold);
						g.DrawString(StrResources.stInconsistentDecks, bold, Brushes.Red, new PointF(_ActualHoleOutline.Left + (_ActualHoleOutline.Width - inconsSize.Width) / 2, _ActualHoleOutline.Top + (_ActualHoleOutline.Height - inconsSize.Height) / 2));
					}

					// Water uses the fractions from SetBlasthole, which are based on the editable
					// loading's length.
					if (this.ShowWater && !empty)
					{
						int top, bot, left, right;
						if (_Water != 0.0 && YVisible(1.0 - _Water, 1.0))
						{
							left = _ActualHoleOutline.Left - 4;
							right = _ActualHoleOutline.Right + 4;
							top = YPos(1.0 - _WaterStart, _ActualHoleOutline) + 4;
							bot = YPos(1.0 - _Water - _WaterStart, _ActualHoleOutline);
							g.FillRectangle(waterStrikeBrush, left, bot, right - left, top - bot); // cannot draw on the bottom to the outline
						}
						if (_WetSides != 0.0 && YVisible(1.0 - _WetSides, 1.0))
						{
							left = _ActualHoleOutline.Left - 3;
							right = _ActualHoleOutline.Left - 3;
							bot = YPos(1.0, _ActualHoleOutline);
							top = YPos(1.0 - _WetSides, _ActualHoleOutline);
							g.DrawLine(wetSidesPen, left, top, right, bot);
							left = _ActualHoleOutline.Right + 2;
							right = _ActualHoleOutline.Right + 2;
							bot = YPos(1.0, _ActualHoleOutline);
							top = YPos(1.0 - _WetSides, _ActualHoleOutline);
							g.DrawLine(wetSidesPen, left, top, right, bot);
						}
						if (_WaterConflict)
						{
							s = g.MeasureString(StrResources.stMeasuresConflict, this.Font);
							y = _ActualHoleOutline.Top - TAPE_WIDTH - Convert.ToInt32(s.Height / 2);
							x = _ActualHoleOutline.Left - HOLE_WIDTH - Convert.ToInt32(s.Width);
							g.DrawString(StrResources.stMeasuresConflict, this.Font, Brushes.Red, x, y);
						}
					}
					if (!empty)
					{
						// left bounding line
						g.DrawLine(penB2,
							_ActualHoleOutline.Left,
							YPos(0.0, _ActualHoleOutline),
							_ActualHoleOutline.Left,
							YPos(1.0, _ActualHoleOutline));
						// right bounding line
						g.DrawLine(penB2,
							_ActualHoleOutline.Right,
							YPos(0.0, _ActualHoleOutline),
							_ActualHoleOutline.Right,
							YPos(1.0, _ActualHoleOutline));
						if (_PanPos > 0.999 - 1.0 / _Scale)
							g.DrawLine(penB2,       // bottom bounding line
								_ActualHoleOutline.Left,
								YPos(1.0, _ActualHoleOutline),
								_ActualHoleOutline.Right,
								YPos(1.0, _ActualHoleOutline));
					}
					// collar bounding lines
					if (_PanPos < 0.01)
					{
						g.DrawLine(penB2,
							_ActualHoleOutline.Left - TAPE_WIDTH,
							YPos(0.0, _ActualHoleOutline),
							_ActualHoleOutline.Left,
							YPos(0.0, _ActualHoleOutline));
						g.DrawLine(penB2,
							_ActualHoleOutline.Right,
							YPos(0.0, _ActualHoleOutline),
							_ActualHoleOutline.Right + TAPE_WIDTH,
							YPos(0.0, _ActualHoleOutline));
						g.DrawLine(Pens.Black,      // top bounding line
								_ActualHoleOutline.Left,
								YPos(0.0, _ActualHoleOutline),
								_ActualHoleOutline.Right,
								YPos(0.0, _ActualHoleOutline));
					}

					// Hole ID and Diameter
					if (this.ShowDiameter || this.ShowHoleID)
					{
						string diameter = "ø" + UnitsMgr.DisplayStrWithUnits(_Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
						s = g.MeasureString(diameter, this.Font);
						if (this.ShowDiameter)
						{
							y = ((empty) ? YPos(0.0, _ActualHoleOutline) + Convert.ToInt32(s.Height / 2) : YPos(1.0, _ActualHoleOutline) + Convert.ToInt32(s.Height / 2));
							x = _ActualHoleOutline.Left + TAPE_WIDTH - Convert.ToInt32(s.Width / 2);
							g.DrawString(diameter, this.Font, Brushes.Black, x, y);
						}
						if (this.ShowHoleID)
						{
							s = g.MeasureString(_HoleID, this.Font);
							y = YPos(0.0, _ActualHoleOutline) - Convert.ToInt32(s.Height);
							x = (_ActualHoleOutline.Right + _ActualHoleOutline.Left - Convert.ToInt32(s.Width)) / 2;
							g.DrawString(_HoleID, this.Font, Brushes.Black, x, y);
						}
					}
					// actual stuff
					if (_Hole.ActualLoading != null)
					{
						// collar RL label
						loading = _Hole.ActualLoading;
						// From here on 'loading' is the as-loaded data.
						string digits = UIEditControlsMgr.UINumberFormat("HOLE_LENGTH");
						if (showRL && loading.LoadingType != HoleLoadingType.Actual)
						{
							string topRL = UnitsMgr.Convert(_CollarRL, UnitType.Length).ToString(digits) + "RL";
							if (_ShowDesign && _DesignCollar.HasValue)
								topRL = UnitsMgr.Convert(_DesignCollar.Value, UnitType.Length).ToString(digits) + "RL";
							s = g.MeasureString(topRL, this.Font);
							int width = Convert.ToInt32(s.Width);
							x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _ActualHoleOutline.Left - TAPE_WIDTH - 4 - width : _ActualHoleOutline.Right + TAPE_WIDTH + 4;
							y = YPos(0.0, _ActualHoleOutline) - lineHeight2;
							g.DrawString(topRL, this.Font, Brushes.Black, new PointF(x, y));
						}

						if (!empty)
						{
							// actual bottom depth label
							if (loading.LoadingType == HoleLoadingType.Actual)
							{
								if (_Hole is BaseHole && (_Hole as BaseHole).MeasuredLength.HasValue && YVisibleDepth(loading.Length, loading.Length))
								{
									string s1 = UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(digits);
									x = _ActualHoleOutline.Left - 4;
									s = g.MeasureString(s1, this.Font);
									x = x - Convert.ToInt32(s.Width);
									y = YPosDepth(loading.Length, loading.Length, _ActualHoleOutline) - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y));
								}
							}

							// decks
							for (int i = 0; i < loading.NumDecks; i++)
							{
								// Deck loop for the as-loaded column, sized by its own length.
								HoleLoadingDeck deck = loading.Decks[i];
								if (!YVisibleDepth(deck.DeckStart, deck.DeckEnd))
									continue;
								int y1 = YPosDepth(deck.DeckStart, loading.Length, _ActualHoleOutline);
								int y2 = YPosDepth(deck.DeckEnd, loading.Length, _ActualHoleOutline);
								if (ShowExpl)
								{
									if (deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _ActualHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
										g.DrawEllipse(Pens.Black, _ActualHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 3, 8);
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && (deck.Explosive.Decoupled || deck.Decoupled))
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _ActualHoleOutline.Left + 4, y1 + 1, 12, y2 - y1 - 1);
										for (int y_item = y1 + 10; y_item < y2; y_item += 10)
											g.DrawLine(Pens.White, _ActualHoleOutline.Left + 4, y_item, _ActualHoleOutline.Left + HOLE_WIDTH - 5, y_item);
									}
									else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && !deck.Explosive.Decoupled && !deck.Decoupled)
									{
										using (Brush deckBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
											g.FillRectangle(deckBrush, _ActualHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _ActualHoleOutline.Left + 4, y1 + 1, 11, y2 - y1 - 1);
										g.DrawRectangle(Pens.Black, _ActualHoleOutline.Left + 4, y1, 11, y2 - y1);
									}
									else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
									{
										using (HatchBrush deckHatch = new HatchBrush(HatchStyle.ForwardDiagonal,
											LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
											g.FillRectangle(deckHatch, _ActualHoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
									}
								}
								// linking line
								if (i != loading.NumDecks - 1 && YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									HoleLoadingDeck otherDeck = loading.Decks[i + 1];
									Pen linkPen = (ShowExpl && (deck.Explosive.GetGRID() != otherDeck.Explosive.GetGRID() || otherDeck.IsPillow)) ? Pens.Black : penBDash;
									g.DrawLine(linkPen, _ActualHoleOutline.Left, y2, _ActualHoleOutline.Right, y2);
								}

								// deck explosive data
								if (ShowExpl && ExplDataPosition != LoadDiaShowPosition.DontShow)
								{
									// cord trace
									if (loading.CordTracing != null && deck.Upline)
										g.DrawLine(penR2, _ActualHoleOutline.Left + 3, y1, _ActualHoleOutline.Left + 3, y2);

									if (deck.Strata != 0)
									{
										// sort of arrow for tied to strata.
										x = _ActualHoleOutline.Left;
										g.FillPolygon(Brushes.Blue, new Point[] {
											new Point(x-1,y1),
											new Point(x-4,y1-4),
											new Point(x-4,y1+4) }
										);
									}
									string explName;
									int decimals = ((UnitsMgr.IsMetric) ? ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal : ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial);
									bool inferredWeightItems = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight);
									bool inferredNameAndDimensions = loading.LoadingType == HoleLoadingType.Actual;
									// Here any stemming deck counts as having an entered weight,
									// loaded or not.
									if (deck.IsStemming)
										inferredWeightItems = false;

									bool expalNameExplicitlySetBySurvey = deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);
									if (inferredNameAndDimensions && !expalNameExplicitlySetBySurvey && inferredWeightItems && !ShowInferredValues)
										explName = StrResources.stInferredValuePlaceholder;
									else if (deck.Explosive.Stemming)
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									else
									{
										explName = deck.Explosive.Abbrev;
										if (deck.Explosive.IsDeleted)
											explName = explName + "(" + StrResources.stDeleted + ")";
									}
									string weight;
									if (inferredNameAndDimensions && inferredWeightItems && !ShowInferredValues)
										weight = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
									else if (deck.Explosive.Stemming)
										weight = "";
									else
									{
										if (deck.Weight < 10)
											++decimals;
										weight = string.Format("{0:F" + decimals.ToString() + "} {1}",
													UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight),
													UnitsMgr.UnitStr(UnitType.DeckWeight));
										if (deck.Explosive.Packaged)
											weight += string.Format(" {0} {1}", deck.RoundedNItems, StrResources.stlcItems);
									}
									if (deck.Length > 0)
									{
										Size nSize = Size.Truncate(g.MeasureString(explName, this.Font));
										y = (YPosDepth(deck.DeckStart, loading.Length, _ActualHoleOutline) + YPosDepth(deck.DeckEnd, loading.Length, _ActualHoleOutline) - nSize.Height) / 2;
										x = (ExplDataPosition == LoadDiaShowPosition.ShowOnLeft) ? 55 : _ActualHoleOutline.Right + HOLE_WIDTH;
										g.DrawString(explName, this.Font, Brushes.Black, new PointF(x, y));
										FontStyle weightStyle = (inferredNameAndDimensions && inferredWeightItems && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
										using (Font f = new Font(this.Font, weightStyle))
											g.DrawString(weight, f, Brushes.Black, new PointF(x + nSize.Width + 3, y));
										if (deck.Comment != "" && loading.LoadingType == HoleLoadingType.Actual)
											g.DrawString(deck.Comment, this.Font, Brushes.Black, new PointF(x, y + nSize.Height));
									}
								}

								// deck depth labels
								if (loading.LoadingType == HoleLoadingType.Actual)
								{
									// actual
									if (YVisibleDepth(deck.DeckStart, loading.Length) && deck.Length > 0)
									{
										string txtToPrint = null;
										FontStyle it = FontStyle.Regular;
										// As-loaded start depths: loaded-but-not-measured decks
										// show the inferred text. Others show the start depth only
										// when a horizon was entered or inferred values are
										// enabled, and never at depth 0.
										if (deck.CosmosLoadedNotMeasured == true)
										{
											txtToPrint = StrResources.stInferredValueLoadingChart;
											it = ShowInferredValues ? FontStyle.Italic : FontStyle.Regular;
										}
										else if (deck.DeckStart != 0 && (deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) || _ShowInferredValues))
										{
											if (!deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon) && _ShowInferredValues)
											{
												txtToPrint = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, digits);
												it = FontStyle.Italic;
											}
											else
											{
												txtToPrint = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, digits);
											}
										}
										if (txtToPrint != null)
										{
											using (Font f = new Font(this.Font, it))
											{
												SizeF size = g.MeasureString(txtToPrint, f);
												// The collar label is moved further out to clear the
												// collar line.
												x = (deck.DeckStart == 0) ? _ActualHoleOutline.Left - TAPE_WIDTH - Convert.ToInt32(size.Width) : _ActualHoleOutline.Left - 4 - Convert.ToInt32(size.Width);
												y = YPosDepth(deck.DeckStart, loading.Length, _ActualHoleOutline) - lineHeight2;
												g.DrawString(txtToPrint, f, Brushes.Black, new PointF(x, y));
											}
										}
									}
								}
								else
								if (YVisibleDepth(deck.DeckEnd, loading.Length))
								{
									// design
									string s1 = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length).ToString(digits);
									s = g.MeasureString(s1, this.Font);
									x = _ActualHoleOutline.Left - 4 - Convert.ToInt32(s.Width);
									y = y2 - lineHeight2;
									g.DrawString(s1, this.Font, Brushes.Black, new PointF(x, y)); // regular for designed

									if (showRL)
									{
										// deck end RL
										s1 = UnitsMgr.Convert(_CollarRL - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										if (_ShowDesign && _DesignCollar.HasValue)
											s1 = UnitsMgr.Convert(_DesignCollar.Value - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length).ToString(digits) + "RL";
										s = g.MeasureString(s1, this.Font);
										x = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _ActualHoleOutline.Left - 4 - Convert.ToInt32(s.Width) : _ActualHoleOutline.Right + 4;
										Brush c = (deck.Variable) ? Brushes.Red : Brushes.Black;
										g.DrawString(s1, this.Font, c, new PointF(x, y));
									}
								}
							}
						}

						// As-loaded loadings also label the hole bottom with its length.
						if (loading.LoadingType == HoleLoadingType.Actual)
						{
							bool inferredHoleLength = false;
							BaseHole bh = _Hole as BaseHole;
							if (bh != null)
								inferredHoleLength = !bh.MeasuredLength.HasValue;
							// Without a measured length, the as-loaded hole length is inferred and
							// shown as a placeholder or in italics.
							string s1 = (inferredHoleLength && !ShowInferredValues) ? StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.Length) : UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
							FontStyle holeLengthStyle = (inferredHoleLength && ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
							using (Font f = new Font(this.Font, holeLengthStyle))
							{
								SizeF size = g.MeasureString(s1, f);
								x = _ActualHoleOutline.Left - 4 - Convert.ToInt32(size.Width);
								y = YPosDepth(loading.Length, loading.Length, _ActualHoleOutline) - lineHeight2;
								g.DrawString(s1, f, Brushes.Black, new PointF(x, y));
							}
						}

						// initiation
						if (this.ShowIS && !empty && ISDataPosition != LoadDiaShowPosition.DontShow)
						{
							int minPrevY = -1;
							string label2;
							string initDesc;
							int iShiftDecHight = lineHeight - lineHeight / 5;
							string initIfoDesc;
							initIfoDesc = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
							y = _ActualHoleOutline.Top;
							x = _ActualHoleOutline.Left + 2;
							// As-loaded points get no hotspots, so they cannot be dragged.
							foreach (InitiationPoint ip in loading.InitPointsByDepth())
							{
								int y1 = YPosDepth(ip.Depth, loading.Length, _ActualHoleOutline);
								if (ip.Selector != null && ip.Selector.ItemType == Galmevo.RMLibrary.SelectorType.ISPAL_CORD &&
									loading.CordTracing != null && !loading.Decks[ip.DeckInx].Upline)
								{
									double upline = ip.GetNearestUpline();
									if (upline > 0 && YVisibleDepth(ip.Depth, upline))
										g.DrawLine(penR2, _ActualHoleOutline.Left + 3, YPosDepth(upline, loading.Length, _ActualHoleOutline), _ActualHoleOutline.Left + 3, y1);
								}
								if (!YVisibleDepth(ip.Depth, loading.Length))
									continue;
								if (Math.Abs(y1 - minPrevY) < lineHeight)
									x += 4;
								else
								{
									x = _ActualHoleOutline.Left + 2;
									y = Math.Max(y, y1 - lineHeight2);
								}
								minPrevY = y1;

								// primers are rendered differently
								if (ip.Primer == null)
								{
									g.DrawEllipse(Pens.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
									g.FillEllipse(Brushes.Black, x, y1 - PRIMER_SIZE / 2, PRIMER_SIZE, PRIMER_SIZE);
								}
								else
								{
									g.DrawRectangle(Pens.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
									g.FillRectangle(Brushes.Black, x, y1 - PRIMER_SIZE + 1, PRIMER_SIZE - 1, PRIMER_SIZE + 1);
								}
								if (ip.Selector != null && ip.ISLengthInx < 0 && ip.Selector.HasLengths())
								{
									g.DrawLine(penR2, x - 3, y1 - 4, x + 5, y1 + 4);
									g.DrawLine(penR2, x - 3, y1 + 4, x + 5, y1 - 4);
								}

								// Left-side labels for the as-loaded column sit 140 px left of its
								// outline, between the two columns.
								int textX = (ISDataPosition == LoadDiaShowPosition.ShowOnLeft) ? (_ActualHoleOutline.Left - 140) : (_ActualHoleOutline.Right + HOLE_WIDTH);
								if (ip.Selector != null)
								{
									String iName = ip.Selector.DeviceResource.Abbrev;
									if (ip.Selector.DeviceResource.IsDeleted)
										iName = iName + "(" + StrResources.stDeleted + ")";
									if (ip.Selector.IsEBS())
									{
										if (ip.ProgramTime != ISResource.EBS_UNDEF_TIME)
											initDesc = String.Format("{0} {1:" + EbsTimeFormat() + "}ms", iName, ip.ProgramTime);
										else
											initDesc = String.Format("{0} (?)ms", iName);
									}
									else if (ip.Selector.IsGoldDet())
										initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom2);
									else if (ip.Selector.HasDelay())
										initDesc = String.Format("{0} {1:" + initIfoDesc + "}ms", iName, ip.Selector.DeviceResource.Nom1);
									else
										initDesc = String.Format("{0}", iName);
									if (ip.Selector.HasLengths())
										initDesc += String.Format(" {0:F0}{1}", UnitsMgr.Convert(ip.Selector.GetLengthUsed(ip.ISLengthInx), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
								}
								else
									initDesc = "";
								if (initDesc != "")
								{
									// Cord initiators are exempt from the red cross here too.
									if (!ip.Selector.IsValidCosmos() && !ip.Selector.IsCordInit())
									{
										SizeF iNameSize = g.MeasureString(initDesc, this.Font);
										//Draw 'No Cosmos' icon
										Pen redPen = new Pen(Color.Red, 2);
										g.DrawLine(redPen, new PointF(textX + iNameSize.Width, y + 2), new PointF(textX + iNameSize.Width + 10, y + 12));
										g.DrawLine(redPen, new PointF(textX + iNameSize.Width + 10, y + 2), new PointF(textX + iNameSize.Width, y + 12));

										Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
										g.FillRectangle(semiRedBrush, new RectangleF(textX, y, iNameSize.Width, iNameSize.Height));
									}
									g.DrawString(initDesc, this.Font, Brushes.Black, new PointF(textX, y));
									y += iShiftDecHight;
								}
								if (ip.Primer != null)
								{
									label2 = string.Format("{0} x{3} {1:" + UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT") + "}{2}", ip.Primer.PackName, UnitsMgr.Convert((ip.Primer.PackWght * ip.PrimerCount), UnitType.ProductWeight), UnitsMgr.UnitStr(UnitType.ProductWeight), ip.PrimerCount);
									if (!ip.Primer.IsValidCosmos)
									{
										SizeF iNameSize = g.MeasureString(label2, this.Font);
										//Draw 'No Cosmos' icon
										Pen redPen = new Pen(Color.Red, 2);
										g.DrawLine(redPen, new PointF(textX + iNameSize.Width, y + 2), new PointF(textX + iNameSize.Width + 10, y + 12));
										g.DrawLine(redPen, new PointF(textX + iNameSize.Width + 10, y + 2), new PointF(textX + iNameSize.Width, y + 12));

										Brush semiRedBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
										g.FillRectangle(semiRedBrush, new RectangleF(textX, y, iNameSize.Width, iNameSize.Height));
									}
									g.DrawString(label2, this.Font, Brushes.Black, new PointF(textX, y));
									y += iShiftDecHight;
								}
								y += lineHeight / 5;
							}
						}
					}
				}
			}
		}

		// draw the gamma data strips in the background
		private void DrawGammaStrips(Graphics gr, Rectangle rect, double xStart, double xScale)
		{
			// Nothing is drawn without MWD points.
			if ((_MwdSeries?.Points.Count ?? 0) == 0)
				return;
			double maxX = _MwdSeries.Points.Max(x => x.X);
			// The clip is restricted to the data rectangle and always restored in finally, so
			// later drawing is not clipped.
			Region saveClip = gr.Clip;
			try
			{
				// Clipping to the panel cuts off strips that lie above or below the view.
				gr.Clip = new Region(rect);
				foreach (MwdSection section in _Sections)
				{
					// Sections with no colour, or that start past the deepest MWD point, are
					// skipped. Strips are cut off at that deepest point.
					if (!section._Color.IsEmpty && section._Start < maxX)
					{
						using (Brush b = new SolidBrush(section._Color))
						{
							// Depth maps to panel y as (depth - top depth) × pixels per metre.
							// Example: a start of 12 m with the top at 10 m and 20 px/m gives 40
							// px.
							int y1 = Convert.ToInt32((section._Start - xStart) * xScale);
							int y2 = Convert.ToInt32((Math.Min(maxX, section._End) - xStart) * xScale);
							gr.FillRectangle(b, rect.Left, rect.Top + y1, rect.Width, y2 - y1);
						}
					}
				}
			}
			finally
			{
				gr.Clip = saveClip;
			}
		}

		/// <summary>
		/// Adds an initiation point of the armed IS choice at hole fraction loc, with its primer
		/// when the choice has one, in one undo transaction.
		/// </summary>
		private void InsertPt(double loc)
		{
			HoleLoading loading = GetLoading();

			// Needs a context, an armed choice and a loading.
			if (BlastContext.Context == null || _SelectedIS == null || loading == null)
				return;

			// Resolves the device selector for the chosen id.
			RMISSelector r = BlastContext.Context.Resources.GetSelector(_SelectedIS.XRID, true);
			// An electronic (EBS) device may only go into a loading that has compatible EBS
			// devices. A non-EBS, non-cord device may not join a loading that already holds EBS.
			// Either case aborts before any undo transaction is opened.
			if (r.IsEBS() && !loading.ContainsCompatEBS() ||
				(!r.IsEBS() && !r.IsCordInit() && loading.ContainsEBS()))
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(StrResources.stMixedEBSWarn);
				return;
			}

			// The loading is marked for undo before any change, so undo restores it as it was.
			BlastContext.Context.UndoManager.BeginTransaction(StrResources.stAddInitPt);
			BlastContext.Context.UndoManager.MarkForEditUndo(loading);
			InitiationPoint pt = new InitiationPoint(r, InitPointPosition.Bottom);
			// The point is added at depth 0 and positioned afterwards. The click position is a
			// hole fraction, so loc 0.5 on a 15 m hole puts it at 7.5 m.
			loading.AddInitPt(pt, 0);  // depth will be 0!
			pt.Depth = _HoleLength * loc;
			// A primer is set only when the choice names one.
			if (_SelectedIS.PrimerXRID != "")
			{
				pt.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(_SelectedIS.PrimerXRID);
				pt.PrimerCount = _SelectedIS.NPrimers;
			}
			// OnUpdate fires inside the transaction, before the commit.
			if (OnUpdate != null)
				OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
			BlastContext.Context.UndoManager.CommitTransaction();
			if (_UndoHole != null)
				_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			Invalidate();
			// After the commit the loading gets SetManualLoading(false) and becomes the hole's
			// loading template, then the other views refresh.
			loading.SetManualLoading(false);
			if (_Hole is BaseHole)
				(_Hole as BaseHole).LoadingTemplate = loading;
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// Adds a deck of the armed explosive at hole fraction loc: appended, placed above or below
		/// the clicked deck, or splitting it.
		/// </summary>
		private void InsertDeck(double loc)
		{
			HoleLoading loading = GetLoading();

			if (BlastContext.Context == null || _SelectedExpl == null || loading == null)
				return;

			double depth = loc * _HoleLength;
			HoleLoadingDeck hv = loading.GetDeckAtDepth(depth);
			// Near either end of a deck the new deck goes before or after it. The band is 5% of
			// the hole length divided by zoom; example: a 15 m hole at zoom 1 gives 0.75 m.
			int newInx = 0;
			bool needSplit = false;
			// A click below the hole bottom, or where there is no deck, appends the new deck.
			if (loc > 1.0 || hv == null) // add to end, empty hole
				newInx = loading.NumDecks;
			else if (depth < hv.DeckStart + _HoleLength * 0.05 / _Scale)
				newInx = hv.DeckInx;
			else if (depth > hv.DeckEnd - _HoleLength * 0.05 / _Scale)
				newInx = hv.DeckInx + 1;
			else
			{
				// A click in the middle of a loaded deck splits it at the click depth, and the new
				// deck goes between the halves. An empty deck is not split; the new deck goes
				// straight after it.
				newInx = hv.DeckInx;	// insert above this one, or split?
				if (hv.IsEmpty)
					newInx++;			// nothing loaded, just insert below
				else
					needSplit = true;
			}

			BlastContext.Context.UndoManager.BeginTransaction(StrResources.stAddDeck);
			BlastContext.Context.UndoManager.MarkForEditUndo(loading);
			if (needSplit)
			{
				loading.SplitDecksAt(depth);
				// After the split, the lower half occupies the old index + 1, so the new deck is
				// inserted after the upper half.
				newInx++;
			}
			HoleLoadingDeck newDeck = loading.AddDeck(newInx, HoleDeckType.Standard);
			newDeck.ExplosiveGRID = _SelectedExpl.XRID;
			newDeck.IsPillow = _SelectedExpl.IsPillow;
			newDeck.Decoupled = _SelectedExpl.Decoupled;
			// The new deck copies the loading factor of the clicked deck.
			if (hv != null)
				newDeck.LoadingFactor = hv.LoadingFactor;
			// The tie is only checked when a deck follows the new one.
			if (newInx < loading.Decks.Count - 1)
			{
				// When the deck now below the new one was tied to an intercept, the tie is handed
				// to the new deck and the lower deck is untied.
				if (loading.Decks[newInx + 1].Strata != 0)
				{
					// it is tied, take over the tie
					int inx = loading.Decks[newInx + 1].Strata;
					loading.Decks[newInx + 1].Strata = 0;
					newDeck.Strata = inx;
				}
			}

			// The new deck's length is taken from the deck that was clicked, but only when that
			// deck is longer than the new one. Otherwise the clicked deck keeps its length.
			if (hv != null && _SelectedExpl.Length < hv.Length)
				hv.Length = hv.Length - _SelectedExpl.Length;
			// Example: a 6 m clicked deck and a 2 m choice end up 4 m and 2 m.
			newDeck.Length = _SelectedExpl.Length;
			// The hole is told its decks changed before OnUpdate and the commit.
			_Hole.AfterDeckEdit();
			if (OnUpdate != null)
				OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
			BlastContext.Context.UndoManager.CommitTransaction();
			if (_UndoHole != null)
				_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			Invalidate();
			loading.SetManualLoading(false);
			if (_Hole is BaseHole)
				(_Hole as BaseHole).LoadingTemplate = loading;
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// Removes one deck in an undo transaction, then notifies and refreshes as the other edits
		/// do.
		/// </summary>
		private void DeleteDeck(HoleLoadingDeck deck)
		{
			HoleLoading loading = GetLoading();

			if (BlastContext.Context == null || loading == null)
				return;
			BlastContext.Context.UndoManager.BeginTransaction(StrResources.stDeleteDeck);
			BlastContext.Context.UndoManager.MarkForEditUndo(loading);
			loading.DeleteDeck(deck);
			_Hole.AfterDeckEdit();
			if (OnUpdate != null)
				OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
			BlastContext.Context.UndoManager.CommitTransaction();
			if (_UndoHole != null)
				_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			Invalidate();
			loading.SetManualLoading(false);
			if (_Hole is BaseHole)
				(_Hole as BaseHole).LoadingTemplate = loading;
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// Removes one initiation point. Here the manual flag and template are set inside the
		/// transaction, before OnUpdate and the commit.
		/// </summary>
		private void DeletePoint(InitiationPoint pt)
		{
			HoleLoading loading = GetLoading();

			if (BlastContext.Context == null || loading == null)
				return;
			BlastContext.Context.UndoManager.BeginTransaction(StrResources.stDeleteInitPt);
			BlastContext.Context.UndoManager.MarkForEditUndo(loading);
			loading.DeleteInitPt(pt);
			loading.SetManualLoading(false);
			if (_Hole is BaseHole)
				(_Hole as BaseHole).LoadingTemplate = loading;
			if (OnUpdate != null)
				OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
			BlastContext.Context.UndoManager.CommitTransaction();
			if (_UndoHole != null)
				_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			Invalidate();
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// Opens the edit dialog for a point or a deck inside an undo transaction; OK keeps the
		/// changes and cancel undoes them. Other targets only repaint.
		/// </summary>
		private void EditTarget(object target)
		{
			HoleLoading loading = GetLoading();

			if (target is InitiationPoint)
			{
				InitiationPoint p = target as InitiationPoint;
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditInitPt);
				BlastContext.Context.UndoManager.MarkForEditUndo(loading);
				if (frmEditInitPtDlg.Execute(this, p, loading.InitRuleType))
				{
					loading.SetManualLoading(false);
					if (_Hole is BaseHole)
						(_Hole as BaseHole).LoadingTemplate = loading;
					BlastContext.Context.UndoManager.CommitTransaction();
				}
				else
				{
					// On cancel the transaction is still committed and then undone at once. This
					// rolls back anything the dialog changed on the loading while it was open.
					BlastContext.Context.UndoManager.CommitTransaction();
					BlastContext.Context.UndoManager.Undo();
				}
			}
			else if (target is HoleLoadingDeck)
			{
				HoleLoadingDeck d = target as HoleLoadingDeck;
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditDeck);
				BlastContext.Context.UndoManager.MarkForEditUndo(loading);
				if (frmEditExplDeckDlg.Execute(this, d, this))
				{
					// Deck changes are propagated to the hole before the commit.
					_Hole.AfterDeckEdit();
					BlastContext.Context.UndoManager.CommitTransaction();
					// Zero-length decks are removed after the commit, so that removal is not part
					// of the undoable deck edit.
					loading.DeleteZeroDecks(0.01);
					loading.SetManualLoading(false);
					if (_Hole is BaseHole)
					{
						(_Hole as BaseHole).LoadingTemplate = loading;
						(_Hole as BaseHole).MakeSnapshot(HoleUpdateSource.ManualLoading, null);
					}
				}
				else
				{
					// Cancel path: committing and then undoing reverts any partial edits the deck
					// dialog made.
					BlastContext.Context.UndoManager.CommitTransaction();
					BlastContext.Context.UndoManager.Undo();
				}

				if (_UndoHole != null)
					_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			}
			Invalidate();
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// Applies a vertical drop at hole fraction loc: a point moves to that depth, or the
		/// boundary below a deck moves there.
		/// </summary>
		private void MoveTarget(object target, double loc)
		{
			HoleLoading loading = GetLoading();

			if (target is InitiationPoint)
			{
				InitiationPoint p = target as InitiationPoint;
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stMoveInitPt);
				BlastContext.Context.UndoManager.MarkForEditUndo(loading);
				// Example: loc 0.5 on a 15 m hole gives 7.5 m.
				p.Depth = loc * _HoleLength;
				loading.SetManualLoading(false);
				if (_Hole is BaseHole)
					(_Hole as BaseHole).LoadingTemplate = loading;
				BlastContext.Context.UndoManager.CommitTransaction();
				if (_UndoHole != null)
					_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
				Invalidate();
				BlastContext.Context.RefreshViews(false);
			}
			else if (target is HoleLoadingDeck)
			{
				double depth = loc * _HoleLength;
				HoleLoadingDeck d1 = target as HoleLoadingDeck;
				HoleLoadingDeck d2 = d1;
				// For the last deck, d2 is the deck itself, so the valid span is just that deck.
				if (d1.DeckInx < loading.NumDecks - 1)
					d2 = loading.Decks[d1.DeckInx + 1];
				// A drop outside the span of this deck and the next one is ignored. The return
				// comes before BeginTransaction, so no undo transaction is left open.
				if (d1.DeckStart >= depth || d2.DeckEnd <= depth)
					return;
				BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditDeck);
				BlastContext.Context.UndoManager.MarkForEditUndo(loading);
				// A variable deck keeps its own length out of the calculation. Only the deck below
				// is resized so that it ends where it did, and only if that deck is not tied to an
				// intercept.
				if (d1.Variable)
				{
					// Example: d2 ending at 10 m, with a drop at 7 m, becomes 3 m long.
					if (d2.Strata == 0)
						d2.Length = d2.DeckEnd - depth;
				}
				else if (d1.Strata == 0)
				{
					// Both lengths are set through the raw fields, so neither setter reflows the
					// other deck. Weights, item counts and deck positions are then recomputed
					// explicitly. Example: on a 15 m hole with loc 0.4 and d1 starting at 2 m, d1
					// becomes 4 m long and d2 runs from 6 m to its old end.
					d1._Length = loc * _HoleLength - d1.DeckStart;
					d2._Length = d2.DeckEnd - loc * _HoleLength;
					d1.UpdateDeckWeightNitems();
					d1.PFAdjusted = false;
					d2.UpdateDeckWeightNitems();
					d2.PFAdjusted = false;
					// Deck starts and ends are recomputed from the new lengths.
					loading.UpdatePositions();
				}
				_Hole.AfterDeckEdit();
				BlastContext.Context.UndoManager.CommitTransaction();
				if (_UndoHole != null)
					_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
				// Decks shorter than 0.01 m left by the move are removed after the commit.
				loading.DeleteZeroDecks(0.01);
				Invalidate();
				loading.SetManualLoading(false);
				if (_Hole is BaseHole)
					(_Hole as BaseHole).LoadingTemplate = loading;
				BlastContext.Context.RefreshViews(false);
			}
		}

		/// <summary>
		/// Empties the editable loading in one undo transaction that also records a user snapshot.
		/// </summary>
		private void Empty()
		{
			HoleLoading loading = GetLoading();

			if (loading == null)
				return;
			BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEmptyLoading);
			BlastContext.Context.UndoManager.MarkForEditUndo(loading);
			if (_Hole != null && _Hole is BaseHole)
				(_Hole as BaseHole).MarkForSnapshot();	// merge last state change with this one
			loading.EmptyHole();
			// EmptyHole is followed by restoring the length held by the editor, so an emptied hole
			// keeps its drawn size instead of collapsing.
			loading.Length = _HoleLength;
			if (OnUpdate != null)
				OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
			if (_Hole != null && _Hole is BaseHole)
				(_Hole as BaseHole).AddUserSnapShot(StrResources.stEmptyLoading);
			BlastContext.Context.UndoManager.CommitTransaction();
			if (_UndoHole != null)
				_UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
			Invalidate();
			loading.SetManualLoading(false);
			if (_Hole is BaseHole)
				(_Hole as BaseHole).LoadingTemplate = loading;
			BlastContext.Context.RefreshViews(false);
		}

		/// <summary>
		/// The layout is recomputed before repainting, since the common length depends on the view.
		/// </summary>
		private void SetShowDesign(bool value)
		{
			_ShowDesign = value;
			SetupCoords();
			Refresh();
		}

		/// <summary>
		/// There is one translation view, and ShowTranslationView has nothing to switch.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.DropDownButton btnAdd;
		private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
		private DevExpress.XtraEditors.ListBoxControl lbxAddItems;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraEditors.DropDownButton btnDelete;
		private DevExpress.XtraEditors.DropDownButton btnEmpty;
		private DevExpress.XtraEditors.DropDownButton btnData;
		private DevExpress.XtraEditors.DropDownButton btnSelect;
		private DevExpress.XtraEditors.LabelControl labTemplate;
		private DevExpress.XtraEditors.DropDownButton btnSettings;
		private DevExpress.XtraEditors.CheckEdit chkProfileScaling;

		/// <summary>
		/// Disposes the designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The Add button opens a popup holding the choices list, whose clicks go
		/// to listBoxControl1_Click. Button, paint, mouse, key, leave and resize events are wired
		/// to the handlers above, and double buffering is on to avoid flicker while painting.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucLoadingEditor2));
			this.btnAdd = new DevExpress.XtraEditors.DropDownButton();
			this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
			this.lbxAddItems = new DevExpress.XtraEditors.ListBoxControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.btnData = new DevExpress.XtraEditors.DropDownButton();
			this.btnEmpty = new DevExpress.XtraEditors.DropDownButton();
			this.btnDelete = new DevExpress.XtraEditors.DropDownButton();
			this.btnSelect = new DevExpress.XtraEditors.DropDownButton();
			this.labTemplate = new DevExpress.XtraEditors.LabelControl();
			this.btnSettings = new DevExpress.XtraEditors.DropDownButton();
			this.chkProfileScaling = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
			this.popupControlContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lbxAddItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProfileScaling.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnAdd
			// 
			this.btnAdd.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnAdd.DropDownControl = this.popupControlContainer1;
			this.btnAdd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.ImageOptions.Image")));
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			// 
			// popupControlContainer1
			// 
			this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.popupControlContainer1.Controls.Add(this.lbxAddItems);
			resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
			this.popupControlContainer1.Manager = this.barManager1;
			this.popupControlContainer1.Name = "popupControlContainer1";
			// 
			// lbxAddItems
			// 
			resources.ApplyResources(this.lbxAddItems, "lbxAddItems");
			this.lbxAddItems.Name = "lbxAddItems";
			this.lbxAddItems.Click += new System.EventHandler(this.listBoxControl1_Click);
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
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
			// btnData
			// 
			this.btnData.ActAsDropDown = false;
			this.btnData.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnData.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnData.ImageOptions.Image")));
			resources.ApplyResources(this.btnData, "btnData");
			this.btnData.Name = "btnData";
			this.btnData.Click += new System.EventHandler(this.btnData_Click);
			// 
			// btnEmpty
			// 
			this.btnEmpty.ActAsDropDown = false;
			this.btnEmpty.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnEmpty.ImageOptions.Image = global::Galmevo.CommonDesign.Properties.Resources.OR3493_Icons_Empty_Hole;
			resources.ApplyResources(this.btnEmpty, "btnEmpty");
			this.btnEmpty.Name = "btnEmpty";
			this.btnEmpty.Click += new System.EventHandler(this.btnEmpty_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.ActAsDropDown = false;
			this.btnDelete.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.ImageOptions.Image")));
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.ActAsDropDown = false;
			this.btnSelect.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.ImageOptions.Image")));
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// labTemplate
			// 
			resources.ApplyResources(this.labTemplate, "labTemplate");
			this.labTemplate.Name = "labTemplate";
			// 
			// btnSettings
			// 
			this.btnSettings.ActAsDropDown = false;
			this.btnSettings.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Show;
			this.btnSettings.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.ImageOptions.Image")));
			resources.ApplyResources(this.btnSettings, "btnSettings");
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			// 
			// chkProfileScaling
			// 
			resources.ApplyResources(this.chkProfileScaling, "chkProfileScaling");
			this.chkProfileScaling.Name = "chkProfileScaling";
			this.chkProfileScaling.Properties.Appearance.Options.UseTextOptions = true;
			this.chkProfileScaling.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.chkProfileScaling.Properties.AutoHeight = ((bool)(resources.GetObject("chkProfileScaling.Properties.AutoHeight")));
			this.chkProfileScaling.Properties.Caption = resources.GetString("chkProfileScaling.Properties.Caption");
			this.chkProfileScaling.CheckedChanged += new System.EventHandler(this.chkProfileScaling_CheckedChanged);
			// 
			// ucLoadingEditor2
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkProfileScaling);
			this.Controls.Add(this.btnSettings);
			this.Controls.Add(this.labTemplate);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEmpty);
			this.Controls.Add(this.btnData);
			this.Controls.Add(this.popupControlContainer1);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.DoubleBuffered = true;
			this.Name = "ucLoadingEditor2";
			this.Load += new System.EventHandler(this.ucLoadingEditor_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucLoadingEditor_Paint);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ucLoadingEditor_KeyPress);
			this.Leave += new System.EventHandler(this.ucLoadingEditor_Leave);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseDown);
			this.MouseLeave += new System.EventHandler(this.ucLoadingEditor_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ucLoadingEditor_MouseUp);
			this.Resize += new System.EventHandler(this.ucLoadingEditor_Resize);
			((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
			this.popupControlContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lbxAddItems)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkProfileScaling.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Nasty Stuff

		/// <summary>
		/// Profile shown in the data panel; btnData steps through these in declared order and wraps
		/// to None.
		/// </summary>
		private enum DataDisplayMode
		{
			None = 0,
			Burden,
			Spacing,
			Area,
			MWD
		}

		/// <summary>
		/// Interaction modes for the mouse handlers. Default is hover and OnHotspot a press on a
		/// hotspot. The drags follow a press moved past the drag tolerance, InsertDeck and InsertPt
		/// await a click in the outline, Delete awaits a click on a hotspot, and Pan follows the
		/// middle button.
		/// </summary>
		private enum HotspotMouseStates
		{
			Default = 0,
			OnHotspot,
			DragVert,
			DragHoriz,
			InsertDeck,
			InsertPt,
			Delete,
			Pan
		}

		#region ...choices

		/// <summary>
		/// A remembered explosive pick: resource id, deck length and pillow and decoupled flags,
		/// with a display name built from the resource.
		/// </summary>
		private class ExplChoice
		{

			public string Name { get; set; }
			public string XRID { get; set; }
			public double Length { get; set; }
			public bool IsPillow { get; set; }
			public bool Decoupled { get; set; }

			public ExplChoice()
			{
			}

			/// <summary>
			/// The name is the pack name, the length in display units and the unit string. It stays
			/// null when there is no context or the resource is missing.
			/// </summary>
			public ExplChoice(string rid, double length, bool isPillow, bool isDecoupled)
			{
				XRID = rid;
				Length = length;
				IsPillow = isPillow;
				Decoupled = isDecoupled;
				if (BlastContext.Context != null)
				{
					ExplResource r = (ExplResource)BlastContext.Context.Resources.GetResource(rid);
					if (r != null)
						this.Name = string.Format("{0} {1}{2}", r.PackName, UnitsMgr.Convert(this.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
				}
			}

			public string ToSaveString()
			{
				// Save format: name;rid;length;pillow;decoupled; with a trailing ';'. Semicolons
				// in the name become spaces so the fields stay aligned.
				string s = this.Name.Replace(';', ' ') + ";";
				// Example: name 'N', id 'R', length 2.5, pillow and not decoupled give
				// 'N;R;2.5;true;false;'.
				s += XRID + ";";
				s += XmlConvert.ToString(this.Length) + ";";
				s += XmlConvert.ToString(IsPillow) + ";";
				s += XmlConvert.ToString(Decoupled) + ";";
				return s;
			}

			public void FromSaveString(string s)
			{
				string[] a = s.Split(';');
				// The trailing ';' gives a sixth empty token, so fewer than five tokens means a
				// damaged entry. This throws, unlike ISChoice.FromSaveString.
				if (a.Length < 5)
					throw new Exception("Unable to parse ExplChoice - too few items");
				Name = a[0];
				XRID = a[1];
				// XmlConvert reads values in invariant form, matching ToSaveString.
				Length = XmlConvert.ToDouble(a[2]);
				IsPillow = XmlConvert.ToBoolean(a[3]);
				Decoupled = XmlConvert.ToBoolean(a[4]);
			}

			/// <summary>
			/// Parses a '|'-separated list. A malformed entry throws from FromSaveString and is not
			/// caught here.
			/// </summary>
			public static List<ExplChoice> GetChoices(string s)
			{
				List<ExplChoice> res = new List<ExplChoice>();
				if (BlastContext.Context != null)
				{
					string[] toks = s.Split('|');
					foreach (string cs in toks)
					{
						// Blank tokens are skipped. Choices whose resource no longer exists are
						// dropped, and the display name is rebuilt from current units. With no
						// context, the list is empty.
						if (cs.Trim() != "")
						{
							ExplChoice expl = new ExplChoice();
							expl.FromSaveString(cs);
							ExplResource r = (ExplResource)BlastContext.Context.Resources.GetResource(expl.XRID);
							if (r != null)
							{
								expl.Name = string.Format("{0} {1}{2}", r.PackName, UnitsMgr.Convert(expl.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
								res.Add(expl);
							}
						}
					}
				}
				return res;
			}

			/// <summary>
			/// Joins the entries, each followed by '|', after replacing any '|' inside them.
			/// Example: two choices give 'a…;|b…;|'.
			/// </summary>
			public static string MakeChoicesStr(List<ExplChoice> list)
			{
				string s = "";
				foreach (ExplChoice expl in list)
					s += expl.ToSaveString().Replace('|', ' ') + "|";
				return s;
			}

			/// <summary>
			/// The list box shows this name.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// A remembered initiation pick: device id, primer id (empty for none) and primer count.
		/// </summary>
		private class ISChoice
		{
			public string Name { get; set; }
			public string XRID { get; set; }
			public string PrimerXRID { get; set; }
			public int NPrimers { get; set; }

			public ISChoice()
			{
			}

			/// <summary>
			/// Builds the name from the delay, cord and primer resources the id resolves to. It
			/// reads BlastContext.Context directly, so a context must exist.
			/// </summary>
			public ISChoice(string rid, string prid, int nprimers)
			{
				XRID = rid;
				PrimerXRID = prid;
				NPrimers = nprimers;
				string ridDelay = ISResource.GetDelayRID(XRID);
				ISResource rDelay = (ISResource)BlastContext.Context.Resources.GetResource(ridDelay);
				string ridCord = ISResource.GetCordRID(XRID);
				ISResource rCord = null;
				if (ridCord != "")
					rCord = (ISResource)BlastContext.Context.Resources.GetResource(ridCord);
				ExplResource rPrimer = null;
				if (PrimerXRID != "")
					rPrimer = (ExplResource)BlastContext.Context.Resources.GetResource(PrimerXRID);

				// A name is only built when the delay, cord and primer resources all resolve;
				// otherwise it stays null.
				if (rDelay != null &&
					(ridCord == "" || rCord != null) &&
					(PrimerXRID == "" || rPrimer != null))
				{
					// Format: pack name, nominal delay and 'ms', cord name, then count 'x' primer
					// name when primers are set.
					if (rPrimer != null && NPrimers != 0)
						this.Name = string.Format("{0} {1}ms {2} {3}x{4}", rDelay.PackName, rDelay.Nom1, rCord != null ? rCord.Name : "", rPrimer != null ? NPrimers.ToString() : "", rPrimer != null ? rPrimer.Name : "");
					else
						this.Name = string.Format("{0} {1}ms {2}", rDelay.PackName, rDelay.Nom1, rCord != null ? rCord.Name : "");
				}
			}

			public string ToSaveString()
			{
				// Save format: rid;primerRid;count; the trailing ';' makes four tokens.
				string s = XRID + ";";
				s += PrimerXRID + ";";
				s += XmlConvert.ToString(NPrimers) + ";";
				return s;
			}

			/// <summary>
			/// Parses a save string. Any failure returns false instead of throwing, so GetChoices
			/// skips the entry.
			/// </summary>
			public bool FromSaveString(string s)
			{
				try
				{
					string[] a = s.Split(';');
					if (a.Length < 4)
						throw new Exception("Unable to parse ExplChoice - too few items");
					XRID = a[0];
					PrimerXRID = a[1];
					NPrimers = XmlConvert.ToInt32(a[2]);
				}
				catch
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// Parses the list and drops blank, unparsable or unresolved entries; with no context
			/// the list is empty.
			/// </summary>
			public static List<ISChoice> GetChoices(string s)
			{
				List<ISChoice> result = new List<ISChoice>();
				if (BlastContext.Context != null)
				{
					string[] tokens = s.Split('|');
					foreach (String cs in tokens)
					{
						if (cs.Trim() != "")
						{
							ISChoice expl = new ISChoice();
							if (expl.FromSaveString(cs))
							{
								string ridDelay = ISResource.GetDelayRID(expl.XRID);
								ISResource rDelay = (ISResource)BlastContext.Context.Resources.GetResource(ridDelay);
								string ridCord = ISResource.GetCordRID(expl.XRID);
								ISResource rCord = null;
								if (ridCord != "")
									rCord = (ISResource)BlastContext.Context.Resources.GetResource(ridCord);
								ExplResource rPrimer = null;
								if (expl.PrimerXRID != "")
									rPrimer = (ExplResource)BlastContext.Context.Resources.GetResource(expl.PrimerXRID);

								// Choices with a missing delay, cord or primer resource are
								// dropped from the list.
								if (rDelay != null &&
									(ridCord == "" || rCord != null) &&
									(expl.PrimerXRID == "" || rPrimer != null))
								{
									if (rPrimer != null && expl.NPrimers > 0)
										expl.Name = string.Format("{0} {1}ms {2} {3}x{4}", rDelay.Name, rDelay.Nom1, rCord != null ? rCord.Name : "", rPrimer != null ? expl.NPrimers.ToString() : "", rPrimer != null ? rPrimer.Name : "");
									else
										expl.Name = string.Format("{0} {1}ms {2}", rDelay.Name, rDelay.Nom1, rCord != null ? rCord.Name : "");
									result.Add(expl);
								}
							}
						}
					}
				}
				return result;
			}

			/// <summary>
			/// Same joining rule as the explosive list.
			/// </summary>
			public static string MakeChoicesStr(List<ISChoice> list)
			{
				string s = "";
				foreach (ISChoice expl in list)
					s += expl.ToSaveString().Replace('|', ' ') + "|";
				return s;
			}

			public override string ToString()
			{
				return Name;
			}
		}
		#endregion

		#endregion
	}
}
