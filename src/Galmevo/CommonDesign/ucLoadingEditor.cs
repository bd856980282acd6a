/*
 * Draws one blast hole's loading as a vertical column of decks and initiation points and lets the
 * user edit it with the mouse. SetBlasthole caches the hole's length, diameter, water, grade and
 * intercept depths, the last four as fractions of the hole length. Render maps those fractions to
 * screen rows through _PanPos and _Scale, paints the diagram and rebuilds the _Hotspots list that
 * the mouse handlers hit-test. The handlers step through HotspotMouseStates and, on a click or
 * drop, call the insert, delete, move or edit methods, each of which wraps its change in an undo
 * transaction and then refreshes the views. GetLoading picks the design or the actual loading, and
 * the read-only flag follows that choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using System.Xml;
using System.Timers;

using Calnoza.Utils;
using Calnoza.WinForms;

using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Properties;
using Galmevo.WinForms;

namespace Galmevo.CommonDesign
{
    public partial class ucLoadingEditor : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck, ILoadingEditor
    {
        #region Class-level declarations

        /// <summary>
        /// Zoom factor limits applied after every wheel or button zoom step. Zoom steps are 1.1 and
        /// 0.9 multiples, so the clamp catches any overshoot: 4.8 × 1.1 = 5.28 is cut back to 5.0.
        /// </summary>
        const double MAX_ZOOM = 5.0;
        const double MIN_ZOOM = 0.5;
        /// <summary>
        /// Limits panning. _PanPos is kept between -MIN_PAN and 1 - MIN_PAN/_Scale. At _Scale 2
        /// that is -0.5 to 0.75 of the hole length, so at least half a screen of hole stays in
        /// view.
        /// </summary>
        const double MIN_PAN = 0.5;
        /// <summary>
        /// Milliseconds. The info box hides 5 s after it appears, and it appears once the pointer
        /// has rested 750 ms over a hotspot.
        /// </summary>
        const int INFO_DECAY_TIME = 5000;
        const int INFO_STILL_TIME = 750;
        /// <summary>
        /// Manhattan distance in pixels that the pointer must move while pressed on a hotspot
        /// before a drag starts. Moving 3 px right and 3 px down gives 6, which exceeds 5 and
        /// starts a drag.
        /// </summary>
        const int DRAG_TOL = 5;
        const int MIN_TEXT_WIDTH = 150;
        /// <summary>
        /// Used as a pixel width for the intercept strip and tape marks, as the tick-mark modulus,
        /// as the spacing of white lines in decoupled packaged decks, and as the maximum length of
        /// a configured intercept name.
        /// </summary>
        const int TAPE_WIDTH = 10;
        /// <summary>
        /// Pixel width of the drawn hole column. Deck fills and hotspot rectangles are laid out
        /// from _HoleOutline.Left using this width.
        /// </summary>
        const int HOLE_WIDTH = 30;
        /// <summary>
        /// Height of the strip below the toe where a new deck can still be dropped; a drop there
        /// gives a fraction above 1, and InsertDeck appends the deck at the end.
        /// </summary>
        const int HOLE_EXTENSION = 30;
        const int TOP_MARGIN = 45;
        const int PRIMER_SIZE = 4;
        const int MAX_HISTORY = 5;

        /// <summary>
        /// Clickable regions built by Render on every paint and sorted highest rank first; the
        /// mouse handlers walk it in order and stop at the first hit.
        /// </summary>
        List<BaseHotspot> _Hotspots = new List<BaseHotspot>();
        /// <summary>
        /// Placeholder rectangles; SetupCoords replaces both on every resize. The outline height is
        /// the span that maps the fraction range covered by one screen onto pixels.
        /// </summary>
        Rectangle _HoleOutline = new Rectangle(100, 100, HOLE_WIDTH, 400);
        Rectangle _HoleExtension = new Rectangle(100, 500, HOLE_WIDTH, HOLE_EXTENSION);
        /// <summary>
        /// Vertical zoom. At 1.0 the whole hole, fraction 0 at the collar to 1 at the toe, fills
        /// _HoleOutline.Height; at 2.0 only half of it does.
        /// </summary>
        double _Scale = 1.0;
        internal System.Windows.Forms.Cursor _DeletePtCur;
        internal System.Windows.Forms.Cursor _DeleteDeckCur;
        internal System.Windows.Forms.Cursor _InsertPtCur;
        internal System.Windows.Forms.Cursor _InsertDeckCur;
        internal System.Windows.Forms.Cursor _MovePtCur;
        /// <summary>
        /// System.Timers timers raise Elapsed on a worker thread unless SynchronizingObject is set.
        /// The constructor sets it for _MoveTimer, and ShowInfo sets it for _InfoHideTimer.
        /// </summary>
        System.Timers.Timer _InfoHideTimer = new System.Timers.Timer(INFO_DECAY_TIME);
        System.Timers.Timer _MoveTimer = new System.Timers.Timer(INFO_STILL_TIME);
        Point _StartCoords;
        BaseHotspot _ActiveHotSpot;

        BaseHotspot _InfoHotSpot;

        /// <summary>
        /// Current interaction mode. Buttons and the add list switch it to insert, delete or pan,
        /// and most completed actions return it to Default.
        /// </summary>
        HotspotMouseStates _MouseState;
        List<ExplChoice> _ExplChoices = new List<ExplChoice>();
        List<ISChoice> _ISChoices = new List<ISChoice>();
        /// <summary>
        /// Hole fraction shown at the top edge of _HoleOutline. 0 puts the collar at the top, and
        /// negative values show space above the collar.
        /// </summary>
        double _PanPos;
        /// <summary>
        /// Pointer position used for the insertion guide, the drag ghost and the dotted line across
        /// the data panel; X = -1 means nothing is drawn.
        /// </summary>
        Point _MouseLoc;
        ExplChoice _SelectedExpl;
        ISChoice _SelectedIS;
        frmInfoBox _InfoBox;
        /// <summary>
        /// Set only when the hole also implements IUndoDataObject; the edit methods call Invalidate
        /// on it after each committed change.
        /// </summary>
        IUndoDataObject _UndoHole;

        IBlastHoleData _Hole;
        List<MwdRockStrataDefinition.MwdSection> _Sections;
        List<Color> _StrataColors;
        List<bool> _StrataStar;

        /// <summary>
        /// Values shown before a hole is set. A collar RL of 1.0e20 or more makes Render drop the
        /// RL labels.
        /// </summary>
        double _CollarRL = 10000;
        double _Diameter = 89;
        double _HoleLength = 15;
        /// <summary>
        /// Water amount, wet sides and water start are stored as fractions of the hole length,
        /// measured up from the toe, so Render can place them with YPos directly.
        /// </summary>
        double _Water;
        double _WetSides;
        double _WaterStart;
        bool _WaterConflict;
        double _HoleAngle;
        /// <summary>
        /// Grade depth as a hole fraction; -1 before a hole is set.
        /// </summary>
        double _Grade = -1;
        /// <summary>
        /// Intercept depths as hole fractions, in the order GetIntercept returns them; index s also
        /// selects the strata colour, star flag and intercept name.
        /// </summary>
        double[] _Intercepts = new double[0];
        string _HoleID = "A1";
        DataDisplayMode _DataMode;
        string[] _DeckHints;

        /// <summary>
        /// Profile series for the side data panel. They stay null until DrawData first needs them,
        /// and ClearProfileData nulls them again so the next paint refetches.
        /// </summary>
        XYSeries _BurdenSeries;
        XYSeries _SpacingSeries;
        XYSeries _AreaSeries;
        XYSeries _BurdenXSeries;
        XYSeries _BurdenSqSeries;
        XYSeries _MwdSeries;
        /// <summary>
        /// True while the actual loading is shown or the hole has actual charging data; it hides
        /// stretch and initiation hotspots and disables the add, delete and empty buttons.
        /// </summary>
        bool _Readonly;
        bool _ShowActualLoading;
        bool _HasActual;

        /// <summary>
        /// Column placement of each label group; DontShow hides the group.
        /// </summary>
        LoadDiaShowPosition _ISDataPosition;
        LoadDiaShowPosition _ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
        LoadDiaShowPosition _DepthPosition = LoadDiaShowPosition.ShowOnLeft;
        LoadDiaShowPosition _RLPosition = LoadDiaShowPosition.DontShow;
        LoadDiaShowPosition _InterceptPosition;
        bool _ShowHoleID = true;
        bool _ShowIS = true;
        bool _ShowExpl = true;
        bool _ShowWater = true;
        bool _ShowInferredValues = false;
        bool _ShowGrade = true;
        bool _ShowDiam = true;

        #endregion

        #region Constructor and properties

        /// <summary>
        /// Builds the designer controls, wires both timers as one-shot timers, loads the five
        /// custom cursors from embedded resources, and shows the actual-loading check box only when
        /// SPFeatures.UseBML is set.
        /// </summary>
        public ucLoadingEditor()
        {
            InitializeComponent();
            _InfoHideTimer.Elapsed += new ElapsedEventHandler(OnInfoTimer);
            _InfoHideTimer.AutoReset = false;
            _MoveTimer.Elapsed += new ElapsedEventHandler(OnMoveTimer);
            _MoveTimer.AutoReset = false;
            // Marshals OnMoveTimer onto the UI thread, so it can touch controls and create the
            // info form.
            _MoveTimer.SynchronizingObject = this;
            // X = -1 marks "no pointer guide" for Render and DrawData.
            _MouseLoc = new Point(-1, 0);
            _DeletePtCur = new System.Windows.Forms.Cursor(new MemoryStream(Properties.Resources.LoadEditDeletePt));
            _DeleteDeckCur = new System.Windows.Forms.Cursor(new MemoryStream(Properties.Resources.LoadEditDeleteEx));
            _InsertPtCur = new System.Windows.Forms.Cursor(new MemoryStream(Properties.Resources.LoadEditInsPt));
            _InsertDeckCur = new System.Windows.Forms.Cursor(new MemoryStream(Properties.Resources.LoadEditInsEx));
            _MovePtCur = new System.Windows.Forms.Cursor(new MemoryStream(Properties.Resources.LoadEditPtMove));

            // Checked is set to false after Visible, so the control starts on the design loading
            // even when the check box is hidden.
            chkActual.Visible = SPFeatures.UseBML;
            chkActual.Checked = false;
        }

        #region Show items properties

        /// <summary>
        /// The Show* and *Position properties only store a flag and do not repaint; callers must
        /// Invalidate or Refresh afterwards, as SetOptions does.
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
        /// ISDataPosition defaults to the first LoadDiaShowPosition value, whereas
        /// ExplDataPosition, DepthPosition and RLPosition have explicit defaults in their fields.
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

        #endregion

        /// <summary>
        /// Explosive history as a string of '|'-separated entries. Setting it reparses the entries
        /// and rebuilds the add list, dropping entries whose resource no longer exists; a malformed
        /// entry throws out of the setter.
        /// </summary>
        public string ExplChoices
        {
            get
            {
                return ExplChoice.MakeChoicesStr(_ExplChoices);
            }
            set
            {
                _ExplChoices = ExplChoice.GetChoices(value);
                UpdateAddItems();
            }
        }

        /// <summary>
        /// Initiation-system history in the same '|'-separated form. Unparsable or unresolved
        /// entries are skipped quietly rather than throwing.
        /// </summary>
        public string ISChoices
        {
            get
            {
                return ISChoice.MakeChoicesStr(_ISChoices);
            }
            set
            {
                _ISChoices = ISChoice.GetChoices(value);
                UpdateAddItems();
            }
        }

         /// <summary>
         /// Setting it switches between the design and actual loading through SetShowActualLoading,
         /// which repaints; it does not change the check box.
         /// </summary>
         public bool DisplayingActual
         {
             set { SetShowActualLoading(value); }
             get { return _ShowActualLoading; }
         }

        public System.Windows.Forms.Cursor MovePtCur
        {
            get { return _MovePtCur; }
        }

        /// <summary>
        /// Raised by InsertPt, InsertDeck, DeleteDeck, DeletePoint and Empty before the undo
        /// transaction commits, so changes a handler makes fall into the same undo step. It is not
        /// raised for drags or dialog edits.
        /// </summary>
        public event LoadingEditorUpdateEventHandler OnUpdate;

        /// <summary>
        /// Indexed by intercept number, and by CDDefinitions.MAX_HORIZONS - 1 when the hole has no
        /// intercepts, so a list that is set must be at least that long.
        /// </summary>
        public List<Color> StrataColors
        {
            set { _StrataColors = value; }
        }

        /// <summary>
        /// Indexed by intercept number and by deck.Strata - 1; true adds a '*' to that intercept's
        /// name.
        /// </summary>
        public List<bool> StrataStar
        {
            set { _StrataStar = value; }
        }

      #endregion

        #region Public methods
        /// <summary>
        /// Re-reads the length and diameter from the current loading after an outside change, then
        /// repaints; the water, grade and intercept fractions are left as they are.
        /// </summary>
        public void InvalidateData()
        {
            _HoleLength = GetLoading().Length;
            _Diameter = GetLoading().Diameter;
            Invalidate();
        }

        /// <summary>
        /// Loads a new hole into the editor. It caches the scalars Render needs, converts depth
        /// values to fractions of the loading length, sets the template label and the read-only
        /// state, and drops cached profile data. Zoom and pan are kept.
        /// </summary>
        public void SetBlasthole(Interfaces.IBlastHoleData hole)
        {
            _Hole = hole ?? throw new ArgumentNullException(nameof(hole));
            // MWD sections are fetched only when a log data source is configured.
            // HoleLogDataSource is 1-based and 0 means none, hence the - 1 when indexing
            // LogDataNames.
            _Sections = null;
            HoleLoading loading;
            if (BlastContext.Context.SPDefaultValues.HoleLogDataSource > 0)
            {
                string prop = BlastContext.Context.SPDefaultValues.LogDataNames[BlastContext.Context.SPDefaultValues.HoleLogDataSource - 1];
                _Sections = hole.GetMWDSections(prop);
            }

            // GetLoading already sees the new _Hole, so length and diameter come from the design
            // or actual loading according to the current mode.
            loading = GetLoading();
            _HoleID = hole.HoleID;
            _HoleLength = loading.Length;
            _Diameter = loading.Diameter;
            _HoleAngle = hole.Angle;
            _CollarRL = hole.CollarRL;
            _HasActual = hole.HasActualChargingData();

            // A zero length would make the fractions divide by zero; in that case the water, grade
            // and intercept fields keep the values of the previous hole.
            if (_HoleLength != 0)
            {
                // Example: length 15 and AmtWater 3 give _Water 0.2, which Render draws as the
                // bottom fifth of the hole when WaterStart is 0.
                _Water = hole.AmtWater.GetValueOrDefault() / _HoleLength;
                _WaterStart = hole.WaterStart / _HoleLength;
                _WetSides = hole.WetSides.GetValueOrDefault() / _HoleLength;
                _WaterConflict = hole.WaterConflict;
                _Grade = hole.Grade / _HoleLength;
                // GetIntercept is 1-based while _Intercepts is 0-based.
                _Intercepts = new double[hole.NumIntercepts];
                for (int i = 0; i < hole.NumIntercepts; i++)
                    _Intercepts[i] = hole.GetIntercept(i + 1) / _HoleLength;
            }

            if (hole is IUndoDataObject)
                _UndoHole = (hole as IUndoDataObject);

            // The same template label rule appears in Refresh and SetShowActualLoading; keep all
            // three in step.
            labTemplate.Text = loading.TemplateName;
            labTemplate.Font = Font;
            // The "not updated" suffix and bold italic font appear only when the loading rule is
            // invalid, a template name exists and the loading was not edited by hand.
            if (hole != null && !hole.LoadingRuleValid && !string.IsNullOrWhiteSpace(loading.TemplateName) && !loading.ManuallyEditted)
            {
                labTemplate.Text = $"{loading.TemplateName} {StrResources.stNotUpdated}";
                labTemplate.Font = new Font(Font, FontStyle.Italic|FontStyle.Bold);
            }

            // Holes with actual charging data stay read-only even in the design view.
            SetReadonly(_ShowActualLoading || _HasActual);

            // Forces DrawData to fetch the new hole's profile series on the next paint.
            ClearProfileData();
            Invalidate();
        }

        /// <summary>
        /// Internal method to return the design or actual loading object
        /// </summary>
        /// <returns></returns>
        private HoleLoading GetLoading()
        {
            // Returns null when no hole is set; callers that edit check for that.
            if (!_ShowActualLoading)
                return _Hole?.Loading;
            else
                return _Hole?.ActualLoading;
        }

        /// <summary>
        /// Caches one hint string per deck for the deck hotspots' info text; the actual-loading
        /// format is chosen from the loading's own type, not from the check box.
        /// </summary>
        private void UpdateDeckHints()
        {
            HoleLoading loading = GetLoading();
            bool showActualHints = loading?.LoadingType == HoleLoadingType.Actual;
            _DeckHints = loading != null ? loading.Decks.Select(d => d.ToStringX(showActualHints)).ToArray() : null;
        }

        /// <summary>
        /// Renders the diagram into a bitmap of the client size on a white background and puts it
        /// on the clipboard; the bitmap is not on screen, so the visible control is unchanged.
        /// </summary>
        public void CopyToClipboard()
        {
            Bitmap bmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics bmpGr = Graphics.FromImage(bmp))
            {
                bmpGr.FillRectangle(Brushes.White, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
                Render(bmpGr);
                Clipboard.SetImage(bmp);
            }
        }

        /// <summary>
        /// Applies chart preferences. A null prefs object restores the defaults used here, and the
        /// explosive and initiation columns are hidden when their position is DontShow.
        /// DepthPosition is not set.
        /// </summary>
        public void SetOptions(Classes.LoadingChartPrefs prefs)
        {
            ShowDiameter = prefs?.ShowDiameter ?? true;
            ShowGrade = prefs?.ShowGrade ?? true;
            ShowHoleID = prefs?.ShowHoleId ?? true;
            ShowWater = prefs?.ShowWater ?? true;
            ShowInferredValues = prefs?.ShowInferredValues ?? false;
            // ShowIS and ShowExpl are derived from the position settings, so a DontShow position
            // hides the whole column and not just its labels.
            ShowIS = prefs==null ? true : prefs.InitSys != LoadDiaShowPosition.DontShow;
            ShowExpl = prefs == null ? true : prefs.Explos != LoadDiaShowPosition.DontShow;
            ISDataPosition = prefs?.InitSys ?? LoadDiaShowPosition.ShowOnLeft;
            ExplDataPosition = prefs?.Explos ?? LoadDiaShowPosition.ShowOnRight;
            InterceptPosition = prefs?.Intercepts ?? LoadDiaShowPosition.ShowOnLeft;
            RLPosition = prefs?.RelLevel ?? LoadDiaShowPosition.DontShow;
            Refresh();
        }

        /// <summary>
        /// Re-applies the template label rule, because the template name can change outside this
        /// control, then repaints at once through base.Refresh.
        /// </summary>
        public override void Refresh()
        {
            // template name in blasthole.loading object could have changed external to gui
            // update gui to display
            HoleLoading loading = GetLoading();
            if (loading != null)
            {
                labTemplate.Text = loading.TemplateName;
                labTemplate.Font = Font;
                if (_Hole != null && !_Hole.LoadingRuleValid && !string.IsNullOrWhiteSpace(loading.TemplateName) && !loading.ManuallyEditted)
                {
                    labTemplate.Text = $"{loading.TemplateName} {StrResources.stNotUpdated}";
                    labTemplate.Font = new Font(Font, FontStyle.Italic | FontStyle.Bold);
                }
            }
            base.Refresh();
        }

        /// <summary>
        /// Clearing the series makes the next DrawData call rebuild them from the current hole.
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
        /// Fills six series through out parameters on the hole. Burden uses a thicker marker line,
        /// the two under-burden series are drawn as X and square markers, and MWD is red.
        /// </summary>
        private void GetProfileData()
        {
            _BurdenSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 2.5, 5);
            _SpacingSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 0, 0);
            _AreaSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Black, 0, 0);
            _MwdSeries = new XYSeries(XYSeries.XYSeriesType.Line, Color.Red, 0, 0);
            _BurdenXSeries = new XYSeries(XYSeries.XYSeriesType.X, Color.Red, 0, 0);
            _BurdenSqSeries = new XYSeries(XYSeries.XYSeriesType.Square, Color.Coral, 0, 0);
            // With no hole the series stay empty, so DrawData draws only the frame and title.
            if (_Hole != null)
            {
                _Hole.GetProfileData(ProfileDataType.Burden, out _BurdenSeries.Points, out _BurdenSeries.MinLimit, out _BurdenSeries.MaxLimit, out _BurdenSeries.Name);
                _Hole.GetProfileData(ProfileDataType.Spacing, out _SpacingSeries.Points, out _SpacingSeries.MinLimit, out _SpacingSeries.MaxLimit, out _SpacingSeries.Name);
                _Hole.GetProfileData(ProfileDataType.Area, out _AreaSeries.Points, out _AreaSeries.MinLimit, out _AreaSeries.MaxLimit, out _AreaSeries.Name);
                _Hole.GetProfileData(ProfileDataType.Mwd, out _MwdSeries.Points, out _MwdSeries.MinLimit, out _MwdSeries.MaxLimit, out _MwdSeries.Name);
                _Hole.GetProfileData(ProfileDataType.PerpUnderBurden, out _BurdenXSeries.Points, out _BurdenXSeries.MinLimit, out _BurdenXSeries.MaxLimit, out _BurdenXSeries.Name);
                _Hole.GetProfileData(ProfileDataType.AbsUnderBurden, out _BurdenSqSeries.Points, out _BurdenSqSeries.MinLimit, out _BurdenSqSeries.MaxLimit, out _BurdenSqSeries.Name);

                // For imperial units the Y values are multiplied by the conversion of 1 unit;
                // burden and spacing are scaled as lengths and area as area, while MWD values are
                // left unscaled.
                if (!UnitsMgr.IsMetric)
                {
                    _BurdenSeries.YScaleData(UnitsMgr.Convert(1.0, UnitType.Length));
                    _BurdenXSeries.YScaleData(UnitsMgr.Convert(1.0, UnitType.Length));
                    _BurdenSqSeries.YScaleData(UnitsMgr.Convert(1.0, UnitType.Length));
                    _SpacingSeries.YScaleData(UnitsMgr.Convert(1.0, UnitType.Length));
                    _AreaSeries.YScaleData(UnitsMgr.Convert(1.0, UnitType.Area));
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The history lists may have been set before the control loaded, so the add list is
        /// rebuilt here.
        /// </summary>
        private void ucLoadingEditor_Load(object sender, EventArgs e)
        {
            UpdateAddItems();
        }

        /// <summary>
        /// Builds the drop-down list: explosive history, an explosive picker prompt, initiation
        /// history, then an initiation picker prompt. The click handler tells prompts from history
        /// items by their string type.
        /// </summary>
        private void UpdateAddItems()
        {
            lbxAddItems.Items.Clear();
            foreach (ExplChoice expl in _ExplChoices)
                lbxAddItems.Items.Add(expl);
            lbxAddItems.Items.Add("< " + StrResources.stPickExplToAdd + " >");

            foreach (ISChoice expl in _ISChoices)
                lbxAddItems.Items.Add(expl);
            lbxAddItems.Items.Add("< " + StrResources.stPickInitToAdd + " >");
        }

        /// <summary>
        /// Handles a pick in the add drop-down. A prompt opens the matching picker, puts the result
        /// at the front of that history (trimmed to MAX_HISTORY) and selects it. A history item is
        /// used directly. Either way the editor then waits for a click on the hole.
        /// </summary>
        private void listBoxControl1_Click(object sender, EventArgs e)
        {
            object item = null;
            popupControlContainer1.HidePopup();
            // Only the two prompt rows are plain strings; history rows are ExplChoice or ISChoice
            // objects.
            if (lbxAddItems.SelectedItem is string)
            {
                // Rows are told apart by looking for the explosive prompt text, so any other
                // string is taken as the initiation prompt.
                if (((string)lbxAddItems.SelectedItem).Contains(StrResources.stPickExplToAdd))
                {
                    string rid;
                    double length;
                    bool pillow;
                    bool dec;
                    // A cancelled picker returns without changing the mouse state.
                    if (frmPickExplDlg.Execute(this, out rid, out length, out pillow, out dec))
                    {
                        ExplChoice chcExpl = new ExplChoice(rid, length, pillow, dec);
                        // Newest first. A repeated pick is not merged with an older equal entry,
                        // so the same item can appear twice.
                        _ExplChoices.Insert(0, chcExpl);

                        // Keeps at most 5 entries; with 5 already stored, the oldest one is
                        // dropped.
                        while (_ExplChoices.Count > MAX_HISTORY)
                            _ExplChoices.RemoveAt(_ExplChoices.Count - 1);

                        UpdateAddItems();
                        item = chcExpl;
                    }
                    else
                        return;
                }
                else
                {
                    string sys1rid, sys2rid;
                    int nprim;
                    if (frmPickInitPtDlg.Execute(this, out sys1rid, out sys2rid, out nprim))
                    {
                        ISChoice chcIS = new ISChoice(sys1rid, sys2rid, nprim);
                        _ISChoices.Insert(0, chcIS);

                        while (_ISChoices.Count > MAX_HISTORY)
                            _ISChoices.RemoveAt(_ISChoices.Count - 1);

                        UpdateAddItems();
                        item = chcIS;
                    }
                    else
                        return;
                }
            }
            else
                item = lbxAddItems.SelectedItem;

            // Anything that is not an ExplChoice, including a null selection, enters point insert
            // mode. With no ISChoice selected, InsertPt returns without changes.
            if (item is ExplChoice)
            {
                _MoveTimer.Stop();
                Cursor = Cursors.Default;
                _MouseState = HotspotMouseStates.InsertDeck;
                _SelectedExpl = item as ExplChoice;
            }
            else
            {
                _MoveTimer.Stop();
                Cursor = Cursors.Default;
                _MouseState = HotspotMouseStates.InsertPt;
                _SelectedIS = item as ISChoice;
            }
        }

        private void ucLoadingEditor_Paint(object sender, PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        /// <summary>
        /// Starts the action for the current mode. The info box is hidden first so it cannot cover
        /// the target.
        /// </summary>
        private void ucLoadingEditor_MouseDown(object sender, MouseEventArgs e)
        {
            HideInfo();
            switch (_MouseState)
            {
                // In Default mode the middle button starts panning and the left button selects the
                // first hotspot hit.
                case HotspotMouseStates.Default:
                    if (e.Button == MouseButtons.Middle)
                    {
                        _StartCoords = e.Location;
                        Cursor = Cursors.Hand;
                        _MouseState = HotspotMouseStates.Pan;
                    }
                    else if (e.Button == MouseButtons.Left)
                    {
                        // _Hotspots is sorted highest rank first, so where hotspots overlap the
                        // higher-ranked one wins.
                        foreach (BaseHotspot hs in _Hotspots)
                        {
                            if (hs.HitTest(e.Location))
                            {
                                _MouseState = HotspotMouseStates.OnHotspot;
                                _ActiveHotSpot = hs;
                                _StartCoords = e.Location;
                                break;
                            }
                        }

                        // A double-click opens the editor for _ActiveHotSpot. That field may also
                        // hold the hotspot found by the last MouseMove when this press hit
                        // nothing.
                        if (e.Clicks > 1 && !_Readonly && _ActiveHotSpot != null)
                        {
                            EditTarget(_ActiveHotSpot.Target);
                            Cursor = Cursors.Default;
                            _MouseState = HotspotMouseStates.Default;
                        }
                    }
                    break;

                // The second press of a double-click arrives here, because the first press already
                // set OnHotspot.
                case HotspotMouseStates.OnHotspot:
                    if (e.Button == MouseButtons.Left && e.Clicks > 1 && !_Readonly)
                    {
                        EditTarget(_ActiveHotSpot.Target);
                        Cursor = Cursors.Default;
                        _MouseState = HotspotMouseStates.Default;
                    }
                    break;

                // A press during a drag only resets the cursor; the drop happens on MouseUp.
                case HotspotMouseStates.DragVert:
                case HotspotMouseStates.DragHoriz:
                    Cursor = Cursors.Default;
                    break;

                // The click row is converted to a hole fraction as in YFromScreen. Example: top
                // 100, height 400, scale 2, pan 0.25 and Y 300 give 200/400/2 + 0.25 = 0.5,
                // mid-hole.
                case HotspotMouseStates.InsertPt:
                    // if the user clicked somewhere other than the hole, cancel out
                    if (_HoleOutline.Contains(e.Location) && _HoleOutline.Height != 0)
                        InsertPt((e.Y - _HoleOutline.Top) / _Scale / _HoleOutline.Height + _PanPos);
                    Cursor = Cursors.Default;
                    _MouseState = HotspotMouseStates.Default;
                    break;

                // Drops in the extension below the toe also count and give fractions above 1,
                // which InsertDeck appends after the last deck.
                case HotspotMouseStates.InsertDeck:
                    // if the user clicked somewhere other than the hole or footer, cancel out
                    if ((_HoleOutline.Contains(e.Location) || _HoleExtension.Contains(e.Location)) && _HoleOutline.Height != 0)
                        InsertDeck((e.Y - _HoleOutline.Top) / _Scale / _HoleOutline.Height + _PanPos);
                    Cursor = Cursors.Default;
                    _MouseState = HotspotMouseStates.Default;
                    break;

                // _ActiveHotSpot was set by MouseMove in Delete mode; clicks outside the hole
                // outline leave Delete mode without deleting.
                case HotspotMouseStates.Delete:
                    // if the user clicked somewhere other than the hole, cancel out
                    if (_HoleOutline.Contains(e.Location) && _HoleOutline.Height != 0 && _ActiveHotSpot != null)
                    {
                        // Deck-boundary stretchers also point at a deck, so clicking one deletes
                        // that deck.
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
        /// Updates the cursor and mode as the pointer moves. UpdateButtons runs first on every move
        /// to keep button focus in line with the mode.
        /// </summary>
        private void ucLoadingEditor_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateButtons();
            switch (_MouseState)
            {
                case HotspotMouseStates.OnHotspot:
                    // Turns a press on a movable hotspot into a drag once the pointer has moved
                    // more than DRAG_TOL pixels; in read-only mode no drag starts.
                    if (_ActiveHotSpot.Direction!=HotSpotMovementDir.None && (Math.Abs(e.X - _StartCoords.X) + Math.Abs(e.Y - _StartCoords.Y) > DRAG_TOL) && !_Readonly)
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
                // Hover tracking: the first hotspot hit sets the cursor and _ActiveHotSpot. The
                // move timer restarts on every move, so the info box only appears after the
                // pointer rests INFO_STILL_TIME ms.
                case HotspotMouseStates.Default:
                    _ActiveHotSpot = null;
                    foreach (BaseHotspot hs in _Hotspots)
                        if (hs.HitTest(e.Location))
                        {
                            Cursor = hs.MoveCursor(this);
                            _ActiveHotSpot = hs;
                            break;
                        }
                    if (_ActiveHotSpot == null)
                        Cursor = Cursors.Default;
                    _MouseState = HotspotMouseStates.Default;

                    _MoveTimer.Stop();
                    _MoveTimer.Start();
                    break;
                // Releasing the middle button ends panning.
                case HotspotMouseStates.Pan:
                    if (e.Button == MouseButtons.Middle)
                    {
                        int dy = e.Y - _StartCoords.Y;
                        // Dragging down moves the view towards the collar. Example: dy 40, height
                        // 400, scale 1 lower _PanPos by 0.1, then the usual pan clamp applies.
                        _PanPos += Convert.ToDouble(-dy) / Convert.ToDouble(_HoleOutline.Height) / _Scale;
                        if (_PanPos < -MIN_PAN)
                            _PanPos = -MIN_PAN;
                        if (_PanPos > 1.0 - MIN_PAN/_Scale)
                            _PanPos = 1.0 - MIN_PAN/_Scale;
                        _StartCoords = e.Location;
                        Refresh();
                        Cursor = Cursors.Hand;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                        _MouseState = HotspotMouseStates.Default;
                    }
                    break;
                // Outside the hotspot's Limits the cursor shows No and the ghost is hidden by
                // resetting _MouseLoc; the drop itself is checked again in MouseUp.
                case HotspotMouseStates.DragVert:
                    if ((_ActiveHotSpot.Limits.Top > e.Location.Y) || (_ActiveHotSpot.Limits.Bottom < e.Location.Y))
                    {
                        Cursor = Cursors.No;
                        _MouseLoc = new Point(-1, 0);
                    }
                    else
                    {
                        Cursor = _ActiveHotSpot.MoveCursor(this);
                        _MouseLoc = e.Location;
                    }
                    Invalidate();
                    break;
                // The insertion guide follows the pointer only inside the hole outline.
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

                // The extension counts only when the view is panned near the toe: _PanPos must
                // exceed 1 - 1/_Scale - 0.1, for example above -0.1 at scale 1.
                case HotspotMouseStates.InsertDeck:
                    if (!_HoleOutline.Contains(e.Location) && !(_HoleExtension.Contains(e.Location) && (_PanPos > (1.0 - 1.0/_Scale - 0.1))))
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

                // Delete mode uses Cursor.Current rather than the Cursor property and returns as
                // soon as a hotspot is hit, so the No cursor below is skipped.
                case HotspotMouseStates.Delete:
                    // If user is not still over the hole, clear active hotspot
                    if (!_HoleOutline.Contains(e.Location))
                        _ActiveHotSpot = null;

                    // Find active hotspot and display appropriate cursor
                    foreach (BaseHotspot hs in _Hotspots)
                        if (hs.HitTest(e.Location))
                        {
                            // Initiation points get the point-delete cursor; any other target, a
                            // deck body or stretcher, gets the deck-delete cursor.
                            if (hs.Target is InitiationPoint)
                            {
                                System.Windows.Forms.Cursor.Current = _DeletePtCur;
                                _ActiveHotSpot = hs;
                            }
                            else
                            {
                                System.Windows.Forms.Cursor.Current = _DeleteDeckCur;
                                _ActiveHotSpot = hs;
                            }
                            return;
                        }

                    // If we didn't find a hotspot, and are not still over the "select" button, indicate cursor
                    if (e.Location.Y >= btnAdd.Bottom + 2)
                        System.Windows.Forms.Cursor.Current = Cursors.No;
                    else
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                    // Above the row just below the add button the default cursor is shown, so the
                    // toolbar buttons still look usable.
                    break;
            }
        }

        /// <summary>
        /// Finishes a drag. Whatever the mode, the mouse state, cursor and guide are reset
        /// afterwards, which also ends panning and cancels any other mode still active on release.
        /// </summary>
        private void ucLoadingEditor_MouseUp(object sender, MouseEventArgs e)
        {
            switch (_MouseState)
            {
                case HotspotMouseStates.DragVert:
                    // The drop counts only if its row lies within the hole outline's vertical
                    // span; the row is converted to a fraction as in MouseDown.
                    if ((_HoleOutline.Top <= e.Location.Y) && (_HoleOutline.Bottom >= e.Location.Y) && !_Readonly)
                        MoveTarget(_ActiveHotSpot.Target, (e.Y - _HoleOutline.Top) / _Scale / _HoleOutline.Height + _PanPos);
                    Invalidate();
                    break;
                case HotspotMouseStates.DragHoriz:
                    break;
            }

            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
        }

        /// <summary>
        /// The wheel zooms only in Default mode with no button held, so it cannot interfere with a
        /// drag, pan or insert.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None && _MouseState == HotspotMouseStates.Default)
            {
                if (e.Delta > 0)
                {
                    // Zoom in by 10 % up to MAX_ZOOM; zoom out by 10 % down to MIN_ZOOM.
                    if (_Scale < MAX_ZOOM)
                        _Scale *= 1.1;
                    if (_Scale > MAX_ZOOM)
                        _Scale = MAX_ZOOM;
                }
                else
                {
                    if (_Scale > MIN_ZOOM)
                        _Scale *= 0.9;
                    if (_Scale < MIN_ZOOM)
                        _Scale = MIN_ZOOM;
                }
                // The pan limit depends on _Scale, so it is re-clamped after every zoom change.
                if (_PanPos < -MIN_PAN)
                    _PanPos = -MIN_PAN;
                if (_PanPos > 1.0 - MIN_PAN / _Scale)
                    _PanPos = 1.0 - MIN_PAN / _Scale;
                Refresh();
            }
        }

        /// <summary>
        /// Escape cancels any insert, delete or drag mode without changing the loading.
        /// </summary>
        private void ucLoadingEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Cursor = Cursors.Default;
                _MouseState = HotspotMouseStates.Default;
                _MouseLoc = new Point(-1, 0);
            }
        }

        /// <summary>
        /// Stopping the move timer keeps the info box from opening after the pointer has left the
        /// control.
        /// </summary>
        private void ucLoadingEditor_MouseLeave(object sender, EventArgs e)
        {
            _MoveTimer.Stop();
        }

        /// <summary>
        /// Losing focus cancels the current mode as Escape does, and also stops the hover timer.
        /// </summary>
        private void ucLoadingEditor_Leave(object sender, EventArgs e)
        {
            _MoveTimer.Stop();
            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
        }

        /// <summary>
        /// The hole outline is derived from the client size, so it is rebuilt before the repaint.
        /// </summary>
        private void ucLoadingEditor_Resize(object sender, EventArgs e)
        {
            SetupCoords();
            Invalidate();
        }

        /// <summary>
        /// Enters Delete mode; the next click over the hole deletes the hotspot under the pointer.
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
        /// Asks before emptying; the mode reset and refocus happen whether or not the user agrees.
        /// </summary>
        private void btnEmpty_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(StrResources.stConfrimEmpty, StrResources.stLoadingEdit, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Empty();
            _MoveTimer.Stop();
            Cursor = Cursors.Default;
            _MouseState = HotspotMouseStates.Default;
            _MouseLoc = new Point(-1, 0);
            btnSelect.Focus();
            Invalidate();
        }

        /// <summary>
        /// Cycles the side panel None → Burden → Spacing → Area → MWD → None; the default branch
        /// covers MWD.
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
                default:
                    _DataMode = DataDisplayMode.None;
                    break;
            }
            // Focus is moved back to the select button so the data button does not keep keyboard
            // focus.
            btnSelect.Focus();
            Invalidate();
        }

        /// <summary>
        /// Cancels any insert or delete mode and returns to plain hover and drag.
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
        /// Same clamping as the wheel. Example: at _Scale 1.1 and _PanPos 0.6, one zoom-out gives
        /// 0.99 and the pan limit becomes 1 - 0.5/0.99 ≈ 0.495, so _PanPos drops to that.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            if (_Scale < MAX_ZOOM)
                _Scale *= 1.1;
            if (_Scale > MAX_ZOOM)
                _Scale = MAX_ZOOM;

            if (_PanPos < -MIN_PAN)
                _PanPos = -MIN_PAN;
            if (_PanPos > 1.0 - MIN_PAN/_Scale)
                _PanPos = 1.0 - MIN_PAN/_Scale;
            Invalidate();
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            if (_Scale > MIN_ZOOM)
                _Scale *= 0.9;
            if (_Scale < MIN_ZOOM)
                _Scale = MIN_ZOOM;

            if (_PanPos < -MIN_PAN)
                _PanPos = -MIN_PAN;
            if (_PanPos > 1.0 - MIN_PAN/_Scale)
                _PanPos = 1.0 - MIN_PAN/_Scale;
            Invalidate();
        }

        /// <summary>
        /// Resets to the whole hole with the collar at the top.
        /// </summary>
        private void btnZoomAll_Click(object sender, EventArgs e)
        {
            _PanPos = 0;
            _Scale = 1;
            Invalidate();
        }

        /// <summary>
        /// Each step pans by a tenth of the visible span: at _Scale 2 that is 0.05 of the hole
        /// length.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            _PanPos += 0.1 / _Scale;
            if (_PanPos < -MIN_PAN)
                _PanPos = -MIN_PAN;
            if (_PanPos > 1.0 - MIN_PAN/_Scale)
                _PanPos = 1.0 - MIN_PAN/_Scale;
            Invalidate();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            _PanPos -= 0.1 / _Scale;
            if (_PanPos < -MIN_PAN)
                _PanPos = -MIN_PAN;
            if (_PanPos > 1.0 - MIN_PAN/_Scale)
                _PanPos = 1.0 - MIN_PAN/_Scale;
            Invalidate();
        }

        /// <summary>
        /// Opens the chart preferences page and then posts a notification, presumably so listeners,
        /// SetOptions among them, can apply the change.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            AppSettingsMgr.EditData(Classes.LoadingChartPrefs.OPTION_PAGE_SETTINGS);
            NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
        }
        private void chkActual_CheckedChanged(object sender, EventArgs e)
        {
            SetShowActualLoading(chkActual.Checked);
        }

        /// <summary>
        /// Only the add, delete and empty buttons are disabled; the read-only rules for hotspots
        /// and drags are applied through _Readonly in Render and the mouse handlers.
        /// </summary>
        private void SetReadonly(bool value)
        {
            _Readonly = value;
            btnAdd.Enabled = !_Readonly;
            btnDelete.Enabled = !_Readonly;
            btnEmpty.Enabled = !_Readonly;
        }

        /// <summary>
        /// Switches between the design and actual loading and refreshes the cached length,
        /// diameter, template label and read-only state. With no loading of the chosen kind only
        /// the flag changes and nothing repaints.
        /// </summary>
        private void SetShowActualLoading(bool value)
        {
            _ShowActualLoading = value;
            HoleLoading loading = GetLoading();
            if (loading!=null)
            {
                _HoleLength = loading.Length;
                _Diameter = loading.Diameter;
                labTemplate.Text = loading.TemplateName;
                labTemplate.Font = Font;
                if (_Hole != null && !_Hole.LoadingRuleValid && !string.IsNullOrWhiteSpace(loading.TemplateName) && !loading.ManuallyEditted)
                {
                    labTemplate.Text = $"{loading.TemplateName} {StrResources.stNotUpdated}";
                    labTemplate.Font = new Font(Font, FontStyle.Italic | FontStyle.Bold);
                }

                // Read-only whenever the actual view is shown or the hole has actual data, the
                // same rule as in SetBlasthole.
                SetReadonly(_ShowActualLoading || _HasActual);

                Invalidate();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Centres the hole column horizontally, but never further left than 175 px so the left
        /// label columns fit. The column starts TOP_MARGIN below the add button and leaves 90 px of
        /// the client height for the rest.
        /// </summary>
        private void SetupCoords()
        {
            int x = ClientSize.Width / 2;
            // Example: a client width of 300 gives x = 150, which is raised to 175, so the outline
            // starts at 160.
            if (x < 175)
                x = 175;
            _HoleOutline = new Rectangle(x - HOLE_WIDTH / 2, btnAdd.Size.Height + TOP_MARGIN, HOLE_WIDTH, ClientSize.Height - 90 - btnAdd.Size.Height);
            // The extension sits directly under the outline with the same width.
            _HoleExtension = new Rectangle(_HoleOutline.Left, _HoleOutline.Bottom, HOLE_WIDTH, HOLE_EXTENSION);
        }
        
        /// <summary>
        /// Keeps keyboard focus on the button that matches the mode: select in Default mode or
        /// after leaving Delete mode, and add while inserting.
        /// </summary>
        private void UpdateButtons()
        {
            // && binds tighter than ||, so this reads (not Delete and delete focused) or (Default
            // and select not focused).
            if (_MouseState != HotspotMouseStates.Delete && btnDelete.Focused || _MouseState == HotspotMouseStates.Default && !btnSelect.Focused)
                btnSelect.Focus();
            
            if(_MouseState == HotspotMouseStates.InsertPt ||_MouseState == HotspotMouseStates.InsertDeck)
            {
                if(!btnAdd.Focused)
                    btnAdd.Focus();
            }
        }

        /// <summary>
        /// Shows the info box for _ActiveHotSpot at the given position. A new box is created only
        /// when none is open or the hotspot changed; otherwise only the hide timer restarts.
        /// </summary>
        private void ShowInfo(Point position)
        {
            if (_ActiveHotSpot != null && _ActiveHotSpot.HasInfo())
            {
                // HideInfo closes any box for a different hotspot first, so at most one box is
                // open.
                if (_InfoBox == null || _ActiveHotSpot != _InfoHotSpot)
                {
                    HideInfo();
                    _InfoBox = new frmInfoBox();
                    _ActiveHotSpot.AddInformation(_InfoBox.Lines);
                    _InfoHotSpot = _ActiveHotSpot;
                    _InfoBox.SetLocation(this, position);
                    _InfoBox.Show(this);
                    // Focus goes back to the editor so key presses such as Escape still reach it.
                    Focus();
                    // Ties the hide timer to the info form so OnInfoTimer runs on the UI thread.
                    _InfoHideTimer.SynchronizingObject = _InfoBox;
                    _InfoHideTimer.Start();
                }
                else
                    _InfoHideTimer.Start();
            }
        }

        /// <summary>
        /// Hides the form and drops the reference; the next ShowInfo builds a new one.
        /// </summary>
        private void HideInfo()
        {
            if (_InfoBox != null)
            {
                _InfoBox.Hide();
                _InfoBox = null;
            }
        }

        private void OnInfoTimer(object source, ElapsedEventArgs e)
        {
            HideInfo();
        }

        /// <summary>
        /// Runs after the pointer has rested INFO_STILL_TIME ms; Cursor.Position is in screen
        /// coordinates.
        /// </summary>
        private void OnMoveTimer(object source, ElapsedEventArgs e)
        {
            // Skips the call when the timer has no synchronizing object, since ShowInfo creates a
            // form and must run on the UI thread.
            if (_MoveTimer.SynchronizingObject == null)
                return;
            if (_ActiveHotSpot != null)
                ShowInfo(Cursor.Position);
        }

        /// <summary>
        /// Converts a fraction span to pixels: 0.25 at scale 2 and height 400 gives 200 px.
        /// </summary>
        private int YLength(double v)
        {
            return Convert.ToInt32(v * _Scale * Convert.ToDouble(_HoleOutline.Height));
        }

        /// <summary>
        /// Whether a fraction falls on screen, with 0.001 slack so the collar and toe rows still
        /// count at the edges.
        /// </summary>
        private bool YVisible(double v)
        {
            return YFract(v) >= -0.001 && YFract(v) <= 1.001;
        }

        /// <summary>
        /// Depth versions divide by _HoleLength first and report false for a zero-length hole, so
        /// nothing divides by zero.
        /// </summary>
        private bool YVisibleDepth(double v)
        {
            return _HoleLength != 0 && YVisible(v / _HoleLength);
        }

        /// <summary>
        /// Position of a fraction within the view, 0 at the top edge and 1 at the bottom: (0.5 -
        /// 0.25) × 2 = 0.5.
        /// </summary>
        private double YFract(double v)
        {
            return (v - _PanPos) * _Scale;
        }

        /// <summary>
        /// A span is visible when it overlaps the view; the ends may be given in either order.
        /// </summary>
        private bool YVisible(double v1, double v2)
        {
            if (v1 < v2)
                return YFract(v1) < 1.001 && YFract(v2) >= -0.001;
            return YFract(v2) < 1.001 && YFract(v1) >= -0.001;
        }

        private bool YVisibleDepth(double v1, double v2)
        {
            return _HoleLength != 0 && YVisible(v1 / _HoleLength, v2 / _HoleLength);
        }

        /// <summary>
        /// Inverse of YPos: a screen row back to a hole fraction, with no clamping, so rows outside
        /// the outline give fractions outside the view.
        /// </summary>
        private double YFromScreen(int y)
        {
            return Convert.ToDouble(y - _HoleOutline.Top) / Convert.ToDouble(_HoleOutline.Height) / _Scale + _PanPos;
        }

        /// <summary>
        /// Converts a hole fraction to depth in hole-length units.
        /// </summary>
        private double DepthOfY(double y)
        {
            return y * _HoleLength;
        }

        /// <summary>
        /// Fraction to screen row, clamped to the hole outline so off-screen items are drawn pinned
        /// to its top or bottom edge. Example: top 100, height 400, scale 2, pan 0.25 and v 0.5
        /// give row 300.
        /// </summary>
        private int YPos(double v)
        {
            int y = Convert.ToInt32(YLength(v - _PanPos) + Convert.ToDouble(_HoleOutline.Top));
            if (y < _HoleOutline.Top)
                y = _HoleOutline.Top;
            if (y > _HoleOutline.Bottom)
                y = _HoleOutline.Bottom;
            return y;
        }

        /// <summary>
        /// A zero-length hole maps every depth to row 0 instead of dividing by zero.
        /// </summary>
        private int YPosDepth(double d)
        {
            if (_HoleLength != 0)
                return YPos(d / _HoleLength);
            return 0;
        }

        /// <summary>
        /// False when there is no design data.
        /// </summary>
        private bool AllowSubMsTiming()
        {
            return BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData.AllowSubMSTiming;
        }

        /// <summary>
        /// Picks the electronic delay format with sub-millisecond digits when the design allows
        /// them.
        /// </summary>
        private string EbsTimeFormat()
        {
            return AllowSubMsTiming()
                 ? UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND")
                 : UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
        }

        /// <summary>
        /// Draws the side data panel. Series values run along the horizontal axis and depth runs
        /// down, aligned with the hole column through the same pan and zoom. The horizontal axis
        /// range is worked out from all values shown in the current mode.
        /// </summary>
        private void DrawData(Graphics g, Rectangle rect)
        {
            double minVal, maxVal, xScale;
            List<XYPoint> allData = new List<XYPoint>();
            string title = "";

            // Lazy fetch: the series are built on the first paint after SetBlasthole or
            // ClearProfileData.
            if (_BurdenSeries == null)
                GetProfileData();

            // allData only sets the axis range. Min and max limits are added as extra values when
            // they differ, so the limits always fit on the axis.
            switch (_DataMode)
            {
                case DataDisplayMode.Burden:
                    foreach (XYPoint pt in _BurdenSeries.Points)
                        allData.Add(pt);
                    if (_BurdenSeries.MaxLimit != _BurdenSeries.MinLimit)
                    {
                        allData.Add(new XYPoint(0, _BurdenSeries.MinLimit));
                        allData.Add(new XYPoint(0, _BurdenSeries.MaxLimit));
                    }
                    // Burden mode also fits the two under-burden marker series into the same axis.
                    foreach (XYPoint pt in _BurdenXSeries.Points)
                        allData.Add(pt);
                    foreach (XYPoint pt in _BurdenSqSeries.Points)
                        allData.Add(pt);
                    title = StrResources.stBurden;
                    break;
                case DataDisplayMode.Spacing:
                    foreach (XYPoint pt in _SpacingSeries.Points)
                        allData.Add(pt);
                    if (_SpacingSeries.MaxLimit != _SpacingSeries.MinLimit)
                    {
                        allData.Add(new XYPoint(0, _SpacingSeries.MinLimit));
                        allData.Add(new XYPoint(0, _SpacingSeries.MaxLimit));
                    }
                    title = StrResources.stSpacing;
                    break;
                case DataDisplayMode.Area:
                    foreach (XYPoint pt in _AreaSeries.Points)
                        allData.Add(pt);
                    if (_AreaSeries.MaxLimit != _AreaSeries.MinLimit)
                    {
                        allData.Add(new XYPoint(0, _AreaSeries.MinLimit));
                        allData.Add(new XYPoint(0, _AreaSeries.MaxLimit));
                    }
                    title = StrResources.stArea;
                    break;
                case DataDisplayMode.MWD:
                    foreach (XYPoint pt in _MwdSeries.Points)
                        allData.Add(pt);
                    if (_MwdSeries.MaxLimit != _MwdSeries.MinLimit)
                    {
                        allData.Add(new XYPoint(0, _MwdSeries.MinLimit));
                        allData.Add(new XYPoint(0, _MwdSeries.MaxLimit));
                    }
                    title = _MwdSeries.Name;
                    break;
            }

            // The frame and title are drawn even when there is no data; the title sits below the
            // panel.
            g.DrawRectangle(Pens.Black, rect);
            SizeF szText = g.MeasureString(title, Font);
            g.DrawString(title, Font, Brushes.Black, (rect.Right + rect.Left) / 2.0f - szText.Width / 2.0f, rect.Bottom + szText.Height / 2.0f);

            // With no values xScale stays 0 and no grid or series is drawn.
            xScale = 0;
            if (allData.Count > 0)
            {
                // Start values beyond any real data, so the first point sets both min and max.
                minVal = 1.0e30;
                maxVal = -1.0e30;
                foreach (XYPoint pt in allData)
                {
                    if (pt.Y > maxVal)
                        maxVal = pt.Y;
                    if (pt.Y < minVal)
                        minVal = pt.Y;
                }

                // want the scale to have 5 grid lines, unless it's MWD, where it has 4
                int noOfGridlines = _DataMode == DataDisplayMode.MWD ? 4 : 5;

                // ScaleData gives a rounded start value min, a grid step and a step count n for
                // the axis.
                Utilities.ScaleData(minVal, maxVal, noOfGridlines, out double min, out double grid, out int n, out int sf);
                // Pixels per data unit. Example: width 200, n 5 and grid 0.5 give 200 / 5 / 0.5 =
                // 80 px per unit.
                xScale = Convert.ToDouble(rect.Width) / Convert.ToDouble(n) / grid;

                for (int i = 0; i <= n; i++)
                {
                    int lineX = Convert.ToInt32(xScale * i * grid) + rect.Left;
                    g.DrawLine(Pens.Black, lineX, rect.Top, lineX, rect.Top + 5);
                    // Values above 1000 use scientific notation so the tick labels stay narrow.
                    string fmt = maxVal > 1000 ? "{0:0.#E+0}" : "{0:F1}";
                    string gridVal = string.Format(fmt, (min + i * grid));
                    szText = g.MeasureString(gridVal, Font);
                    g.DrawString(gridVal, Font, Brushes.Black, lineX - szText.Width / 2.0f, rect.Top - szText.Height);
                }

                // Each series is offset by the pan depth and scaled to pixels per hole-length unit
                // at the current zoom, so its depth rows line up with the hole column.
                switch (_DataMode)
                {
                    case DataDisplayMode.Burden:
                        _BurdenSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        _BurdenXSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        _BurdenSqSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        break;
                    case DataDisplayMode.Spacing:
                        _SpacingSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        break;
                    case DataDisplayMode.Area:
                        _AreaSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        break;
                    case DataDisplayMode.MWD:
                        // MWD mode fills the strata colour bands behind the MWD line.
                        DrawGammaStrips(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale);
                        _MwdSeries.Draw(g, rect, _PanPos * _HoleLength, Convert.ToDouble(rect.Height) / _HoleLength * _Scale, min, xScale);
                        break;
                }
            }

            // The dotted red line marks the pointer row during inserts and drags.
            if (_MouseLoc.X > -1)
            {
                using (Pen pen = new Pen(Color.Red))
                {
                    pen.DashStyle = DashStyle.Dot;
                    g.DrawLine(pen, rect.Left, _MouseLoc.Y, rect.Right, _MouseLoc.Y);
                }
            }
        }

        /// <summary>
        /// Paints the whole diagram: warnings, water, headings, hole outline, diameter and ID,
        /// intercept column, RL, decks with labels, initiation points, grade, data panel, then the
        /// drag ghost and insertion guide. _Hotspots is cleared and rebuilt on every call, so the
        /// mouse handlers hit-test what was last painted. CopyToClipboard uses it too.
        /// </summary>
        private void Render(Graphics g)
        {
            int x1, x2, y1, y2;

            // get height of text 
            SizeF sizeText = g.MeasureString("X", Font);
            // The height of one line of text sets the label spacing and the overlap test for
            // initiation points.
            int iHeightText = Convert.ToInt32(sizeText.Height);
            int halfText = iHeightText / 2;

            // decide whether or not we need a column for RL
            bool showRL = (RLPosition != LoadDiaShowPosition.DontShow) && (_CollarRL < 1.0e20);

            // refresh the location/string maps
            UpdateDeckHints();
            // Old hotspots are discarded before the rebuild below.
            _Hotspots.Clear();
            using (Pen gridPen = new Pen(Color.Black))
            using (Pen fillPen = new Pen(Color.Black))
            using (Pen maxPen = new Pen(Color.Red))
            using (Pen thickPen = new Pen(Color.Black, 2))
            using (Pen thickRedPen = new Pen(Color.Red, 2))
            using (Font boldText = new Font(Font, FontStyle.Bold))
            using (Pen wetPen = new Pen(Color.LightSteelBlue, 3))
            {
                // Chooses design or actual loading through GetLoading; null is handled as an empty
                // design.
                HoleLoading loading = GetLoading();

                // A null or zero-length loading counts as empty, which hides water, outline,
                // decks, points and grade.
                bool designEmpty = (loading?.Length ?? 0) == 0;
                Brush wetBrush = Brushes.LightSteelBlue;
                var wetMarkerPen = wetPen;
                gridPen.DashStyle = DashStyle.Dash;
                fillPen.DashStyle = DashStyle.Dot;
                maxPen.DashStyle = DashStyle.Dot;

                // The warning is centred on the hole and raised 100 px above its middle.
                if (loading != null && loading.Inconsistent)
                {
                    SizeF sz = g.MeasureString(StrResources.stInconsistentDecks, boldText);
                    g.DrawString(StrResources.stInconsistentDecks, boldText, Brushes.Red, new PointF(_HoleOutline.Left + (_HoleOutline.Width - sz.Width) / 2.0f, _HoleOutline.Top + (_HoleOutline.Height - sz.Height) / 2.0f - 100));
                }

                // water in hole
                if (ShowWater && !designEmpty)
                {
                    // Water is drawn from the toe up: from 1 - _WaterStart to 1 - _WaterStart -
                    // _Water. With _WaterStart 0 and _Water 0.2 it fills fractions 0.8 to 1.0, 4
                    // px wider than the hole on each side.
                    if (_Water != 0 && YVisible(1 - _Water, 1))
                    {
                        x1 = _HoleOutline.Left - 4;
                        x2 = _HoleOutline.Right + 4;
                        // The + 4 pulls the band 4 px below the water-start row.
                        y1 = YPos(1 - _WaterStart) + 4;
                        y2 = YPos(1 - _WaterStart - _Water);
                        g.FillRectangle(wetBrush, x1, y2, x2 - x1, y1 - y2);
                    }
                    // Wet sides appear as light blue lines beside the hole from the toe up to 1 -
                    // _WetSides.
                    if (_WetSides != 0 && YVisible(1 - _WetSides, 1))
                    {
                        x1 = _HoleOutline.Left - 3;
                        x2 = _HoleOutline.Left - 3;
                        y1 = YPos(1);
                        y2 = YPos(1 - _WetSides);
                        g.DrawLine(wetMarkerPen, x1, y1, x2, y2);
                        x1 = _HoleOutline.Right + 2;
                        x2 = _HoleOutline.Right + 2;
                        y1 = YPos(1);
                        y2 = YPos(1 - _WetSides);
                        g.DrawLine(wetMarkerPen, x1, y1, x2, y2);
                    }
                    // The conflict warning sits above and to the left of the hole.
                    if (_WaterConflict)
                    {
                        SizeF sz = g.MeasureString(StrResources.stMeasuresConflict, Font);
                        y1 = _HoleOutline.Top - 30 - Convert.ToInt32(sz.Height / 2.0f);
                        x1 = _HoleOutline.Left - 30 - Convert.ToInt32(sz.Width);
                        g.DrawString(StrResources.stMeasuresConflict, Font, Brushes.Red, x1, y1);
                    }
                }

                // The heading shows "design" when the hole is in Design mode, "actual" when the
                // actual view is on, and "updated design" otherwise.
                if (_Hole != null)
                {
                    string mesg = StrResources.stUpdatedDesignLoading;
                    if (_Hole?.DesignMode == DesignModeType.Design)
                        mesg = StrResources.DesignLoading;
                    else if (_ShowActualLoading)
                        mesg = StrResources.ActualLoading;

                    SizeF sz = g.MeasureString(mesg, boldText);
                    // Two text lines above the collar row, above the hole ID.
                    y1 = YPos(0) - Convert.ToInt32(sz.Height) * 2;
                    x1 = (_HoleOutline.Right + _HoleOutline.Left - Convert.ToInt32(sz.Width)) / 2;
                    g.DrawString(mesg, boldText, Brushes.Black, new PointF(x1, y1));
                }

                // The side walls run from collar to toe; clamping in YPos keeps them inside the
                // outline.
                if (!designEmpty)
                {
                    // outline hole 
                    g.DrawLine(thickPen, _HoleOutline.Left, YPos(0), _HoleOutline.Left, YPos(1));
                    g.DrawLine(thickPen, _HoleOutline.Right, YPos(0), _HoleOutline.Right, YPos(1));
                    // The toe line is drawn only when the toe is within the view.
                    if (_PanPos > 0.999 - 1.0 / _Scale)
                        g.DrawLine(thickPen, _HoleOutline.Left, YPos(1), _HoleOutline.Right, YPos(1));
                }
                // Tape ticks and the collar line appear only when the view starts at or above the
                // collar.
                if (_PanPos < 0.01)
                {
                    // tapes
                    g.DrawLine(thickPen, _HoleOutline.Left - TAPE_WIDTH, YPos(0), _HoleOutline.Left, YPos(0));
                    g.DrawLine(thickPen, _HoleOutline.Right, YPos(0), _HoleOutline.Right + TAPE_WIDTH, YPos(0));

                    // collar line
                    g.DrawLine(Pens.Black, _HoleOutline.Left, YPos(0), _HoleOutline.Right, YPos(0));
                }

                // The diameter label sits below the toe row, or below the collar row for an empty
                // design.
                if (ShowDiameter || ShowHoleID)
                {
                    // draw diameter label
                    string label = "ø" + UnitsMgr.DisplayStrWithUnits(_Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
                    sizeText = g.MeasureString(label, Font);
                    if (ShowDiameter)
                    {
                        y1 = designEmpty ? YPos(0) + Convert.ToInt32(sizeText.Height / 2.0f) : YPos(1) + Convert.ToInt32(sizeText.Height / 2.0f);
                        x1 = _HoleOutline.Left + (HOLE_WIDTH / 2) - Convert.ToInt32(sizeText.Width / 2.0f);
                        g.DrawString(label, Font, Brushes.Black, new PointF(x1, y1));
                    }

                    if (ShowHoleID)
                    {
                        // draw hole ID
                        sizeText = g.MeasureString(_HoleID, Font);
                        // The hole ID sits one text line above the collar row.
                        y1 = YPos(0) - Convert.ToInt32(sizeText.Height) * 1;
                        x1 = (_HoleOutline.Right + _HoleOutline.Left - Convert.ToInt32(sizeText.Width)) / 2;
                        g.DrawString(_HoleID, Font, Brushes.Black, new PointF(x1, y1));
                    }
                }
                
                // Intercept column: a coloured strip at the left or right edge with tick marks
                // every depth unit and a label at each intercept.
                if (InterceptPosition != LoadDiaShowPosition.DontShow)
                {
                    // draw legend column and RL
                    double low = -0.5;
                    // low and high walk down the intercept list; each strip runs from the previous
                    // intercept, or from -0.5 above the collar, to the current one.
                    double high = -0.5;
                    // The right-hand column is placed from the visible clip width, 5 px in from
                    // the edge.
                    int w = Convert.ToInt32(g.VisibleClipBounds.Width) - 5;
                    for (int s = 0; s < _Intercepts.Length; s++)
                    {
                        double v = _Intercepts[s];
                        // Labels are drawn only for intercepts between half a hole above the
                        // collar and half a hole below the toe that are on screen.
                        if ((v >= -0.5) && (v <= 1.5) && YVisible(v))
                        {
                            double dly = UnitsMgr.Convert(DepthOfY(v), UnitType.Length);
                            string assayStr = dly.ToString(UIEditControlsMgr.UINumberFormat("INTERCEPT"));
                            // The default name is a letter by index, 'A' for the first intercept;
                            // a configured name replaces it when shorter than TAPE_WIDTH
                            // characters.
                            string strataName = (Convert.ToChar(Convert.ToInt32('A') + s)).ToString();
                            if (BlastContext.Context.SPDefaultValues.InterceptNames[s].Length < TAPE_WIDTH)
                                strataName = BlastContext.Context.SPDefaultValues.InterceptNames[s];
                            if ((_StrataStar != null) && (_StrataStar[s]))
                                strataName += "*";
                            string lStr;
                            // Left labels end with '>' pointing at the strip; right labels start
                            // with '<'.
                            if (InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
                            {
                                lStr = assayStr + " " + strataName + ">";
                                x1 = 13;
                            }
                            else
                            {
                                lStr = "<" + strataName + " " + assayStr;
                                x1 = w - TAPE_WIDTH - 3 - Convert.ToInt32(g.MeasureString(lStr, Font).Width);
                            }
                            y1 = YPos(v) - iHeightText / 2;
                            g.DrawString(lStr, Font, Brushes.Blue, x1, y1);
                        }

                        // Example: intercepts 0.3 and 0.6 give strips -0.5–0.3 in colour 0 and
                        // 0.3–0.6 in colour 1. An intercept above the previous one leaves high
                        // unchanged, so that strip is empty.
                        if (v >= low)
                            high = v;
                        if ((high != low) && YVisible(low, high))
                        {
                            Brush seriesBrush = null;
                            // Without strata colours the strips alternate silver and black.
                            if (_StrataColors != null)
                                seriesBrush = new SolidBrush(_StrataColors[s]);
                            else
                                seriesBrush = (s % 2 == 0) ? Brushes.Silver : Brushes.Black;
                            x1 = (InterceptPosition == LoadDiaShowPosition.ShowOnLeft) ? 2 : w - TAPE_WIDTH - 2;
                            y1 = YPos(low);
                            y2 = YPos(high);
                            g.FillRectangle(seriesBrush, x1, y1, TAPE_WIDTH, y2 - y1);
                        }

                        // The next strip starts where this one ended.
                        low = high;
                    }
                    //  small graph 
                    if ((low == -0.5) && (high == -0.5))
                    {
                        // When no strip was drawn, one strip covers -0.5 to 1.5 in the last
                        // horizon colour, or silver.
                        x1 = (InterceptPosition == LoadDiaShowPosition.ShowOnLeft) ? 2 : w - TAPE_WIDTH - 2;
                        y1 = YPos(-0.5);
                        y2 = YPos(1.5);
                        if (_StrataColors != null)
                            g.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), x1, y1, TAPE_WIDTH, y2 - y1);
                        else
                            g.FillRectangle(Brushes.Silver, x1, y1, TAPE_WIDTH, y2 - y1);
                    }

                    // draw tick marks
                    for (double annGrad = -50; annGrad < _HoleLength + 50; annGrad++)
                    {
                        // Ticks run from 50 units above the collar to 50 past the toe, one per
                        // depth unit, skipping any off screen.
                        double v = annGrad / _HoleLength;
                        if (YVisible(v))
                        {
                            y1 = YPos(v);
                            // Every tenth unit gets the longest tick and every fifth a medium one.
                            int i = Convert.ToInt32(annGrad) % TAPE_WIDTH;
                            // Left ticks grow right from the edge; right ticks grow left from the
                            // far edge.
                            if (InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
                            {
                                x2 = 12;
                                if (i == 0)
                                    x1 = 2;
                                else if (i == 5)
                                    x1 = 5;
                                else
                                    x1 = 8;
                            }
                            else
                            {
                                x1 = w - TAPE_WIDTH - 2;
                                if (i == 0)
                                    x2 = w;
                                else if (i == 5)
                                    x2 = w - 4;
                                else
                                    x2 = w - 7;
                            }
                            g.DrawLine(Pens.White, x1, y1, x2, y1);
                        }
                    }
                }

                // Everything below needs a loading, so it is skipped when there is none.
                if (loading != null)
                {
                    string numFmt = UIEditControlsMgr.UINumberFormat("HOLE_LENGTH");
                    // The collar RL is drawn only for design loadings and only when RLPosition and
                    // a valid collar RL allow it.
                    if (showRL && loading.LoadingType != HoleLoadingType.Actual)
                    {
                        // draw collar RL
                        double rl = UnitsMgr.Convert(_CollarRL, UnitType.Length);
                        string str = rl.ToString(numFmt) + "RL";
                        SizeF size = g.MeasureString(str, Font);
                        int w = Convert.ToInt32(size.Width);
                        x1 = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _HoleOutline.Left - HOLE_WIDTH / 2 - 4 - w : _HoleOutline.Right + HOLE_WIDTH / 2 + 4;
                        y1 = YPos(0) - halfText;
                        g.DrawString(str, Font, Brushes.Black, new PointF(x1, y1));
                    }

                    // The block draws decks in three passes: fill, boundary plus stretcher, then
                    // labels and depth text.
                    if (!designEmpty)
                    {
                        // draw max depth if we are showing actual loading
                        if (loading.LoadingType == HoleLoadingType.Actual && _Hole is BaseHole && (_Hole as BaseHole).MeasuredLength != null && YVisibleDepth(loading.Length))
                        {
                            // For actual loadings with a measured length, the loading's length is
                            // written beside the toe.
                            var data = UnitsMgr.Convert(loading.Length, UnitType.Length);
                            string str = data.ToString(numFmt);
                            x1 = _HoleOutline.Left - 4 - Convert.ToInt32(g.MeasureString(str, Font).Width);
                            y1 = YPosDepth(loading.Length) - halfText;
                            g.DrawString(str, Font, Brushes.Black, new PointF(x1, y1));
                        }

                        // Decks are drawn in list order; each is skipped unless part of it is on
                        // screen.
                        for (int i = 0; i < loading.NumDecks; i++)
                        {
                            HoleLoadingDeck deck = loading.Decks[i];
                            // y1 and y2 are the deck's top and bottom rows, clamped to the
                            // outline.
                            if (YVisibleDepth(deck.DeckStart, deck.DeckEnd))
                            {
                                y1 = YPosDepth(deck.DeckStart);
                                y2 = YPosDepth(deck.DeckEnd);
                                // Fill style follows the explosive kind. Liquid stemming is solid,
                                // decoupled packaged stemming is one ellipse, packaged product is
                                // solid or narrowed with white lines, and bulk product is hatched,
                                // narrowed when decoupled. Other kinds get no fill.
                                if (ShowExpl)
                                {
                                    // is deck liquid deck
                                    if (deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
                                    {
                                        // Stemming that is neither packaged nor air is drawn as a
                                        // solid coloured fill.
                                        using (Brush br = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                            g.FillRectangle(br, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
                                    }
                                    else
                                    {
                                        // is product deck decoupled and stemming
                                        if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
                                            g.DrawEllipse(Pens.Black, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 3, 8);
                                        else
                                        {
                                            // decoupled packaged deck fill with dots
                                            if (!deck.Explosive.Stemming && deck.Explosive.Packaged && (deck.Explosive.Decoupled || deck.Decoupled))
                                            {
                                                // Decoupled packaged product is narrowed to 22 px,
                                                // with white lines every TAPE_WIDTH px across it.
                                                using (Brush br = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                                    g.FillRectangle(br, _HoleOutline.Left + 4, y1 + 1, 22, y2 - y1 - 1);
                                                for (int j = y1 + TAPE_WIDTH; j < y2; j += TAPE_WIDTH)
                                                    g.DrawLine(Pens.White, _HoleOutline.Left + 4, j, _HoleOutline.Left + HOLE_WIDTH - 5, j);
                                            }
                                            else if (!deck.Explosive.Stemming && deck.Explosive.Packaged && !deck.Explosive.Decoupled && !deck.Decoupled)
                                            {
                                                using (Brush br = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                                    g.FillRectangle(br, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
                                            }
                                            else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
                                            {
                                                // decoupled fill with diagonal hatching
                                                using (Brush br = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                                    g.FillRectangle(br, _HoleOutline.Left + 4, y1 + 1, 21, y2 - y1 - 1);
                                                // The outline marks the narrowed, decoupled bulk
                                                // column.
                                                g.DrawRectangle(Pens.Black, _HoleOutline.Left + 4, y1, 21, y2 - y1);
                                            }
                                            // non decoupled fill with diagonal hatching
                                            else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
                                                using (Brush br = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                                    g.FillRectangle(br, _HoleOutline.Left + 1, y1 + 1, HOLE_WIDTH - 2, y2 - y1 - 1);
                                        }
                                    }
                                }

                                // draw expl strata defn
                                if (YVisibleDepth(deck.DeckEnd) && (i != loading.NumDecks - 1))
                                {
                                    // The boundary line and stretcher belong to this deck's bottom
                                    // edge, so the last deck has neither.
                                    HoleLoadingDeck nextDeck = loading.Decks[i + 1];
                                    // Solid black when the explosive changes or the next deck is a
                                    // pillow, dashed when the same explosive continues.
                                    Pen expPen = (ShowExpl && (deck.Explosive.GetGRID() != nextDeck.Explosive.GetGRID() || nextDeck.IsPillow)) ? Pens.Black : gridPen;
                                    g.DrawLine(expPen, _HoleOutline.Left, y2, _HoleOutline.Right, y2);
                                    int nextY1 = YPosDepth(nextDeck.DeckEnd);
                                    // Boundaries can be dragged only when the deck is not tied to
                                    // an intercept and editing is allowed. The stretcher's limits
                                    // run from this deck's top to the next deck's bottom.
                                    if (deck.Strata == 0 && !_Readonly)
                                        _Hotspots.Add(new Stretcher(2, deck, new Point(_HoleOutline.Left, y2), new Point(_HoleOutline.Right, y2), new Rectangle(_HoleOutline.Left, y1, HOLE_WIDTH, nextY1 - y1), HotSpotMovementDir.Vertical, 2, ""));
                                }

                                // draw expl info
                                if (ShowExpl && (ExplDataPosition != LoadDiaShowPosition.DontShow))
                                {
                                    // draw upline indicator
                                    if (loading.CordTracing != null && deck.Upline)
                                        g.DrawLine(thickRedPen, _HoleOutline.Left + HOLE_WIDTH / 8, y1, _HoleOutline.Left + HOLE_WIDTH / 8, y2);

                                    // create hotspot string
                                    var deckStr = (_DeckHints != null && i < _DeckHints.Length) ? _DeckHints[i] : deck.ToStringX(_ShowActualLoading);
                                    // Each deck body gets a non-movable hotspot whose info text is
                                    // the cached deck hint.
                                    _Hotspots.Add(new HotSpot(1, deck, new Rectangle(_HoleOutline.Left, y1, HOLE_WIDTH, y2 - y1), _HoleOutline, HotSpotMovementDir.None, 0, deckStr));
                                    // Decks tied to an intercept get a blue marker at their top
                                    // edge with its own info hotspot naming the intercept.
                                    if (deck.Strata != 0)
                                    {
                                        x1 = _HoleOutline.Left;
                                        // deck.Strata is 1-based, so Strata 1 is 'A' and uses
                                        // InterceptNames[0].
                                        string strataName = (Convert.ToChar(Convert.ToInt32('A') + deck.Strata - 1)).ToString();
                                        if (BlastContext.Context.SPDefaultValues.InterceptNames[deck.Strata - 1].Length < TAPE_WIDTH)
                                            strataName = BlastContext.Context.SPDefaultValues.InterceptNames[deck.Strata - 1];
                                        if ((_StrataStar != null) && (_StrataStar[deck.Strata - 1]))
                                            strataName += "*";
                                        g.FillPolygon(Brushes.Blue, new Point[] { new Point(x1 - 1, y1), new Point(x1 - 4, y1 - 4), new Point(x1 - 4, y1 + 4) });
                                        _Hotspots.Add(new HotSpot(1, deck, new Rectangle(x1 - 4, y1 - 4, 8, 8), _HoleOutline, HotSpotMovementDir.None, 0, StrResources.stTiedToIntercept + strataName));
                                    }

                                    // The label has up to four lines: name and weight, packages,
                                    // comment.
                                    string expl, wgt;
                                    string primers = "";
                                    // string weight format should match editdeckdlg
                                    int fnum = UnitsMgr.IsMetric ? ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal : ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial;
                                    // True when the weight was not entered as an actual value;
                                    // with actual loadings such weights show a placeholder, or
                                    // bold when inferred values are shown.
                                    bool useActualWeight = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight);
                                    // Placeholders depend on the loading's own type rather than
                                    // the check box.
                                    bool showActual = loading.LoadingType == HoleLoadingType.Actual;
                                    // if deck is stemming always display actual weight
                                    if (deck.IsStemming && !deck.IsEmpty)
                                        useActualWeight = false;
                                    // When both the name and the weight are missing as actuals and
                                    // inferred values are hidden, the name is replaced by the
                                    // placeholder.
                                    bool useActualNameExpl = deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);
                                    // An explicitly entered name still shows even when the weight
                                    // is inferred.
                                    if ((showActual && !useActualNameExpl && useActualWeight) && !_ShowInferredValues)
                                        expl = StrResources.stInferredValuePlaceholder;
                                    else
                                    {
                                        // to show explosive name part of label
                                        if (deck.Explosive.Stemming)
                                        {
                                            expl = deck.Explosive.Abbrev;                   // stemming deck
                                            if (deck.Explosive.IsDeleted)
                                                expl += "(" + StrResources.stDeleted + ")";
                                        }
                                        else
                                        {
                                            expl = deck.Explosive.Abbrev;                   // product deck
                                            if (deck.Explosive.IsDeleted)
                                                expl = expl + "(" + StrResources.stDeleted + ")";
                                        }
                                    }

                                    // to show weight part of label
                                    if ((showActual && useActualWeight) && !_ShowInferredValues)
                                        wgt = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                    else
                                    {
                                        // Stemming shows no weight or package count.
                                        if (deck.Explosive.Stemming)
                                            wgt = "";
                                        else
                                        {
                                            // show the weight and the number of packages for a product deck
                                            if (deck.Weight < 10)
                                                fnum++;
                                            // Light decks get one more decimal: with one
                                            // configured decimal, 8.25 is shown as 8.25 instead of
                                            // 8.3.
                                            wgt = string.Format("{0:F" + fnum.ToString() + "} {1}", UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight));

                                            // Packaged product also shows the rounded item count
                                            // on its own line.
                                            if (deck.Explosive.Packaged)
                                                primers = string.Format("{0} {1}", deck.RoundedNItems, StrResources.stlcItems);
                                        }
                                    }

                                    // to show name & weight label make sure there's some length for the deck
                                    if (deck.Length > 0)
                                    {
                                        // Labels are skipped for zero-length decks; the name's
                                        // size decides where the weight and following lines go.
                                        sizeText = Size.Truncate(g.MeasureString(expl, Font));
                                        // Labels are centred on the deck's unclamped start and end
                                        // rows.
                                        y1 = (int)((YPosDepth(deck.DeckStart) + YPosDepth(deck.DeckEnd) - sizeText.Height) / 2.0f);
                                        // The label column starts 20 px in from the left edge or
                                        // 20 px right of the hole.
                                        x1 = (ExplDataPosition == LoadDiaShowPosition.ShowOnLeft) ? 5 + 15 : _HoleOutline.Right + 5 + 15;

                                        // to draw red cross when explosive is not valid
                                        if (!deck.Explosive.IsValidCosmos)
                                        {
                                            // An explosive that fails IsValidCosmos gets a red
                                            // cross after its name and a faint red shade behind
                                            // it.
                                            Pen invalidPen = new Pen(Color.Red, 2);
                                            g.DrawLine(invalidPen, new PointF(x1 + sizeText.Width, y1 + 2), new PointF(x1 + sizeText.Width + 10, y1 + 12));
                                            g.DrawLine(invalidPen, new PointF(x1 + sizeText.Width + 10, y1 + 2), new PointF(x1 + sizeText.Width, y1 + 12));

                                            // to draw shadow of red cross
                                            Brush invalidBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                            g.FillRectangle(invalidBrush, new RectangleF(x1, y1, sizeText.Width, sizeText.Height));
                                        }

                                        // to draw explosive name part of label
                                        g.DrawString(expl, Font, Brushes.Black, new PointF(x1, y1));

                                        // to draw weight part of label
                                        FontStyle fontStyle = (showActual && useActualWeight && _ShowInferredValues) ? FontStyle.Bold : FontStyle.Regular;
                                        // Inferred weights are shown in bold when inferred values
                                        // are on, so they stand out from entered ones.
                                        using (var wgtFont = new Font(Font, fontStyle))
                                        {
                                            g.DrawString(wgt, wgtFont, Brushes.Black, new PointF(x1 + sizeText.Width + 8 + 5, y1));
                                        }

                                        // to draw number of packages part of label and comment if actual loading
                                        if (primers != "")
                                        {
                                            // Each extra line moves down by the height of the name
                                            // text.
                                            y1 += (int)sizeText.Height;
                                            g.DrawString(primers, Font, Brushes.Black, new PointF(x1, y1));
                                        }

                                        // Comments are shown only for actual loadings.
                                        if (deck.Comment != "" && loading.LoadingType == HoleLoadingType.Actual)
                                        {
                                            y1 += (int)sizeText.Height;
                                            g.DrawString(deck.Comment, Font, Brushes.Black, new PointF(x1, y1));
                                        }

                                    }
                                }

                                // Actual loadings label each deck start; design loadings label
                                // each deck end and, if enabled, its RL.
                                if (loading.LoadingType == HoleLoadingType.Actual)
                                {
                                    // Zero-length decks get no start label.
                                    if (YVisibleDepth(deck.DeckStart) && deck.Length > 0)
                                    {        // draw deck start
                                        // True when the deck start was not entered as an actual
                                        // value.
                                        bool useActualData = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon);
                                        // don't allow certain deck start at zero to be displayed as inferred
                                        if (!useActualData || deck.DeckStart > 0)
                                        {
                                            // Bold marks an inferred start when inferred values
                                            // are shown.
                                            FontStyle fontStyle = (useActualData && _ShowInferredValues) ? FontStyle.Bold : FontStyle.Regular;
                                            using (var deckStartFont = new Font(Font, fontStyle))
                                            {
                                                string strDeckStart;
                                                // With inferred values hidden the start shows a
                                                // placeholder with the length unit.
                                                if (useActualData && !_ShowInferredValues)
                                                    strDeckStart = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.Length);
                                                else
                                                {
                                                    var data = UnitsMgr.Convert(deck.DeckStart, UnitType.Length);
                                                    strDeckStart = data.ToString(numFmt);
                                                }
                                                SizeF sizeDeckStart = g.MeasureString(strDeckStart, deckStartFont);
                                                x1 = _HoleOutline.Left - 4 - Convert.ToInt32(sizeDeckStart.Width);
                                                y1 = YPosDepth(deck.DeckStart) - halfText;
                                                g.DrawString(strDeckStart, deckStartFont, Brushes.Black, new PointF(x1, y1));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The depth of each deck end is written left of the hole at
                                    // the boundary row.
                                    if (YVisibleDepth(deck.DeckEnd))
                                    {
                                        // draw length
                                        var data = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length);
                                        string str = data.ToString(numFmt);
                                        var size = g.MeasureString(str, Font);
                                        x1 = _HoleOutline.Left - 4 - Convert.ToInt32(size.Width);
                                        // y2 is moved up half a line so the text is centred on the
                                        // boundary.
                                        y2 = y2 - halfText;
                                        g.DrawString(str, Font, Brushes.Black, new PointF(x1, y2));

                                        // draw RL
                                        if (showRL)
                                        {
                                            // The RL falls by the deck-end depth times the cosine
                                            // of the hole angle, which Math.Cos takes in radians.
                                            // Example: collar 100, end 10 and angle 0 give 90RL.
                                            double rl = UnitsMgr.Convert(_CollarRL - deck.DeckEnd * Math.Cos(_HoleAngle), UnitType.Length);
                                            str = rl.ToString(numFmt) + "RL";
                                            size = g.MeasureString(str, Font);
                                            x1 = (RLPosition == LoadDiaShowPosition.ShowOnLeft) ? _HoleOutline.Left - 4 - Convert.ToInt32(size.Width) : _HoleOutline.Right + 4;
                                            // Variable decks are labelled in red.
                                            var brush = deck.Variable ? Brushes.Red : Brushes.Black;
                                            g.DrawString(str, Font, brush, new PointF(x1, y2));
                                        }
                                    }
                                }
                            }
                        }

                        // Initiation points are drawn after all decks so they sit on top of the
                        // fills.
                        if (ShowIS && !designEmpty && ISDataPosition != LoadDiaShowPosition.DontShow)
                        {
                            // prevY tracks the last marker row so close points can be offset
                            // sideways.
                            int prevY = -1;
                            int labelX = TAPE_WIDTH + 5;
                            string sys, primesStr;
                            string numFmtDelay = UIEditControlsMgr.UINumberFormat("DELAY_TIME");

                            // y1 is the next free label row; it only moves down, so labels never
                            // overlap even when points bunch together.
                            y1 = _HoleOutline.Top;
                            x1 = _HoleOutline.Left + 2;
                            // InitPointsByDepth supplies points from top to bottom, which the
                            // label stacking depends on.
                            foreach (InitiationPoint point in loading.InitPointsByDepth())
                            {
                                // Unclamped rows are not needed here; YPosDepth clamps, so
                                // off-screen points sit on the outline edge.
                                y2 = YPosDepth(point.Depth);

                                // draw upline indicator
                                if (point.Selector != null && point.Selector.ItemType == SelectorType.ISPAL_CORDINIT && loading.CordTracing != null && !loading.Decks[point.DeckInx].Upline)
                                {
                                    // Cord-initiated points in decks without their own upline get
                                    // a red line up to the nearest upline depth, when there is
                                    // one.
                                    double depth = point.GetNearestUpline();
                                    if ((depth > 0) && YVisibleDepth(point.Depth, depth))
                                        g.DrawLine(thickRedPen, _HoleOutline.Left + HOLE_WIDTH / 8, YPosDepth(depth), _HoleOutline.Left + HOLE_WIDTH / 8, y2);
                                }

                                // Markers, hotspots and labels are drawn only for points on
                                // screen.
                                if (YVisibleDepth(point.Depth))
                                {
                                    // Points less than one text line apart are moved 4 px right of
                                    // the previous marker; otherwise the marker returns to the
                                    // hole's left edge and the label row catches up with the
                                    // point.
                                    if (Math.Abs(y2 - prevY) < iHeightText)
                                        x1 += 4;
                                    else
                                    {
                                        x1 = _HoleOutline.Left + 2;
                                        y1 = Math.Max(y1, y2 - halfText);
                                    }
                                    prevY = y2;
                                    // A point without a primer is drawn as a dot, one with a
                                    // primer as a small bar.
                                    if (point.Primer == null)
                                    {
                                        g.DrawEllipse(Pens.Black, x1, y2 - 2, 4, 4);
                                        g.FillEllipse(Brushes.Black, x1, y2 - 2, 4, 4);
                                    }
                                    else
                                    {
                                        g.DrawRectangle(Pens.Black, x1, y2 - 4 + 1, 3, 5);
                                        g.FillRectangle(Brushes.Black, x1, y2 - 4 + 1, 3, 5);
                                    }

                                    // Point hotspots can be dragged vertically and are only added
                                    // when editing is allowed, so read-only holes show no point
                                    // info on hover.
                                    if(!_Readonly)
                                        _Hotspots.Add(new HotSpot(3, point, new Rectangle(x1, y2, 5, 5), _HoleOutline, HotSpotMovementDir.Vertical, 2, point.ToStringX()));

                                    // A selector with lengths but no length chosen (ISLengthInx <
                                    // 0) gets a red X over its marker.
                                    if (point.Selector != null && point.ISLengthInx < 0 && point.Selector.HasLengths())
                                    {
                                        g.DrawLine(thickRedPen, x1 - 3, y2 - 4, x1 + 5, y2 + 4);
                                        g.DrawLine(thickRedPen, x1 - 3, y2 + 4, x1 + 5, y2 - 4);
                                    }

                                    // Point labels are hidden while the data panel is shown, as
                                    // both use the left column.
                                    if (_DataMode == DataDisplayMode.None)
                                    {
                                        // Labels go to the left column after the tape or 20 px
                                        // right of the hole.
                                        x2 = (ISDataPosition == LoadDiaShowPosition.ShowOnLeft) ? labelX + 5 : _HoleOutline.Right + 5 + 15;
                                        if (point.Selector != null)
                                        {
                                            string sname = point.Selector.DeviceResource.Abbrev;
                                            if (point.Selector.DeviceResource.IsDeleted)
                                                sname += "(" + StrResources.stDeleted + ")"; 

                                            // Electronic systems show their programmed time, or
                                            // (-) while undefined. Other delays show the device's
                                            // nominal value: Nom2 for GoldDet devices, Nom1
                                            // otherwise. Systems without a delay show the name
                                            // only.
                                            if (point.Selector.IsEBS())
                                            {
                                                if (point.ProgramTime != ISResource.EBS_UNDEF_TIME)
                                                    sys = string.Format("{0} {1:" + EbsTimeFormat() + "}ms", sname, point.ProgramTime);
                                                else
                                                    sys = string.Format("{0} (-)ms", sname);
                                            }
                                            else if (point.Selector.IsGoldDet())
                                                sys = string.Format("{0} {1:" + numFmtDelay + "}ms", sname, point.Selector.DeviceResource.Nom2);
                                            else if (point.Selector.HasDelay())
                                                sys = string.Format("{0} {1:" + numFmtDelay + "}ms", sname, point.Selector.DeviceResource.Nom1);
                                            else
                                                sys = string.Format("{0}", sname);

                                            // Systems with lengths add the chosen length in
                                            // display units.
                                            if (point.Selector.HasLengths())
                                                sys += string.Format(" {0:F1}{1}", UnitsMgr.Convert(point.Selector.GetLengthUsed(point.ISLengthInx), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                                        }
                                        else
                                            sys = "";
                                        // The red cross and shade mark invalid selectors, except
                                        // cord initiation.
                                        if (sys != "")
                                        {
                                            if (!point.Selector.IsValidCosmos() && !point.Selector.IsCordInit())
                                            {
                                                sizeText = g.MeasureString(sys, Font);
                                                Pen invalidPen = new Pen(Color.Red, 2);
                                                g.DrawLine(invalidPen, new PointF(x2 + sizeText.Width, y1 + 2), new PointF(x2 + sizeText.Width + 10, y1 + 12));
                                                g.DrawLine(invalidPen, new PointF(x2 + sizeText.Width + 10, y1 + 2), new PointF(x2 + sizeText.Width, y1 + 12));
                                                // to draw shadow of red cross
                                                Brush invalidBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                                g.FillRectangle(invalidBrush, new RectangleF(x2, y1, sizeText.Width, sizeText.Height));
                                            }
                                            g.DrawString(sys, Font, Brushes.Black, new PointF(x2, y1));
                                            // Each label line moves y1 down by four fifths of a
                                            // line, and the final + iHeightText/5 separates one
                                            // point's block from the next.
                                            y1 += iHeightText - iHeightText / 5;
                                        }
                                        // The primer line shows the count and the total weight,
                                        // pack weight times count.
                                        if (point.Primer != null)
                                        {
                                            string pname = point.Primer.PackName;
                                            if (point.Primer.IsDeleted)
                                                pname = pname + "(" + StrResources.stDeleted + ")";

                                            // The placeholders are used out of order: {0} name,
                                            // {3} count, {1} weight and {2} unit, giving "name xN
                                            // weight unit".
                                            primesStr = string.Format("{0} x{3} {1:" + UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT") + "}{2}",
                                                pname, UnitsMgr.Convert(point.Primer.PackWght * point.PrimerCount, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight), point.PrimerCount);
                                            if (!point.Primer.IsValidCosmos)
                                            {
                                                sizeText = g.MeasureString(primesStr, Font);
                                                Pen invalidPen = new Pen(Color.Red, 2);
                                                g.DrawLine(invalidPen, new PointF(x2 + sizeText.Width, y1 + 2), new PointF(x2 + sizeText.Width + 10, y1 + 12));
                                                g.DrawLine(invalidPen, new PointF(x2 + sizeText.Width + 10, y1 + 2), new PointF(x2 + sizeText.Width, y1 + 12));
                                                // to draw shadow of red cross
                                                Brush invalidBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                                g.FillRectangle(invalidBrush, new RectangleF(x2, y1, sizeText.Width, sizeText.Height));
                                            }
                                            g.DrawString(primesStr, Font, Brushes.Black, new PointF(x2, y1));
                                            y1 += iHeightText - iHeightText / 5;
                                        }
                                        y1 += iHeightText / 5;
                                    }
                                }
                            }
                        }
                    }
                }

                // draw grade line 
                if (ShowGrade && !designEmpty && YVisible(_Grade))
                    g.DrawLine(fillPen, 12, YPos(_Grade), ClientRectangle.Right - TAPE_WIDTH, YPos(_Grade));

                // The data panel fills the space left of the hole, 15 px in, and matches the
                // outline's height. The drag ghost drawn next shows the depth under the pointer in
                // display units.
                if (_DataMode != DataDisplayMode.None)
                    DrawData(g, new Rectangle(15, _HoleOutline.Top, _HoleOutline.Left - 40 - TAPE_WIDTH, _HoleOutline.Height));

                // if dragging a hotspot, re-render the hotspot's data at the current location; clear it if it's not valid
                if (_MouseState == HotspotMouseStates.DragHoriz || _MouseState == HotspotMouseStates.DragVert)
                    if ((_ActiveHotSpot != null) && (_MouseLoc.X > 0))
                        _ActiveHotSpot.Draw(g, _MouseLoc, UnitsMgr.Convert(YFromScreen(_MouseLoc.Y) * _HoleLength, UnitType.Length), _HoleOutline.Right + TAPE_WIDTH, Font);

                // draw the insertion guide if inserting and current location is valid
                if (_MouseState == HotspotMouseStates.InsertPt || _MouseState == HotspotMouseStates.InsertDeck)
                    if (_MouseLoc.X > 0)
                    {
                        // Insert guide: a red line across the hole at the pointer row and the
                        // depth in display units beside it.
                        Point start = new Point(_HoleOutline.Left, _MouseLoc.Y), end = new Point(_HoleOutline.Right, _MouseLoc.Y);
                        g.DrawLine(maxPen, start, end);
                        SizeF sz = g.MeasureString("1.1", Font);

                        double depth = UnitsMgr.Convert(YFromScreen(_MouseLoc.Y) * _HoleLength, UnitType.Length);
                        g.DrawString(depth.ToString("F1"), Font, Brushes.Red, _HoleOutline.Right + TAPE_WIDTH * 0.5f, _MouseLoc.Y - sz.Height / 2);
                    }
                // Highest rank first, so the first-hit loops in MouseDown and MouseMove prefer
                // higher-ranked hotspots where they overlap.
                _Hotspots.Sort(new DynamicComparer<BaseHotspot>("Rank DESC"));
            }
        }

        /// <summary>
        /// Fills the MWD strata colours behind the data line. xStart and xScale convert depth to
        /// panel rows, and bands are cut off at the deepest MWD point.
        /// </summary>
        private void DrawGammaStrips(Graphics gr, Rectangle rect, double xStart, double xScale)
        {
            // Nothing is drawn without MWD points.
            if ((_MwdSeries?.Points.Count ?? 0) == 0)
                return;

            double xMax = _MwdSeries.Points.Max(x => x.X);
            // The caller's clip region is restored in finally, so later drawing is not limited to
            // the panel.
            Region oldClip = gr.Clip;
            try
            {
                gr.Clip = new Region(rect);
                foreach (MwdRockStrataDefinition.MwdSection section in _Sections)
                {
                    // Sections without a colour or starting below the last MWD point are skipped.
                    if (!section._Color.IsEmpty && section._Start < xMax)
                    {
                        using (Brush br = new SolidBrush(section._Color))
                        {
                            // Depth-to-row: (depth - pan depth) × pixels per unit, from the
                            // panel's top.
                            int y1 = Convert.ToInt32((section._Start - xStart) * xScale);
                            int y2 = Convert.ToInt32((Math.Min(xMax, section._End) - xStart) * xScale);
                            gr.FillRectangle(br, rect.Left, rect.Top + y1, rect.Width, y2 - y1);
                        }
                    }
                }
            }
            finally
            {
                gr.Clip = oldClip;
            }
        }

        /// <summary>
        /// Adds an initiation point at hole fraction loc, using the selected system and optional
        /// primer, inside one undo transaction. Afterwards it raises OnUpdate, commits, takes a
        /// snapshot, flags manual loading and refreshes the views.
        /// </summary>
        private void InsertPt(double loc)
        {
            HoleLoading loading = GetLoading();
            // No context, no selected system or no loading means no change.
            if (BlastContext.Context == null || _SelectedIS == null || loading == null)
                return;

            RMISSelector isSelector = (RMISSelector)BlastContext.Context.Resources.GetSelector(_SelectedIS.XRID, true);
            // Refuses to mix systems. It stops when an electronic selector meets a loading without
            // compatible electronics, or when a non-electronic, non-cord selector meets a loading
            // that holds electronics.
            if ((isSelector.IsEBS() && !loading.ContainsCompatEBS()) || (!(isSelector.IsEBS() || isSelector.IsCordInit()) && loading.ContainsEBS()))
            {
                XtraMessageBox.Show(StrResources.stMixedEBSWarn);
                return;
            }

            // The loading is marked for undo before it changes, so undo can restore it.
            BlastContext.Context.UndoManager.BeginTransaction(StrResources.stAddInitPt);
            BlastContext.Context.UndoManager.MarkForEditUndo(loading);
            (_Hole as BaseHole).MarkForSnapshot();

            // The point is added at index 0, and its depth is set right after.
            InitiationPoint point = new InitiationPoint(isSelector, InitPointPosition.Bottom);
            loading.AddInitPt(point, 0);

            // Example: loc 0.4 in a 15-unit hole gives depth 6.
            point.Depth = _HoleLength * loc;
            if (_SelectedIS.PrimerXRID != "")
            {
                point.Primer = (ExplResource)BlastContext.Context.Resources.GetResource(_SelectedIS.PrimerXRID);
                point.PrimerCount = _SelectedIS.NPrimers;
            }

            // Raised before commit so the handler's changes join this undo step.
            if (OnUpdate != null)
                OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));

            // The snapshot is taken after commit and records the change as manual loading.
            BlastContext.Context.UndoManager.CommitTransaction();
            (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);

            if (_UndoHole != null)
                _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            Invalidate();
            // SetManualLoading(false) is applied after each edit here, and the edited loading then
            // becomes the hole's loading template.
            loading.SetManualLoading(false);
            if (_Hole is BaseHole)
                (_Hole as BaseHole).LoadingTemplate = loading;
            BlastContext.Context.RefreshViews();
        }

        /// <summary>
        /// Adds a deck of the selected explosive where the user clicked. Near a deck's top or
        /// bottom it goes above or below that deck; in the middle it splits the deck, or goes below
        /// an empty one. A drop below the toe appends it.
        /// </summary>
        private void InsertDeck(double loc)
        {
            HoleLoading loading = GetLoading();
            if (BlastContext.Context == null || _SelectedExpl == null || loading == null)
                return;

            // loc above 1 (the extension below the toe) gives a depth past the hole's end.
            double depth = loc * _HoleLength;
            // May return null, for example past the last deck.
            HoleLoadingDeck deck = loading.GetDeckAtDepth(depth);

            int insertPos;
            bool split = false;

            // The edge band is 5 % of the hole length divided by the zoom. Example: length 15,
            // scale 1 gives 0.75, so on a 5–10 deck a drop at 5.5 goes above, 9.5 below and 7
            // splits.
            if (loc > 1.0)                      // drop completely below hole
                insertPos = loading.NumDecks;
            else if (deck == null)              // no deck at this depth
                insertPos = loading.NumDecks;
            else if (depth < deck.DeckStart + _HoleLength * 0.05 / _Scale)      // insert above this deck
                insertPos = deck.DeckInx;
            else if (depth > deck.DeckEnd - _HoleLength * 0.05 / _Scale)        // insert below this deck
                insertPos = deck.DeckInx + 1;
            else
            {
                // In the middle of a deck the new one goes before it, or after it when that deck
                // is empty.
                insertPos = deck.DeckInx;
                if (deck.IsEmpty)           // if we are dropping in the middle of an empty deck, insert new deck below empty deck
                    insertPos++;
                else                        // split the deck and insert the new one between the split decks
                    split = true;
            }

            BlastContext.Context.UndoManager.BeginTransaction(StrResources.stAddDeck);
            BlastContext.Context.UndoManager.MarkForEditUndo(loading);
            (_Hole as BaseHole).MarkForSnapshot();

            // Splitting creates a lower part after the deck, so the insert position moves down one
            // to land between the halves.
            if (split)
            {
                loading.SplitDecksAt(depth);
                insertPos++;
            }

            // The new deck takes the explosive, pillow and decoupled flags from the selection, and
            // the loading factor of the deck it was dropped on.
            HoleLoadingDeck newDeck = loading.AddDeck(insertPos, HoleDeckType.Standard);
            newDeck.ExplosiveGRID = _SelectedExpl.XRID;
            newDeck.IsPillow = _SelectedExpl.IsPillow;
            newDeck.Decoupled = _SelectedExpl.Decoupled;
            // With no deck at the drop depth the loading factor is left as AddDeck set it.
            if (deck != null)
                newDeck.LoadingFactor = deck.LoadingFactor;

            // carry down string above the stemming, if adding a new deck above a stemming
            if ((insertPos < loading.Decks.Count - 1) && loading.Decks[insertPos + 1].Strata != 0)
            {
                // If the deck after the new one is tied to an intercept, the tie moves up to the
                // new deck.
                int str = loading.Decks[insertPos + 1].Strata;
                loading.Decks[insertPos + 1].Strata = 0;
                newDeck.Strata = str;
            }

            // Ensure that deck length is approximately as requested, deducting from the deck we're inserting into
            // Rely on final call to PopulateLoading to make all adjustments accurately.
            if (deck != null && _SelectedExpl.Length < deck.Length)
                deck.Length -= _SelectedExpl.Length;
            // The new deck gets the requested length; the target deck shrinks by that amount only
            // if it is longer.
            newDeck.Length = _SelectedExpl.Length;

            if (OnUpdate != null)
                OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));

            BlastContext.Context.UndoManager.CommitTransaction();
            (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);

            if (_UndoHole != null)
                _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            Invalidate();

            loading.SetManualLoading(false);
            if (_Hole is BaseHole)
                (_Hole as BaseHole).LoadingTemplate = loading;
            BlastContext.Context.RefreshViews();
        }

        /// <summary>
        /// Removes one deck inside an undo transaction, then follows the same notify, commit,
        /// snapshot and refresh order as InsertPt.
        /// </summary>
        private void DeleteDeck(HoleLoadingDeck deck)
        {
            HoleLoading loading = GetLoading();
            if (BlastContext.Context == null || loading == null)
                return;

            BlastContext.Context.UndoManager.BeginTransaction(StrResources.stDeleteDeck);
            BlastContext.Context.UndoManager.MarkForEditUndo(loading);
            (_Hole as BaseHole).MarkForSnapshot();
            // Works on whichever deck the hotspot targets, a body or a boundary.
            loading.DeleteDeck(deck);

            if (OnUpdate != null)
                OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));

            BlastContext.Context.UndoManager.CommitTransaction();
            (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);

            if (_UndoHole != null)
                _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            Invalidate();
            loading.SetManualLoading(false);       // Report design hole as manual change
            if (_Hole is BaseHole)
                (_Hole as BaseHole).LoadingTemplate = loading;
            BlastContext.Context.RefreshViews();
        }

        /// <summary>
        /// Removes one initiation point. Unlike the deck methods, the manual flag and template are
        /// set before OnUpdate and the commit.
        /// </summary>
        private void DeletePoint(InitiationPoint pt)
        {
            HoleLoading loading = GetLoading();
            if (BlastContext.Context == null || loading == null)
                return;

            BlastContext.Context.UndoManager.BeginTransaction(StrResources.stDeleteInitPt);
            BlastContext.Context.UndoManager.MarkForEditUndo(loading);
            (_Hole as BaseHole).MarkForSnapshot();
            // Also runs after the manual flag is set, inside the transaction.
            loading.DeleteInitPt(pt);
            loading.SetManualLoading(false);
            if (_Hole is BaseHole)
                (_Hole as BaseHole).LoadingTemplate = loading;

            if (OnUpdate != null)
                OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));

            BlastContext.Context.UndoManager.CommitTransaction();
            (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);
            if (_UndoHole != null)
                _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            Invalidate();

            BlastContext.Context.RefreshViews();
        }

        /// <summary>
        /// Opens the edit dialog for a point or deck inside an undo transaction. OK keeps the
        /// changes and takes a snapshot; cancel commits and undoes at once, rolling back anything
        /// the dialog changed.
        /// </summary>
        private void EditTarget(object target)
        {
            HoleLoading loading = GetLoading();
            if (target is InitiationPoint)
            {
                InitiationPoint point = target as InitiationPoint;
                BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditInitPt);
                BlastContext.Context.UndoManager.MarkForEditUndo(loading);
                (_Hole as BaseHole).MarkForSnapshot();

                // The dialog is passed the loading's InitRuleType.
                if (frmEditInitPtDlg.Execute(this, point, loading.InitRuleType))
                {
                    loading.SetManualLoading(false);
                    if (_Hole is BaseHole)
                        (_Hole as BaseHole).LoadingTemplate = loading;
                    BlastContext.Context.UndoManager.CommitTransaction();
                    (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);
                }
                else
                {
                    // Committing first turns the dialog's partial edits into one undo step, which
                    // Undo then reverses.
                    BlastContext.Context.UndoManager.CommitTransaction();
                    BlastContext.Context.UndoManager.Undo();
                }
            }
            else if (target is HoleLoadingDeck)
            {
                HoleLoadingDeck deck = target as HoleLoadingDeck;
                BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditDeck);
                BlastContext.Context.UndoManager.MarkForEditUndo(loading);
                (_Hole as BaseHole).MarkForSnapshot();
                // The editor passes itself twice, as owner and as the second argument.
                if (frmEditExplDeckDlg.Execute(this, deck, this))
                {
                    // Decks the dialog shortened to zero are removed before commit, so they are
                    // part of the same undo step.
                    loading.DeleteZeroDecks();
                    BlastContext.Context.UndoManager.CommitTransaction();
                    (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);
                    loading.SetManualLoading(false);
                    if (_Hole is BaseHole)
                        (_Hole as BaseHole).LoadingTemplate = loading;
                }
                else
                {
                    BlastContext.Context.UndoManager.CommitTransaction();
                    BlastContext.Context.UndoManager.Undo();
                }
                if (_UndoHole != null)
                    _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            }
            Invalidate();
            BlastContext.Context.RefreshViews();
        }

        /// <summary>
        /// Applies a drag drop at hole fraction loc. Points just take the new depth. Decks move
        /// their bottom boundary, which must stay strictly inside the span from this deck's top to
        /// the next deck's bottom.
        /// </summary>
        private void MoveTarget(object target, double loc)
        {
            HoleLoading loading = GetLoading();
            if (target is InitiationPoint)
            {
                InitiationPoint point = target as InitiationPoint;
                BlastContext.Context.UndoManager.BeginTransaction(StrResources.stMoveInitPt);
                BlastContext.Context.UndoManager.MarkForEditUndo(loading);
                (_Hole as BaseHole).MarkForSnapshot();
                // Example: loc 0.5 in a 15-unit hole moves the point to depth 7.5.
                point.Depth = loc * _HoleLength;
                BlastContext.Context.UndoManager.CommitTransaction();
                if (_UndoHole != null)
                    _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
                Invalidate();
                BlastContext.Context.RefreshViews();
            }
            else if (target is HoleLoadingDeck)
            {
                // The drop is converted to depth before the range check.
                double depth = loc * _HoleLength;
                HoleLoadingDeck deck = target as HoleLoadingDeck;
                // For the last deck nextDeck stays the deck itself, so the range is that deck's
                // own start and end.
                HoleLoadingDeck nextDeck = deck;
                if (deck.DeckInx < loading.NumDecks - 1)
                    nextDeck = loading.Decks[deck.DeckInx + 1];
                // A drop on or outside the limits returns before any undo transaction starts.
                if (deck.DeckStart >= depth || nextDeck.DeckEnd <= depth)
                    return;

                BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEditDeck);
                BlastContext.Context.UndoManager.MarkForEditUndo(loading);
                (_Hole as BaseHole).MarkForSnapshot();

                // Variable decks only resize the next deck, and only when it is not tied to an
                // intercept.
                if (deck.Variable)
                {
                    if (nextDeck.Strata == 0)
                        nextDeck.Length = nextDeck.DeckEnd - depth;
                }
                else
                {
                    // Fixed decks move the shared boundary. Example: decks 0–5 and 5–12 with a
                    // drop at 7 give lengths 7 and 5. Both weights are recalculated and positions
                    // updated; tied decks do not move.
                    if (deck.Strata == 0)
                    {
                        // The backing _Length fields are written directly, then weights,
                        // adjustment flags and positions are updated by hand.
                        deck._Length = loc * _HoleLength - deck.DeckStart;
                        nextDeck._Length = nextDeck.DeckEnd - loc * _HoleLength;
                        deck.UpdateDeckWeightNitems();
                        deck.PFAdjusted = false;
                        nextDeck.UpdateDeckWeightNitems();
                        nextDeck.PFAdjusted = false;
                        loading.UpdatePositions();
                    }
                }
                BlastContext.Context.UndoManager.CommitTransaction();
                (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);

                if (_UndoHole != null)
                    _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
                Invalidate();

                // Removing zero decks and setting the manual flag happen after commit, outside
                // this undo step.
                loading.DeleteZeroDecks();
                loading.SetManualLoading(false);        // Report design hole as manual change
                if (_Hole is BaseHole)
                    (_Hole as BaseHole).LoadingTemplate = loading;
                BlastContext.Context.RefreshViews();
            }
        }

        /// <summary>
        /// Clears all decks and points but keeps the hole length, adds a user snapshot and runs the
        /// usual notify, commit and refresh order.
        /// </summary>
        private void Empty()
        {
            HoleLoading loading = GetLoading();
            if (loading == null)
                return;
            BlastContext.Context.UndoManager.BeginTransaction(StrResources.stEmptyLoading);
            BlastContext.Context.UndoManager.MarkForEditUndo(loading);
            (_Hole as BaseHole).MarkForSnapshot();
            if (_Hole != null && _Hole is BaseHole)
                (_Hole as BaseHole).MarkForSnapshot();
            // EmptyHole may change the loading length, so it is set back to the cached
            // _HoleLength.
            loading.EmptyHole();
            loading.Length = _HoleLength;
            if (OnUpdate != null)
                OnUpdate(this, new LoadingEditorUpdateEventArgs(_UndoHole as BaseHole));
            if (_Hole != null && _Hole is BaseHole)
                (_Hole as BaseHole).AddUserSnapShot(StrResources.stEmptyLoading);
            BlastContext.Context.UndoManager.CommitTransaction();
            (_Hole as BaseHole)?.MakeSnapshot(HoleUpdateSource.ManualLoading, null, null, null);

            if (_UndoHole != null)
                _UndoHole.Invalidate(UndoOperation.UndoOperationType.Edit);
            Invalidate();
            loading.SetManualLoading(false);
            if (_Hole is BaseHole)
                (_Hole as BaseHole).LoadingTemplate = loading;
            BlastContext.Context.RefreshViews();
        }

        #endregion

        #region Implementation of IucTranslationCheck interface

        /// <summary>
        /// Reports a single translation view; ShowTranslationView below does nothing for it.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// Modes for the mouse handlers; Default is also the value the handlers fall back to after
        /// each finished action.
        /// </summary>
        private enum HotspotMouseStates { Default, OnHotspot, DragVert, DragHoriz, InsertDeck, InsertPt, Delete, Pan };
        /// <summary>
        /// Side panel modes in the order btnData_Click cycles through them.
        /// </summary>
        private enum DataDisplayMode { None, Burden, Spacing, Area, MWD };

        /// <summary>
        /// One initiation-system history entry: a system ID, an optional primer ID and a primer
        /// count, plus a display name built from the resolved resources.
        /// </summary>
        private class ISChoice
        {
            public ISChoice()
            {
            }

            /// <summary>
            /// Builds the name from the resources: the delay system, its nominal delay, the cord
            /// name and, with a primer, the count and primer name. Name stays null when a resource
            /// does not resolve.
            /// </summary>
            public ISChoice(string rid, string prid, int nprimers)
            {
                XRID = rid;
                PrimerXRID = prid;
                NPrimers = nprimers;
                // A system ID holds the delay ID and, when present, a cord ID; an empty cord ID
                // means no cord.
                string delayrid = ISResource.GetDelayRID(XRID);
                ISResource sysDelay = (ISResource)BlastContext.Context.Resources.GetResource(delayrid);
                string cordrid = ISResource.GetCordRID(XRID);
                ISResource sysCord = null;
                if (cordrid != "")
                    sysCord = (ISResource)BlastContext.Context.Resources.GetResource(cordrid);
                ExplResource primer = null;
                if (PrimerXRID != "")
                    primer = (ExplResource)BlastContext.Context.Resources.GetResource(PrimerXRID);
                // This uses the delay's PackName, while GetChoices uses Name, so a reloaded entry
                // may read differently.
                if (sysDelay != null && (cordrid == "" || sysCord != null) && (PrimerXRID == "" || primer != null))
                    if (primer == null || NPrimers == 0)
                        Name = string.Format("{0} {1}ms {2}", sysDelay.PackName, sysDelay.Nom1, sysCord == null ? "" : sysCord.Name);
                    else
                        Name = string.Format("{0} {1}ms {2} {3}x{4}",
                            sysDelay.PackName, sysDelay.Nom1, sysCord == null ? "" : sysCord.Name,
                            primer == null ? "" : NPrimers.ToString(), primer == null ? "" : primer.Name);
            }

            public string Name { get; set; }
            public string XRID { get; set; }
            public string PrimerXRID { get; set; }
            public int NPrimers { get; set; }

            /// <summary>
            /// Saves as "XRID;PrimerXRID;N;", where the trailing ';' gives four parts on Split.
            /// Example: "R1;;0;" for no primer.
            /// </summary>
            public string ToSaveString()
            {
                string res = XRID + ";";
                res += PrimerXRID + ";";
                res += XmlConvert.ToString(NPrimers) + ";";
                return res;
            }

            /// <summary>
            /// Returns false rather than throwing when the text has fewer than four parts or a bad
            /// count.
            /// </summary>
            public bool FromSaveString(string s)
            {
                try
                {
                    string[] str = s.Split(';');
                    if (str.Length < 4)
                        throw new Exception("Unable to parse ExplChoice - too few items");
                    XRID = str[0];
                    PrimerXRID = str[1];
                    NPrimers = XmlConvert.ToInt32(str[2]);
                }
                catch
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Parses the '|'-separated list, skipping blank entries, unparsable ones, and ones
            /// whose delay, cord or primer resource is missing. Without a context it returns an
            /// empty list.
            /// </summary>
            static public List<ISChoice> GetChoices(string s)
            {
                List<ISChoice> list = new List<ISChoice>();
                if (BlastContext.Context != null)
                {
                    // Example: "R1;;0;|R2;P1;2;|" gives two entries; the empty text after the last
                    // '|' is skipped.
                    var ss = s.Split('|');
                    foreach (string ex in ss)
                        if (ex.Trim() != "")
                        {
                            var isc = new ISChoice();
                            if (isc.FromSaveString(ex))
                            {
                                string delayrid = ISResource.GetDelayRID(isc.XRID);
                                ISResource sysDelay = (ISResource)BlastContext.Context.Resources.GetResource(delayrid);
                                string cordrid = ISResource.GetCordRID(isc.XRID);
                                ISResource sysCord = null;
                                if (cordrid != "")
                                    sysCord = (ISResource)BlastContext.Context.Resources.GetResource(cordrid);
                                ExplResource primer = null;
                                if (isc.PrimerXRID != "")
                                    primer = (ExplResource)BlastContext.Context.Resources.GetResource(isc.PrimerXRID);
                                // Only entries whose resources all resolve are added, so the
                                // history shrinks when resources are removed.
                                if (sysDelay != null && (cordrid == "" || sysCord != null) && (isc.PrimerXRID == "" || primer != null))
                                {
                                    if (primer != null && isc.NPrimers > 0)
                                        isc.Name = string.Format("{0} {1}ms {2} {3}x{4}", sysDelay.Name, sysDelay.Nom1, sysCord == null ? "" : sysCord.Name,
                                        primer == null ? "" : isc.NPrimers.ToString(), primer == null ? "" : primer.Name);
                                    else
                                        isc.Name = string.Format("{0} {1}ms {2}", sysDelay.Name, sysDelay.Nom1, sysCord == null ? "" : sysCord.Name);
                                    list.Add(isc);
                                }
                            }
                        }
                }
                return list;
            }

            /// <summary>
            /// Joins entries with '|' after replacing any '|' inside an entry with a space, so the
            /// separator is never ambiguous.
            /// </summary>
            static public string MakeChoicesStr(List<ISChoice> list)
            {
                string res = "";
                foreach (var chc in list)
                    res += chc.ToSaveString().Replace('|', ' ') + '|';
                return res;
            }

            /// <summary>
            /// The add list shows this name.
            /// </summary>
            public override string ToString() => Name;
        }

        /// <summary>
        /// One explosive history entry: resource ID, deck length, pillow and decoupled flags, with
        /// a name built from the resource's pack name and the length in display units.
        /// </summary>
        private class ExplChoice
        {
            public ExplChoice()
            {
            }

            /// <summary>
            /// Without a context or a resolvable resource, Name stays null.
            /// </summary>
            public ExplChoice(string rid, double length, bool isPillow, bool isDecoupled)
            {
                XRID = rid;
                Length = length;
                IsPillow = isPillow;
                Decoupled = isDecoupled;
                if (BlastContext.Context != null)
                {
                    ExplResource res = (ExplResource)BlastContext.Context.Resources.GetResource(rid);
                    if (res != null)
                        Name = string.Format("{0} {1}{2}", res.PackName, UnitsMgr.Convert(Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                }
            }

            public string Name { get; set; }
            public string XRID { get; set; }
            public double Length { get; set; }
            public bool IsPillow { get; set; }
            public bool Decoupled { get; set; }

            /// <summary>
            /// Saves as "Name;XRID;Length;IsPillow;Decoupled;". Semicolons in the name become
            /// spaces, and numbers and flags use XmlConvert so the text does not depend on the
            /// culture.
            /// </summary>
            public string ToSaveString()
            {
                string res = Name.Replace(';', ' ') + ";";
                res += XRID + ";";
                res += XmlConvert.ToString(Length) + ";";
                res += XmlConvert.ToString(IsPillow) + ";";
                res += XmlConvert.ToString(Decoupled) + ";";
                return res;
            }

            /// <summary>
            /// Throws on fewer than five parts; GetChoices does not catch it, so a bad entry fails
            /// the whole ExplChoices assignment.
            /// </summary>
            public void FromSaveString(string s)
            {
                string[] str = s.Split(';');
                // The saved form has a trailing ';', so a complete entry splits into six parts.
                if (str.Length < 5)
                    throw new Exception("Unable to parse ExplChoice - too few items");
                Name = str[0];
                XRID = str[1];
                Length = XmlConvert.ToDouble(str[2]);
                IsPillow = XmlConvert.ToBoolean(str[3]);
                Decoupled = XmlConvert.ToBoolean(str[4]);
            }

            /// <summary>
            /// Parses the list; entries whose resource is missing are dropped, and the stored name
            /// is replaced by a fresh one in current units.
            /// </summary>
            static public List<ExplChoice> GetChoices(string s)
            {
                List<ExplChoice> list = new List<ExplChoice>();
                if (BlastContext.Context != null)
                {
                    var ss = s.Split('|');
                    foreach (string ex in ss)
                        if (ex.Trim() != "")
                        {
                            var e = new ExplChoice();
                            // Format errors propagate to the caller.
                            e.FromSaveString(ex);
                            ExplResource res = (ExplResource)BlastContext.Context.Resources.GetResource(e.XRID);
                            if (res != null)
                            {
                                e.Name = string.Format("{0} {1}{2}", res.PackName, UnitsMgr.Convert(e.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                                list.Add(e);
                            }
                        }
                }
                return list;
            }

            /// <summary>
            /// Same joining rule as ISChoice.MakeChoicesStr.
            /// </summary>
            static public string MakeChoicesStr(List<ExplChoice> list)
            {
                string res = "";
                foreach (var chc in list)
                    res += chc.ToSaveString().Replace('|', ' ') + '|';
                return res;
            }

            /// <summary>
            /// The add list shows this name.
            /// </summary>
            public override string ToString() => Name;
        }

        #endregion
    }
}
