/*
 * Renders a blast-hole loading diagram: a vertical hole drawn to scale, its decks of explosive and
 * stemming, water, initiation points with their labels, depth and RL annotations, and a coloured
 * strata ruler with intercept labels. Data arrives through the Loading property, whose setter
 * accepts several loading shapes, or through SetHoleData. GetLoading then decides which
 * HoleLoading to draw, preferring the hole data's actual or design loading over a directly set
 * loading. Draw first lays out the hole into the _Hole* pixel fields and only then calls
 * GetDepthY, which maps a depth to a y coordinate from those fields, so GetDepthY results are
 * meaningful only during or after a Draw. OnPaint, the clipboard methods and the static image
 * builders all end in Draw; the static builders create a throwaway chart, copy in preferences, set
 * Reporting and draw into a Bitmap or a Metafile.
 */
using Calnoza.Utils;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Properties;
using QuateLio;
using Galmevo.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brush = System.Drawing.Brush;

namespace Galmevo.CommonDesign.Controls
{
    /// <summary>
    /// Draw is the only method that writes _HoleCentre, _HoleTop, _HoleBot, _HoleLeft and
    /// _HoleRight. Every option field is read by Draw at render time, so changing a property shows
    /// nothing until the next paint or explicit Draw.
    /// </summary>
    public class LoadingChart : Panel, ILoadingChart
    {
        /// <summary>
        /// Leaves both loading sources null, so OnPaint draws nothing beyond the base background
        /// until Loading or hole data is supplied.
        /// </summary>
        public LoadingChart()
        {
            _Loading = null;
            _HoleData = null;
            // User painting with optimized double buffering is switched on only outside a terminal
            // server session; inside such a session the control keeps the default Panel painting
            // styles.
            if (!SystemInformation.TerminalServerSession)
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        /// <summary>
        /// Designer-style constructor that also registers the control with the given container, so
        /// the control is disposed when that container is.
        /// </summary>
        public LoadingChart(System.ComponentModel.IContainer container)
        {
            // If DesignMode already reports true here, the constructor returns before the
            // container registration and the paint styles, leaving the control in default Panel
            // state.
            if (DesignMode)
                return;
            _Loading = null;
            _HoleData = null;
            container.Add(this);
            if (!SystemInformation.TerminalServerSession)
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        #region Private members

        #region Constants

        readonly Color BACKGROUND_COLOR = Color.Wheat;

        #endregion

        #region Fields
        /// <summary>
        /// Each Show* flag and position below only stores its value. Draw reads them on every
        /// render and nothing here invalidates the control, so a caller that changes them must
        /// repaint; SetOptions does this through Refresh.
        /// </summary>
        private bool _ShowHoleID = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowHoleID { get { return _ShowHoleID; } set { _ShowHoleID = value; } }
        private bool _ShowIS = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowIS { get { return _ShowIS; } set { _ShowIS = value; } }
        private bool _ShowExpl = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowExpl { get { return _ShowExpl; } set { _ShowExpl = value; } }
        private bool _ShowWater = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowWater { get { return _ShowWater; } set { _ShowWater = value; } }
        /// <summary>
        /// When true, values that were inferred rather than entered on an actual loading are
        /// printed, in italics where Draw supports it. When false, Draw substitutes the
        /// inferred-value placeholder text or skips the label.
        /// </summary>
        private bool _ShowInferredValues = false;
        [System.ComponentModel.Browsable(true)]
        public bool ShowInferredValues { get { return _ShowInferredValues; } set { _ShowInferredValues = value; } }
        /// <summary>
        /// Enables the dotted grade line and its RL label. Draw also requires GradeRL to have a
        /// value and Grade to lie above zero and no deeper than the hole length.
        /// </summary>
        private bool _ShowGrade = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowGrade { get { return _ShowGrade; } set { _ShowGrade = value; } }
        /// <summary>
        /// Besides drawing the diameter label under the toe, this flag shortens the drawn hole by
        /// one text height so that the label fits inside the drawing rectangle.
        /// </summary>
        private bool _ShowDiam = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowDiameter { get { return _ShowDiam; } set { _ShowDiam = value; } }
        private bool _ShowPF = true;
        [System.ComponentModel.Browsable(true)]
        public bool ShowPF { get { return _ShowPF; } set { _ShowPF = value; } }
        /// <summary>
        /// Also governs layout: with the state label on, the collar sits two hole widths below the
        /// top of the rectangle instead of one, leaving room for the state line above the hole ID.
        /// </summary>
        private bool _ShowState = true;
        [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(true)]
        public bool ShowState { get { return _ShowState; } set { _ShowState = value; } }
        /// <summary>
        /// True draws ground-surface flanges reaching one hole width out from each wall at the
        /// collar; false draws two short upward ticks instead.
        /// </summary>
        private bool _DrawCollar = true;
        /// <summary>
        /// True closes the hole with a thick toe line; false draws a thin line plus short downward
        /// ticks on each wall.
        /// </summary>
        private bool _DrawToe = true;
        /// <summary>
        /// Has no initializer, so it starts at the enum's default value. Left or right placement
        /// moves the initiation labels and, together with ExplDataPosition, decides how far Draw
        /// pushes the hole to the right. DontShow suppresses the labels but not the markers.
        /// </summary>
        private LoadDiaShowPosition _ISDataPosition;
        [System.ComponentModel.Browsable(true)]
        public LoadDiaShowPosition ISDataPosition { get { return _ISDataPosition; } set { _ISDataPosition = value; } }
        /// <summary>
        /// Defaults to the right of the hole. DontShow hides the deck labels and also widens the
        /// text space, because Draw then treats one side as free.
        /// </summary>
        private LoadDiaShowPosition _ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
        [System.ComponentModel.Browsable(true)]
        public LoadDiaShowPosition ExplDataPosition { get { return _ExplDataPosition; } set { _ExplDataPosition = value; } }
        /// <summary>
        /// Defaults to the left. SetOptions and Assign both leave this position unchanged.
        /// </summary>
        private LoadDiaShowPosition _DepthPosition = LoadDiaShowPosition.ShowOnLeft;
        [System.ComponentModel.Browsable(true)]
        public LoadDiaShowPosition DepthPosition { get { return _DepthPosition; } set { _DepthPosition = value; } }
        /// <summary>
        /// Besides placing the RL column, any value other than ShowOnRight shrinks the gap Draw
        /// reserves between the right wall and right-hand deck text from rlWidth to 10 pixels.
        /// </summary>
        private LoadDiaShowPosition _RLPosition;
        [System.ComponentModel.Browsable(true)]
        public LoadDiaShowPosition RLPosition { get { return _RLPosition; } set { _RLPosition = value; } }
        /// <summary>
        /// ShowOnLeft reserves priLegendWidth pixels at the left for the strata bar, ruler and
        /// intercept labels and shifts the hole right by that amount. ShowOnRight draws them at the
        /// right edge, and only when hole data is set.
        /// </summary>
        private LoadDiaShowPosition _InterceptPosition;
        [System.ComponentModel.Browsable(true)]
        public LoadDiaShowPosition InterceptPosition { get { return _InterceptPosition; } set { _InterceptPosition = value; } }

        /// <summary>
        /// Per-hole data source. While it is non-null it overrides _Loading in GetLoading and
        /// supplies the water, hole ID, state, RL and intercept values to Draw.
        /// </summary>
        IBlastHoleData _HoleData;

        /// <summary>
        /// Hidden from the property grid. The getter does not echo what was set: it returns
        /// GetLoading's choice, which for hole data depends on ShowActual at the moment of the
        /// call.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object Loading
        {
            get
            {
                return GetLoading();
            }
            set
            {
                SetLoading(value);
            }
        }

        /// <summary>
        /// Loading taken from a HoleLoading, IHoleLoading or ISnapshot. Draw reads it directly, not
        /// through GetLoading, for the CordTracing checks, so cord lines appear only when this
        /// field has CordTracing, whichever loading is actually drawn.
        /// </summary>
        HoleLoading _Loading;

        [System.ComponentModel.Browsable(false)]
        public IEnumerable<IActualInitiatorClass> ActualInitiators { get; set; }

        /// <summary>
        /// Matters only when hole data is set: true draws the hole's ActualLoading and labels it as
        /// actual, false draws the design Loading.
        /// </summary>
        bool _ShowActual;
        [System.ComponentModel.Browsable(true)]
        public bool ShowActual { get { return _ShowActual; } set { _ShowActual = value; } }

        /// <summary>
        /// Pixel geometry of the hole, computed by Draw for the current rectangle. GetDepthY scales
        /// depths between _HoleTop and _HoleBot, and all wall, label and marker positions derive
        /// from these values.
        /// </summary>
        int _HoleCentre;
        int _HoleTop;
        int _HoleBot;
        int _HoleLeft;
        int _HoleRight;
        /// <summary>
        /// Print mode enlarges every fixed pixel dimension in Draw, for example hole width from 20
        /// to 100 and legend width from 70 to 350. Assign turns it on for the copy.
        /// </summary>
        bool _Printing;
        /// <summary>
        /// Reporting mode fixes the hole width at 40 and the RL gap at 80, prints stemming lengths
        /// and splits deck labels over several lines. Each static image builder sets it.
        /// </summary>
        bool _Reporting;
        /// <summary>
        /// A value above zero, with hole data present, shades every stratum except this one
        /// (numbered from 1) across the full width. MAX_STRATA + 1 selects the part of the hole
        /// below the last intercept.
        /// </summary>
        int _SelectedHorizon;

        #endregion

        #region External Data

        /// <summary>
        /// Fallback water figures used by Draw only when _HoleData is null. SetLoading fills them
        /// from an ISnapshot, the public properties set them, and they are not cleared when a
        /// different loading is set.
        /// </summary>
        double _WaterStart;
        double _WaterAmt;
        double _WetSides;
        /// <summary>
        /// When non-zero, replaces the loading length as the scale in GetDepthY; when positive it
        /// is also the extent of the strata bar and ruler.
        /// </summary>
        double _ExtLength;
        bool _WaterConflict;
        /// <summary>
        /// Per-stratum colours indexed from zero; null makes Draw alternate silver and black bands.
        /// Index MAX_HORIZONS - 1 serves as the fallback colour for the part past the last
        /// intercept.
        /// </summary>
        List<Color> _StrataColors;
        /// <summary>
        /// Per-stratum flags; a true entry appends an asterisk to that intercept's label, and a
        /// null list means no asterisks.
        /// </summary>
        List<bool> _StrataStar;

        #endregion
        #endregion

        #region Public members

        #region Properties
        [System.ComponentModel.Browsable(false)]
        public bool Printing { get { return _Printing; } set { _Printing = value; } }
        [System.ComponentModel.Browsable(false)]
        public bool Reporting { get { return _Reporting; } set { _Reporting = value; } }
        [System.ComponentModel.Browsable(false)]
        public int SelectedHorizon { get { return _SelectedHorizon; } set { _SelectedHorizon = value; } }

        #region External Data
        [System.ComponentModel.Browsable(true)]
        public double WaterStart { get { return _WaterStart; } set { _WaterStart = value; } }
        [System.ComponentModel.Browsable(true)]
        public bool WaterConflict { get { return _WaterConflict; } set { _WaterConflict = value; } }
        [System.ComponentModel.Browsable(true)]
        public double WaterAmt { get { return _WaterAmt; } set { _WaterAmt = value; } }
        [System.ComponentModel.Browsable(true)]
        public double WetSides { get { return _WetSides; } set { _WetSides = value; } }
        [System.ComponentModel.Browsable(true)]
        public string HoleID { get; set; }
        [System.ComponentModel.Browsable(true)]
        public double ExternalLength { get { return _ExtLength; } set { _ExtLength = value; } }
        [System.ComponentModel.Browsable(true)]
        public bool DrawCollar { get { return _DrawCollar; } set { _DrawCollar = value; } }
        [System.ComponentModel.Browsable(true)]
        public bool DrawToe { get { return _DrawToe; } set { _DrawToe = value; } }
        /// <summary>
        /// Write-only; the list references are stored as given, and Draw indexes them by stratum,
        /// so they need an entry for each stratum that gets drawn.
        /// </summary>
        public List<Color> StrataColors { set { _StrataColors = value; } }
        public List<bool> StrataStar { set { _StrataStar = value; } }

        #endregion
        #endregion
        #region Methods

        /// <summary>
        /// Copies a preferences object onto the flags and positions and repaints at once.
        /// ShowActual, ShowState, DepthPosition and the font are not touched, so callers that need
        /// a font size set it after this call.
        /// </summary>
        public void SetOptions(LoadingChartPrefs prefs)
        {
            ShowDiameter = prefs.ShowDiameter;
            ShowGrade = prefs.ShowGrade;
            ShowHoleID = prefs.ShowHoleId;
            ShowPF = prefs.ShowPowderFactor;
            ShowWater = prefs.ShowWater;
            ShowInferredValues = prefs.ShowInferredValues;
            // The initiation and explosive layers are switched on exactly when their label
            // position is not DontShow, so hiding the labels also hides the initiation markers and
            // the deck fills.
            ShowIS = prefs.InitSys != LoadDiaShowPosition.DontShow;
            ShowExpl = prefs.Explos != LoadDiaShowPosition.DontShow;
            ISDataPosition = prefs.InitSys;
            ExplDataPosition = prefs.Explos;
            InterceptPosition = prefs.Intercepts;
            RLPosition = prefs.RelLevel;
            // Refresh repaints synchronously, so for a shown control the new options are visible
            // when this method returns.
            Refresh();
        }

        /// <summary>
        /// Returns the stored hole data as it is, which is null after a plain HoleLoading was
        /// assigned through Loading.
        /// </summary>
        public IBlastHoleData GetHoleData()
        {
            return _HoleData;
        }

        /// <summary>
        /// Replaces the hole data without clearing _Loading and without repainting. Because
        /// GetLoading prefers hole data, the earlier _Loading is ignored until the hole data is
        /// null again.
        /// </summary>
        public void SetHoleData(IBlastHoleData data)
        {
            _HoleData = data;
            // Rebuilds the asterisk flags from the hole's CosmosIntercepts; a null hole or a null
            // collection leaves _StrataStar null, so intercept labels get no asterisks.
            _StrataStar = data?.CosmosIntercepts?.ToList();
        }

        /// <summary>
        /// Turns this chart into a print copy of another chart by sharing its loading and hole data
        /// references and its display flags. The argument must be a LoadingChart, because its
        /// private fields are read after the as-cast. ShowPF, ShowState, the depth, RL and
        /// intercept positions and the external water values are not copied and keep this chart's
        /// own values.
        /// </summary>
        public void Assign(ILoadingChart chart)
        {
            LoadingChart LoadingChartControl = chart as LoadingChart;

            // Print mode is forced so the copy draws at the larger print dimensions whatever mode
            // the source was in.
            this.Printing = true;

            this._Loading = LoadingChartControl._Loading;
            this._HoleData = LoadingChartControl._HoleData;

            this.ShowActual = LoadingChartControl.ShowActual;
            this.ShowDiameter = LoadingChartControl.ShowDiameter;
            this.ShowExpl = LoadingChartControl.ShowExpl;
            this.ShowGrade = LoadingChartControl.ShowGrade;
            this.ShowHoleID = LoadingChartControl.ShowHoleID;
            this.ShowIS = LoadingChartControl.ShowIS;
            this.ShowWater = LoadingChartControl.ShowWater;
            this.ShowInferredValues = LoadingChartControl.ShowInferredValues;
            this.ExplDataPosition = LoadingChartControl.ExplDataPosition;
            this.ISDataPosition = LoadingChartControl.ISDataPosition;
        }
        #endregion

        /// <summary>
        /// Order of choice: with no hole data the directly set loading is returned, possibly null;
        /// with hole data, ShowActual chooses between its ActualLoading and its design Loading.
        /// </summary>
        HoleLoading GetLoading()
        {
            if (_HoleData == null) return _Loading;
            if (_ShowActual) return _HoleData.ActualLoading;
            return _HoleData.Loading;
        }

        /// <summary>
        /// Classifies the object by type tests that run in sequence, so an object matching several
        /// types ends with the last match: ISnapshot wins over IHoleLoading, which wins over
        /// HoleLoading.
        /// </summary>
        void SetLoading(object loading)
        {
            // Cleared first so that an object of none of these types leaves both sources null, and
            // OnPaint then skips drawing.
            _Loading = null;
            if (loading is HoleLoading)
            {
                _Loading = (HoleLoading)loading;
            }
            if (loading is IHoleLoading)
            {
                _Loading = ((IHoleLoading)loading).Loading;
            }
            // A snapshot also carries water figures; a missing amount or wet-sides value becomes
            // zero through GetValueOrDefault.
            if (loading is ISnapshot)
            {
                _Loading = ((ISnapshot)loading).Loading;
                _WaterAmt = ((ISnapshot)loading).AmtWater.GetValueOrDefault();
                _WetSides = ((ISnapshot)loading).WetSides.GetValueOrDefault();
                _WaterStart = ((ISnapshot)loading).WaterStart;
                _WaterConflict = ((ISnapshot)loading).WaterConflict;
            }
            // Always overwritten, so setting a non-hole object discards earlier hole data, while
            // assigning an IBlastHoleData makes GetLoading read from it regardless of _Loading.
            _HoleData = loading as IBlastHoleData;
        }

        //======================================================================
        // Function     : GetDepthY()
        // Arguments    : depth measured from top of hole
        // Return Value : Pixel location
        // Action       : Calculates the Y position of a point in the hole.
        //======================================================================
        int GetDepthY(double depth)
        {
            // The scale length starts at the drawn loading's length, or zero when there is no
            // loading.
            double dLength = GetLoading()?.Length ?? 0;

            // A non-zero ExternalLength takes over, so depths are mapped against that length even
            // when the loading is longer or shorter; depths beyond it land below _HoleBot.
            if (_ExtLength != 0) dLength = _ExtLength;

            // Linear mapping: with length 20, _HoleTop 40 and _HoleBot 440, depth 5 gives 5 / 20 *
            // 400 = 100, plus 40, so y = 140. Depths are not clamped, so negative or overlong
            // depths fall outside the hole.
            if (dLength > 0)
            {
                return Convert.ToInt32(depth / dLength * Convert.ToDouble(_HoleBot - _HoleTop)) + _HoleTop;
            }
            else
            {
                // A zero or negative length maps every depth to the collar, avoiding a division by
                // zero.
                return _HoleTop;
            }
        }

        #region Control events

        //======================================================================
        // Function     : OnResize()
        // Arguments    : Base
        // Return Value : None
        // Action       : Forces redraw.
        //======================================================================
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // Layout is recomputed from the full client size on every paint, so the whole control
            // is invalidated rather than only the newly exposed area.
            Invalidate();
        }

        //======================================================================
        // Function     : OnPaint()
        // Arguments    : Base
        // Return Value : None
        // Action       : Updates the chart.
        //======================================================================
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // In the designer the chart shows only the base background.
            if (DesignMode) return;

            // Goes through GetLoading, so a chart with neither a loading nor hole data, or with
            // hole data whose chosen loading is null, paints only the background.
            if (Loading == null) return;

            Draw(e.Graphics, ClientRectangle);
        }

        #endregion

        /// <summary>
        /// Renders a loading to a new Bitmap using the options held in the static
        /// ucLoadingChartPrefs settings; the caller owns the returned bitmap. No strata colours or
        /// asterisk flags are given, so intercept bands alternate silver and black.
        /// </summary>
        public static Bitmap GetImageUserPrefs(IHoleLoading loading, int width, int height)
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                LoadingChart chart = new LoadingChart();

                chart.BackColor = Color.White;
                chart.Loading = loading;

                chart.ShowInferredValues = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowInferredValues;
                chart.ShowActual = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowActual;
                chart.ShowDiameter = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowDiameter;
                chart.ShowGrade = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowGrade;
                chart.ShowHoleID = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowHoleId;
                chart.ShowPF = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowPowderFactor;
                chart.ShowWater = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ShowWater;
                // Positions are written to the backing fields directly; ShowExpl and ShowIS are
                // then derived from them the same way SetOptions derives them.
                chart._ISDataPosition = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ISDataPosition;
                chart._ExplDataPosition = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.ExplDataPosition;
                chart._InterceptPosition = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.InterceptsPosition;
                chart._RLPosition = Galmevo.CommonDesign.Forms.ucLoadingChartPrefs.RelLevelPosition;
                chart.ShowExpl = chart._ExplDataPosition != LoadDiaShowPosition.DontShow;
                chart.ShowIS = chart._ISDataPosition != LoadDiaShowPosition.DontShow;
                chart.Reporting = true;
                // The print font size becomes the chart font, and Draw measures all text and the
                // TextHeight line pitch from it.
                chart.Font = new Font(chart.Font.FontFamily, Forms.ucLoadingChartPrefs.PrintFontSize);

                chart.Draw(g, new Rectangle(0, 0, b.Width, b.Height));
            }

            return b;
        }

        /// <summary>
        /// Renders a loading to a new Bitmap with explicit preferences and the configured horizon
        /// colours; the caller owns the bitmap. cosmosIntercepts supplies the per-stratum asterisk
        /// flags and needs one entry for each stratum index Draw uses.
        /// </summary>
        public static Bitmap GetImage(IHoleLoading loading, LoadingChartPrefs chartPrefs, int width, int height, bool[] cosmosIntercepts)
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                LoadingChart chart = new LoadingChart();
                chart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
                chart.StrataStar = cosmosIntercepts.ToList();
                chart.BackColor = Color.White;
                chart.Loading = loading;
                // Design values are always drawn here: with hole data the design Loading is
                // chosen, and the state label never reads as actual.
                chart.ShowActual = false;
                // Without preferences a fixed set applies: everything shown except inferred values
                // and RLs, initiation data and intercepts on the left, explosives on the right,
                // and a 20-point font.
                if (chartPrefs == null)
                {
                    chart.ShowInferredValues = false;
                    chart.ShowDiameter = true;
                    chart.ShowExpl = true;
                    chart.ShowGrade = true;
                    chart.ShowHoleID = true;
                    chart.ShowIS = true;
                    chart.ShowPF = true;
                    chart.ShowWater = true;
                    chart._ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
                    chart._ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
                    chart._InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
                    chart._RLPosition = LoadDiaShowPosition.DontShow;
                    chart.Font = new Font(chart.Font.FontFamily, 20);
                }
                else
                {
                    // Positions come from the preferences; the print font size is applied
                    // afterwards because SetOptions does not set the font.
                    chart.SetOptions(chartPrefs);
                    chart.Font = new Font(chart.Font.FontFamily, chartPrefs.PrintFontSize);
                }
                // Set before Draw, which is all that matters, since Draw reads every flag at
                // render time.
                chart.Reporting = true;

                chart.Draw(g, new Rectangle(0, 0, b.Width, b.Height));
            }
            return b;
        }

        /// <summary>
        /// Copies the chart, as currently configured and at client size, to the clipboard as a
        /// bitmap; the Printing and Reporting flags in effect are used as they are.
        /// </summary>
        public void CopyToClipboard()
        {
            Bitmap b = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                Draw(g, new Rectangle(0, 0, b.Width, b.Height));
                Clipboard.SetImage(b);
            }
        }

        /// <summary>
        /// Puts a vector copy of the chart on the clipboard through ClipboardMetafileHelper,
        /// passing this control's window handle to the helper.
        /// </summary>
        public void CopyMetafileToClipboard()
        {
            var metafile = GetMetafile();

            ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, metafile);
        }

        /// <summary>
        /// Builds an off-screen chart, records its drawing into an enhanced metafile and returns
        /// the metafile bytes. actuals sets ShowActual, which matters only when the loading object
        /// is also hole data. Without preferences only the default font size is set, so every other
        /// flag and position keeps its field initializer or enum default.
        /// </summary>
        public static byte[] GetMetafileArray(IHoleLoading loading, LoadingChartPrefs chartPrefs, int width, int height, bool[] cosmosIntercepts, bool actuals = false)
        {
            LoadingChart chart = new LoadingChart();
            chart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
            chart.StrataStar = cosmosIntercepts.ToList();
            chart.BackColor = Color.White;
            chart.Loading = loading;
            chart.ShowActual = actuals;
            if (chartPrefs == null)
            {
                chart.Font = new Font(chart.Font.FontFamily, LoadingChartPrefs.DEF_FONTSIZE);
            }
            else
            {
                chart.SetOptions(chartPrefs);
                chart.Font = new Font(chart.Font.FontFamily, chartPrefs.FontSize);
            }
            chart.Reporting = true;

            byte[] fileBytes;

            using (var ms = new System.IO.MemoryStream())
            {
                // A screen Graphics of the chart supplies the reference device context that sets
                // the metafile's resolution; creating it also forces the control's window handle
                // to exist.
                using (var graphics = chart.CreateGraphics())
                {
                    IntPtr hdc = graphics.GetHdc();

                    Metafile metaFile = new Metafile(ms, hdc);
                    // The device context is released before drawing with GDI+ again; the metafile
                    // needed it only at construction.
                    graphics.ReleaseHdc();

                    using (var g = Graphics.FromImage(metaFile))
                    {
                        // width and height set only the drawing rectangle passed to Draw.
                        chart.Draw(g, new Rectangle(0, 0, width, height));
                    }
                }

                // The bytes are copied only after the recording Graphics has been disposed, which
                // completes the metafile in the stream.
                fileBytes = ms.ToArray();
            }

            return fileBytes;
        }


        /// <summary>
        /// Same recording pattern as GetMetafileArray, but for this control at its client size; the
        /// Metafile is returned to the caller, backed by the MemoryStream created here.
        /// </summary>
        Metafile GetMetafile()
        {
            var stream = new MemoryStream();
            var g = CreateGraphics();
            var hdc = g.GetHdc();

            var metafile = new Metafile(stream, hdc);
            g.ReleaseHdc();
            g.Dispose();
            using (var gr = Graphics.FromImage(metafile))
            {
                Draw(gr, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height));
            }

            return metafile;
        }

        /// <summary>
        /// False when no design data is loaded, so EBS times fall back to the whole-millisecond
        /// format.
        /// </summary>
        bool AllowSubMsTiming() => BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData.AllowSubMSTiming;

        /// <summary>
        /// Chooses the number format for EBS program times in initiation labels according to
        /// whether sub-millisecond timing is allowed.
        /// </summary>
        string EbsTimeFormat()
        {
            if (AllowSubMsTiming())
            {
                return UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND");
            }
            return UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
        }

        /// <summary>
        /// Treats a missing context or missing defaults as vertical holes.
        /// </summary>
        public bool HolesAreVertical()
        {
            //Default to vertical
            return BlastContext.Context?.SPDefaultValues?.HolesAreVertical ?? true;
        }

        /// <summary>
        /// Paints the whole chart into rect on gr in a fixed order: background, layout, strata
        /// shading, water, state and ID text, diameter, grade, hole outline, decks, initiation
        /// points, depth labels, RLs, intercept ruler and misfire notice. Later layers paint over
        /// earlier ones. It writes the _Hole* fields that GetDepthY depends on, so it must run
        /// before any other depth mapping.
        /// </summary>
        public void Draw(Graphics gr, Rectangle rect)
        {
            //Variables for the chart
            //The Dimensions are in pixels
            int priLegendWidth = _Printing ? 350 : 70; //The width of the primer dataWidth
            int holeWidth = _Printing ? 100 : 20;//The width of the hole
            int displayWidth = _Printing ? 1000 : 300;
            int depthWidth = _Printing ? 80 : 20;
            int primerHeight = _Printing ? 20 : 4;
            int rlWidth = _Printing ? 100 : 40;

            // Reporting overrides the hole width and RL gap even in print mode.
            if (_Reporting) { holeWidth = 40; rlWidth = 80; }

            // rlWidth is the gap between the right wall and right-hand deck text; only an RL
            // column on the right needs the full width.
            if (_RLPosition != LoadDiaShowPosition.ShowOnRight) rlWidth = 10;

            // GDI objects created here are disposed in the finally block; the stock Pens and
            // Brushes are shared and are left alone.
            Pen p = new Pen(Color.Black, 2);
            Pen pred = new Pen(Color.Red, 2);
            Pen ph = Pens.Black;
            Pen pf = Pens.White;
            Brush br = Brushes.LightSteelBlue;
            Brush brmr = Brushes.MistyRose;
            Pen prw = new Pen(Color.LightSteelBlue, 3);
            Pen dot = new Pen(Color.Black);
            Brush br1 = new SolidBrush(BackColor);
            dot.DashStyle = DashStyle.Dot;
            Pen dash = new Pen(Color.Black);
            dash.DashStyle = DashStyle.Dash;
            Font boldFont = new Font(Font, FontStyle.Bold);
            //======================================
            //fill with back fill color
            //======================================

            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // The finally block disposes the drawing objects and restores the text rendering hint
            // on the caller's Graphics even if drawing throws.
            try
            {

                // The background is filled with BackColor, which the image builders set to white.
                gr.FillRectangle(br1, rect);

                // Height of one line of the chart font, used as the pitch for stacked labels and
                // to centre text on a depth.
                SizeF size = gr.MeasureString("XXX", Font);
                int TextHeight = Convert.ToInt32(size.Height);
                // Left edge for left-side text; moved right past the intercept legend when that
                // legend is on the left.
                int LeftBoundary = rect.Left;


                //======================================
                //Get the bounds of the graphic
                //======================================
                int centre = holeWidth / 2;
                int halfRect = holeWidth / 4;

                // Width set aside for text beside the hole: half of what remains after two hole
                // widths and two depth columns, capped at displayWidth. On screen with an 800
                // pixel rectangle, (800 - 40 - 40) / 2 = 360, capped to 300.
                int holeLength = Math.Min(displayWidth, (rect.Width - (holeWidth * 2) - (depthWidth * 2)) / 2);
                if (_ISDataPosition == LoadDiaShowPosition.DontShow || _ExplDataPosition == LoadDiaShowPosition.DontShow)
                {
                    // With one text side hidden the space is not halved: 800 - 80 - 40 = 680, and
                    // it is never less than displayWidth.
                    holeLength = Math.Max(displayWidth, rect.Width - (holeWidth * 4) - (depthWidth * 2));
                }

                //intercepts
                if (_InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
                {
                    // The intercept legend on the left pushes the hole right and takes its width
                    // out of the text space: in the screen example centre becomes 10 + 70 = 80 and
                    // holeLength 300 - 70 = 230.
                    centre += priLegendWidth;
                    LeftBoundary = rect.Left + priLegendWidth;
                    holeLength -= priLegendWidth;
                }

                //init system width
                if (_ISDataPosition == LoadDiaShowPosition.ShowOnLeft || _ExplDataPosition == LoadDiaShowPosition.ShowOnLeft)
                {
                    // Text on the left moves the hole past the whole text column: 80 + 230 = 310
                    // in the example.
                    centre += holeLength;
                }

                //hole depths
                if (_DepthPosition == LoadDiaShowPosition.ShowOnLeft && centre < holeLength)
                {
                    // The depth column is added only while the hole still lies left of holeLength.
                    // In the example 310 is not below 230, so nothing is added, whereas with no
                    // left-hand text centre 10 becomes 30.
                    centre += depthWidth;
                }

                //intercepts
                if (_InterceptPosition == LoadDiaShowPosition.ShowOnRight)
                {
                    halfRect += priLegendWidth;
                }

                //init system width
                if (_ISDataPosition == LoadDiaShowPosition.ShowOnRight || _ExplDataPosition == LoadDiaShowPosition.ShowOnRight)
                {
                    halfRect += holeLength;
                }

                //hole depths
                if (_DepthPosition == LoadDiaShowPosition.ShowOnRight && centre < holeLength)
                {
                    halfRect += depthWidth;
                }

                // Final centre x: rect.Left + 310 + 20 = 330 in the example, which puts the walls
                // at 320 and 340.
                _HoleCentre = rect.Left + centre + holeWidth;
                // One or two hole widths of headroom above the collar, for the hole ID and, with
                // ShowState, the state line.
                _HoleTop = _ShowState ? rect.Top + (2 * holeWidth) : rect.Top + holeWidth;
                HoleLoading loading = GetLoading();
                // No loading or a zero length counts as empty: the hole collapses to a collar
                // line, and decks, water, toe and the deck-based labels are skipped.
                bool bEmpty = (loading?.Length ?? 0) == 0;
                //Put inconsistent loading message if needed (it will draw underneath the hole). Makes it easier for the user to see where the error occurs.
                if (loading?.Inconsistent == true)
                {
                    // Centred horizontally and placed 100 pixels above the vertical middle of the
                    // rectangle.
                    var fsize = gr.MeasureString(StrResources.stInconsistentDecks, boldFont);
                    gr.DrawString(StrResources.stInconsistentDecks, boldFont, Brushes.Red, new PointF(rect.Left + (rect.Width - fsize.Width) / 2, (rect.Top + (rect.Height - fsize.Height) / 2) - 100));
                }

                if (!bEmpty)
                {
                    // The toe sits half a hole width above the rectangle bottom, and one text line
                    // higher when the diameter label must fit below it.
                    _HoleBot = rect.Bottom - (holeWidth / 2);
                    if (_ShowDiam)
                    {
                        _HoleBot -= TextHeight;
                    }
                }
                else
                {
                    // For an empty hole top and bottom coincide, so every depth maps to the
                    // collar.
                    _HoleBot = _HoleTop;
                }
                // Walls are half a hole width either side of the centre.
                _HoleLeft = _HoleCentre - (holeWidth / 2);
                _HoleRight = _HoleCentre + (holeWidth / 2);
                int y1, y2, x1, x2;
                //======================================
                //draw holes in other strata
                //======================================
                if (_SelectedHorizon > 0 && _HoleData != null)
                {
                    // Shades all strata but the selected one in MistyRose across the full
                    // rectangle width. Bands run from the previous intercept to the next, clipped
                    // to the hole data's design Loading length rather than the drawn loading.
                    double prevInt = 0, HorizonStart = 0;
                    x1 = rect.Left;
                    x2 = rect.Right;

                    for (int INX = 0; INX < CDDefinitions.MAX_STRATA; INX++)
                    {
                        double strataEnd = _HoleData.GetIntercept(INX + 1);
                        // An intercept shallower than the previous one is not taken, so
                        // HorizonStart keeps its value and that stratum's band has zero height.
                        // With length 20, intercepts 3 then 8, later ones below 8, and
                        // SelectedHorizon 2: band 0 to 3 is shaded, 3 to 8 is left clear, later
                        // bands are empty, and the tail 8 to 20 is shaded.
                        if (strataEnd >= prevInt)
                        {
                            HorizonStart = strataEnd;
                        }
                        if ((prevInt < _HoleData.Loading.Length) && (HorizonStart > 0))
                        {
                            strataEnd = HorizonStart;
                            if (strataEnd > _HoleData.Loading.Length)
                            {
                                strataEnd = _HoleData.Loading.Length;
                            }
                            y1 = GetDepthY(prevInt);
                            y2 = GetDepthY(strataEnd);
                            // Strata are numbered from 1, so INX + 1 is compared with the
                            // selection.
                            if (_SelectedHorizon != INX + 1)
                            {
                                gr.FillRectangle(brmr, x1, y1, x2 - x1, (y2 - y1));
                            }
                        }
                        prevInt = HorizonStart;
                    }


                    // The part below the last accepted intercept counts as stratum MAX_STRATA + 1
                    // and is shaded unless that is the selection.
                    if (prevInt < _HoleData.Loading.Length && _SelectedHorizon != CDDefinitions.MAX_STRATA + 1)
                    {
                        y1 = GetDepthY(prevInt);
                        y2 = GetDepthY(_HoleData.Loading.Length);
                        gr.FillRectangle(brmr, x1, y1, x2 - x1, (y2 - y1));
                    }
                }

                //======================================
                //draw water in hole
                //======================================
                if (_ShowWater && !bEmpty)
                {
                    // Hole data takes precedence for water; otherwise the values stored from a
                    // snapshot or the public properties are used.
                    double WaterAmt = 0, WetSides = 0, WaterStart = 0;
                    bool WaterConflict = false;

                    if (_HoleData != null)
                    {
                        WaterAmt = _HoleData.AmtWater.GetValueOrDefault();
                        WetSides = _HoleData.WetSides.GetValueOrDefault();
                        WaterStart = _HoleData.WaterStart;
                        WaterConflict = _HoleData.WaterConflict;
                    }
                    else
                    {
                        WaterAmt = _WaterAmt;
                        WetSides = _WetSides;
                        WaterStart = _WaterStart;
                        WaterConflict = _WaterConflict;
                    }

                    // Water is measured up from the toe: WaterStart is its distance above the toe
                    // and WaterAmt its height. With length 15, start 1 and amount 4 the column
                    // spans depths 10 to 14, drawn 4 pixels wider than the hole on each side and 4
                    // pixels past its lower end.
                    if (WaterAmt > 0)
                    {
                        x1 = _HoleLeft - 4;
                        x2 = _HoleRight + 4;
                        y2 = GetDepthY(loading.Length - WaterStart) + 4;
                        y1 = GetDepthY(loading.Length - WaterAmt - WaterStart);
                        gr.FillRectangle(br, x1, y1, (x2 - x1), (y2 - y1));
                    }

                    //draw wet sides
                    if (WetSides > 0)
                    {
                        // Wet sides are light blue lines just outside each wall, from WetSides
                        // above the toe down to the toe; the right-hand line runs 4 pixels further
                        // down.
                        x1 = _HoleLeft - 3; y1 = GetDepthY(loading.Length - WetSides); x2 = _HoleLeft - 3; y2 = GetDepthY(loading.Length);
                        gr.DrawLine(prw, x1, y1, x2, y2);
                        x1 = _HoleRight + 2; y1 = GetDepthY(loading.Length - WetSides); x2 = _HoleRight + 2; y2 = GetDepthY(loading.Length) + 4;
                        gr.DrawLine(prw, x1, y1, x2, y2);
                    }

                    //draw water conflict message
                    if (WaterConflict)
                    {
                        //draw in left hole side
                        size = gr.MeasureString(StrResources.stMeasuresConflict, Font);
                        // The conflict warning is drawn in red to the left of the collar flange,
                        // vertically centred half a hole width below the rectangle top. It
                        // reassigns size, which the state label below reads.
                        y1 = (rect.Top + (holeWidth / 2)) - (int)(size.Height / 2);
                        x1 = _HoleCentre - holeWidth - (int)(size.Width);
                        gr.DrawString(StrResources.stMeasuresConflict, Font, Brushes.Red, x1, y1);
                    }
                }

                // Draw State (design vs actual; is there a later design for an actual?)
                if (_ShowState && _HoleData != null)
                {
                    // Defaults to the updated-design text; a hole in Design mode says design
                    // loading, and otherwise showing actuals says actual loading.
                    string text = StrResources.stUpdatedDesignLoading;
                    if (_HoleData?.DesignMode == DesignModeType.Design)
                    {
                        text = StrResources.DesignLoading;
                    }
                    else
                    {
                        if (_ShowActual)
                        {
                            text = StrResources.ActualLoading;
                        }
                    }

                    SizeF whd = gr.MeasureString(text, boldFont);
                    // Two lines above the collar, using the last measured line height, so the hole
                    // ID fits on the line beneath it.
                    y1 = _HoleTop - Convert.ToInt32(2 * size.Height);
                    x1 = _HoleCentre - Convert.ToInt32(whd.Width) / 2;
                    gr.DrawString(text, boldFont, Brushes.Black, x1, y1);
                }

                // Draw HoleID
                if (_ShowHoleID)
                {
                    // Drawn when either hole data or a HoleID string exists; the hole data's ID
                    // wins over the HoleID property, and the text is centred one line above the
                    // collar.
                    if (_HoleData != null || !string.IsNullOrEmpty(HoleID))
                    {
                        string whID = HoleID;
                        if (_HoleData != null) { whID = _HoleData.HoleID; }

                        size = gr.MeasureString(whID, Font);
                        y1 = _HoleTop - Convert.ToInt32(size.Height);
                        x1 = _HoleCentre - Convert.ToInt32(size.Width / 2);
                        if (_HoleData != null)
                        {
                            gr.DrawString(_HoleData.HoleID, Font, Brushes.Black, x1, y1);
                        }
                        else
                        {
                            gr.DrawString(HoleID, Font, Brushes.Black, x1, y1);
                        }
                    }
                }

                // Draw Diameter
                if (_ShowDiam && loading != null)
                {
                    // Drawn even for an empty loading, in which case the toe is the collar and the
                    // label sits just below it. The ø prefix is followed by the diameter in
                    // display units.
                    string dmDiam = "ø" + UnitsMgr.DisplayStrWithUnits(loading.Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
                    size = gr.MeasureString(dmDiam, Font);
                    y1 = GetDepthY(loading.Length) + Convert.ToInt32(size.Height / 2);
                    x1 = _HoleCentre - Convert.ToInt32(size.Width / 2);
                    gr.DrawString(dmDiam, Font, Brushes.Black, x1, y1);
                }

                //======================================
                //draw Grade (toe) level
                //======================================
                if (_ShowGrade && !bEmpty && loading != null)
                {
                    // Grade must have an RL and lie strictly below the collar and no deeper than
                    // the hole length, otherwise nothing is drawn.
                    if (loading.GradeRL.HasValue && loading.Grade > 0 && loading.Grade <= loading.Length)
                    {
                        // The dotted grade line extends one hole width past each wall.
                        x1 = _HoleLeft - holeWidth;
                        x2 = _HoleRight + holeWidth;
                        y1 = GetDepthY(loading.Grade);
                        y2 = y1;

                        //Draw a line at grade depth
                        gr.DrawLine(dot, x1, y1, x2, y2);

                        //Draw RL where show RL location
                        if (_RLPosition != LoadDiaShowPosition.DontShow)
                        {
                            if (loading.GradeRL.HasValue)
                            {
                                string sRL = UnitsMgr.DisplayStr(loading.GradeRL.Value, UnitType.Length, UIEditControlsMgr.UINumberFormat("GRADERL")) + "RL";
                                if (_RLPosition == LoadDiaShowPosition.ShowOnLeft)
                                {
                                    x1 = _HoleLeft - 4 - Convert.ToInt32(gr.MeasureString(sRL, Font).Width);
                                    // When grade lies within 20 pixels of the toe the RL label is
                                    // moved 40 pixels further out, clear of the toe labels at that
                                    // height.
                                    if (y1 > (_HoleBot - 20)) x1 -= 40;
                                }
                                else
                                {
                                    x1 = _HoleRight + 4;
                                    if (y1 > (_HoleBot - 20)) x1 += 40;
                                }
                                gr.DrawString(sRL, Font, Brushes.Black, x1, y1);
                            }
                        }
                    }
                }

                //======================================
                //Draw the collar
                //======================================
                if (DrawCollar)
                {
                    // Flanges run from one hole width outside each wall to the wall, at collar
                    // height.
                    gr.DrawLine(p, _HoleCentre - holeWidth, _HoleTop, _HoleLeft, _HoleTop);
                    gr.DrawLine(p, _HoleRight, _HoleTop, _HoleCentre + holeWidth, _HoleTop);
                }
                else
                {
                    // Without a collar the walls are extended 10 pixels upward instead.
                    gr.DrawLine(p, _HoleLeft, _HoleTop, _HoleLeft, _HoleTop - 10);
                    gr.DrawLine(p, _HoleRight, _HoleTop, _HoleRight, _HoleTop - 10);
                }
                // A thin line always closes the mouth of the hole.
                gr.DrawLine(ph, _HoleLeft, _HoleTop, _HoleRight, _HoleTop);

                //======================================
                //draw edges of hole
                //======================================
                gr.DrawLine(p, _HoleLeft, _HoleTop, _HoleLeft, GetDepthY(loading?.Length ?? 0));
                // Walls run from the collar to the toe depth; for an empty hole both ends are the
                // collar.
                gr.DrawLine(p, _HoleRight, GetDepthY(loading?.Length ?? 0), _HoleRight, _HoleTop);

                //======================================
                //draw toe
                //======================================
                if (!bEmpty)
                {
                    // The toe and everything else in this block need a non-empty loading.
                    if (DrawToe)
                    {
                        gr.DrawLine(p, _HoleLeft, GetDepthY(loading.Length), _HoleRight, GetDepthY(loading.Length));
                    }
                    else
                    {
                        gr.DrawLine(ph, _HoleLeft, GetDepthY(loading.Length), _HoleRight, GetDepthY(loading.Length));
                        gr.DrawLine(p, _HoleLeft, GetDepthY(loading.Length), _HoleLeft, GetDepthY(loading.Length) + 10);
                        gr.DrawLine(p, _HoleRight, GetDepthY(loading.Length), _HoleRight, GetDepthY(loading.Length) + 10);
                    }

                    //======================================
                    //draw explosives into hole
                    //======================================
                    if (_ShowExpl)
                    {
                        // Each deck is classified by its explosive's Stemming, Packaged and
                        // Decoupled flags and the deck's own Decoupled flag. Stemming that is
                        // packaged but not decoupled, and loose stemming with the air GRID, match
                        // no branch and get no fill, only the separator lines.
                        for (int INX = 0; INX < loading.NumDecks; INX++)
                        {
                            var Deck = loading.Decks[INX];
                            y1 = GetDepthY(Deck.DeckStart);
                            y2 = GetDepthY(Deck.DeckEnd);


                            //Full hole filling (unpackaged)
                            if (Deck.Explosive.Stemming && !Deck.Explosive.Packaged && Deck.Explosive.GetGRID() != RMLibrary.ExplResource.GRID_AIR)
                            {
                                // Loose stemming fills the full bore, inset one pixel from each
                                // wall and from the deck top so the outline stays visible.
                                using (Brush brush = new SolidBrush(LoadingColourLookup.GetDeckColor(Deck)))
                                {
                                    gr.FillRectangle(brush, _HoleLeft + 1, y1 + 1, holeWidth - 2, (y2 - y1) - 1);
                                }
                            }
                            //Decoupled deck
                            else if (Deck.Explosive.Stemming && Deck.Explosive.Packaged && Deck.Explosive.Decoupled)
                            {
                                // Packaged decoupled stemming is shown only as an 8 pixel high
                                // outlined ellipse at the top of the deck.
                                gr.DrawEllipse(Pens.Black, _HoleLeft + 1, y1 + 1, holeWidth - 3, 8);
                            }
                            // Partial fill decks
                            else if ((!Deck.Explosive.Stemming && Deck.Explosive.Packaged) || (!Deck.Explosive.Stemming && Deck.Explosive.Packaged && Deck.Explosive.Decoupled))
                            {
                                //Partial fill (packaged) (decouple)
                                if (!Deck.Explosive.Stemming && Deck.Explosive.Packaged && (Deck.Explosive.Decoupled || Deck.Decoupled))
                                {
                                    // Packaged product that is decoupled, either by product or by
                                    // deck, is drawn narrower, 4 pixels in from each wall.
                                    using (Brush brsh = new SolidBrush(LoadingColourLookup.GetDeckColor(Deck)))
                                    {
                                        gr.FillRectangle(brsh, _HoleLeft + 4, y1 + 1, holeWidth - 8, (y2 - y1) - 1);
                                    }

                                    // draw white lines every 10 pixels (meters)
                                    for (int y = y1 + 10; y < y2; y += 10)
                                    {
                                        // The cross lines are spaced in pixels, so their count
                                        // depends on the drawn deck height, not on depth units: a
                                        // deck 45 pixels tall gets lines at 10, 20, 30 and 40
                                        // pixels below its top.
                                        gr.DrawLine(Pens.White, _HoleLeft + 4, y, _HoleLeft + holeWidth - 5, y);
                                    }
                                }
                                //partial fill (packaged)
                                else if (!Deck.Explosive.Stemming && Deck.Explosive.Packaged && !Deck.Explosive.Decoupled && !Deck.Decoupled)
                                {
                                    // Packaged product that is not decoupled fills the full bore
                                    // with solid colour.
                                    using (Brush brush = new SolidBrush(LoadingColourLookup.GetDeckColor(Deck)))
                                    {
                                        gr.FillRectangle(brush, _HoleLeft + 1, y1 + 1, holeWidth - 2, (y2 - y1) - 1);
                                    }
                                }
                            }
                            // Decoupled deck (not packaged, diagonal fill)
                            else if (!Deck.Explosive.Stemming && !Deck.Explosive.Packaged && Deck.Explosive.Decoupled)
                            {
                                // Loose decoupled product is hatched in a narrower, outlined
                                // column.
                                using (Brush brush = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(Deck), Color.Transparent))
                                {
                                    gr.FillRectangle(brush, _HoleLeft + 4, y1 + 1, holeWidth - 9, (y2 - y1) - 1);
                                }
                                gr.DrawRectangle(ph, _HoleLeft + 4, y1, holeWidth - 9, y2 - y1);
                            }
                            //Partial fill (not packaged and not decoupled)
                            else if (!Deck.Explosive.Stemming && !Deck.Explosive.Packaged && !Deck.Explosive.Decoupled)
                            {
                                // Loose, fully coupled product is hatched across the full bore.
                                using (Brush brush = new HatchBrush(HatchStyle.ForwardDiagonal, LoadingColourLookup.GetDeckColor(Deck), Color.Transparent))
                                {
                                    gr.FillRectangle(brush, _HoleLeft + 1, y1 + 1, holeWidth - 2, (y2 - y1) - 1);
                                }
                            }

                            //draw a line to break it up
                            gr.DrawLine(ph, _HoleLeft, y2, _HoleRight, y2);

                            //break it up if not the same grade
                            if (INX != loading.NumDecks - 1)
                            {
                                // Between two decks the separator is drawn solid when the product
                                // GRID changes or the next deck is a pillow, otherwise dashed; the
                                // last deck has only the line at its end.
                                var nextDeck = loading.Decks[INX + 1];
                                if ((Deck.Explosive.GetGRID() != nextDeck.Explosive.GetGRID()) || nextDeck.IsPillow)
                                {
                                    gr.DrawLine(ph, _HoleLeft, y2, _HoleRight, y2);
                                }
                                else
                                {
                                    gr.DrawLine(dash, _HoleLeft, y2, _HoleRight, y2);
                                }
                            }

                            // Upline decks get a red line just inside the left wall when the
                            // directly set loading has cord tracing.
                            if (_Loading?.CordTracing != null)
                            {
                                if (Deck.Upline)
                                {
                                    gr.DrawLine(pred, _HoleLeft + 3, y1, _HoleLeft + 3, y2);
                                }
                            }

                            //draw in deck details
                            if (_ExplDataPosition != LoadDiaShowPosition.DontShow)
                            {
                                // Label parts: product abbreviation, weight or stemming length,
                                // min/max constraint, and packaged item count; empty parts are not
                                // drawn.
                                string[] sOut = new string[] { Deck.Explosive.Abbrev, "", "", "" };
                                if (Deck.Explosive.IsDeleted) // ER# 2934 Mark as Inventory Deleted
                                {
                                    sOut[0] += "(" + StrResources.stDeleted + ")";
                                }

                                // For an actual loading, Actual means the deck's weight was not
                                // entered and ActualNameExpl that its product name was; both are
                                // bits of ActualsEnteredForProperties.
                                bool Actual = (loading.LoadingType == HoleLoadingType.Actual && (Deck.ActualsEnteredForProperties & DeckProperties.Weight) == 0);
                                bool ActualNameExpl = (loading.LoadingType == HoleLoadingType.Actual && (Deck.ActualsEnteredForProperties & DeckProperties.NameExpl) != 0);
                                // Text is shown for design loadings, for actual decks with an
                                // entered weight or product name, or whenever inferred values are
                                // requested; otherwise the placeholder is shown.
                                bool bShowInferred = ActualNameExpl || !Actual || ShowInferredValues;
                                if (Deck.Explosive.Stemming)
                                {
                                    // Stemming labels are always shown; on an actual loading they
                                    // count as inferred unless the product name was entered, which
                                    // italicises them when inferred values are shown.
                                    Actual = (loading.LoadingType == HoleLoadingType.Actual && !ActualNameExpl);
                                    bShowInferred = true;

                                    //show the length
                                    if (_Reporting)
                                    {
                                        // Only reports print the stemming length, with the decimal
                                        // count configured for deck lengths in the current unit
                                        // system.
                                        int numDec;
                                        if (UnitsMgr.IsMetric)
                                        {
                                            numDec = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH")).NumDecimal;
                                        }
                                        else
                                        {
                                            numDec = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH")).NumDecimalImperial;
                                        }

                                        sOut[1] = string.Format("{0:F" + numDec.ToString() + "} {1}", UnitsMgr.Convert(Deck.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                                    }
                                }
                                else
                                {
                                    // A deck's weight is labelled in the deck weight unit (kg or lb), as the loading editor labels it.
                                    string sWeight = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                    // Weights take the decimal count configured for deck weights
                                    // in metric or imperial units.
                                    int numDec;
                                    if (UnitsMgr.IsMetric)
                                    {
                                        numDec = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal;
                                    }
                                    else
                                    {
                                        numDec = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial;
                                    }

                                    if (loading.LoadingType != HoleLoadingType.Actual)
                                    {
                                        // Small weights get one more decimal: with one configured
                                        // decimal, a weight of 7.5 prints with two while 12.5
                                        // keeps one. The test is on the stored weight before unit
                                        // conversion.
                                        if (Deck.Weight < 10)
                                        {
                                            numDec++;
                                        }

                                        sWeight = String.Format("{0:F" + numDec.ToString() + "} {1}", UnitsMgr.Convert(Deck.Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight));
                                        if (Deck.Explosive.Packaged)
                                        {
                                            sOut[3] = string.Format("{0} {1}", Deck.RoundedNItems, StrResources.stlcItems);
                                        }
                                    }
                                    else
                                    {
                                        if (Deck.Weight < 10)
                                        {
                                            numDec++;
                                        }

                                        // For an actual loading the weight is printed only when it
                                        // was entered; an inferred weight prints nothing if the
                                        // product name was not entered either, and the placeholder
                                        // if it was.
                                        if (!Actual)
                                        {
                                            sWeight = String.Format("{0:F" + numDec.ToString() + "} {1}", UnitsMgr.Convert(Deck.Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight));
                                            if (Deck.Explosive.Packaged)
                                            {
                                                sOut[3] = string.Format("{0} {1}", Deck.RoundedNItems, StrResources.stlcItems);
                                            }
                                        }
                                        else if (!ActualNameExpl)
                                        {
                                            sWeight = string.Empty;
                                        }
                                        else
                                        {
                                            sWeight = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                        }
                                    }

                                    sOut[1] = sWeight;
                                }

                                //show the constraint
                                double dMinText = UnitsMgr.Convert(Deck.MinLimit, UnitType.Length);

                                // MinLimit uses negative codes: -2 means the deck's own length, -3
                                // the length reduced by MinLimitPC percent, and -1 no minimum,
                                // kept at -1 so it is not listed. Any other value is a length
                                // converted for display.
                                if (Deck.MinLimit == -2)
                                    dMinText = UnitsMgr.Convert(Deck.Length, UnitType.Length);
                                else if (Deck.MinLimit == -3)
                                    dMinText = UnitsMgr.Convert(Deck.Length * (1 - (Deck.MinLimitPC / 100)), UnitType.Length);
                                else if (Deck.MinLimit == -1)
                                    dMinText = -1;

                                string strMin = dMinText.ToString("F1");

                                // Design loadings show the codes symbolically instead: -2 as D, -3
                                // as D- followed by the percentage, -1 as empty. Actual loadings
                                // keep the computed number with one decimal.
                                if (loading.LoadingType == HoleLoadingType.Design)
                                {
                                    if (Deck.MinLimit == -2)
                                        strMin = "D";
                                    else if (Deck.MinLimit == -3)
                                        strMin = "D-" + Deck.MinLimitPC.ToString("F0") + "%";
                                    else if (Deck.MinLimit == -1)
                                        strMin = "";
                                }

                                // Like the minimum, a plain positive MaxLimit is shown with
                                // unit conversion.
                                double dMaxText = UnitsMgr.Convert(Deck.MaxLimit, UnitType.Length);

                                // The maximum codes mirror the minimum, with -3 adding MaxLimitPC
                                // percent to the deck length.
                                if (Deck.MaxLimit == -2)
                                    dMaxText = UnitsMgr.Convert(Deck.Length, UnitType.Length);
                                else if (Deck.MaxLimit == -3)
                                    dMaxText = UnitsMgr.Convert(Deck.Length * (1 + (Deck.MaxLimitPC / 100)), UnitType.Length);
                                else if (Deck.MaxLimit == -1)
                                    dMaxText = -1;

                                string strMax = dMaxText.ToString("F1");

                                if (loading.LoadingType == HoleLoadingType.Design)
                                {
                                    if (Deck.MaxLimit == -2)
                                        strMax = "D";
                                    else if (Deck.MaxLimit == -3)
                                        strMax = "D+" + Deck.MaxLimitPC.ToString("F0") + "%";
                                    else if (Deck.MaxLimit == -1)
                                        strMax = "";
                                }

                                // Only non-negative limits are listed: both give (MinX MaxY), one
                                // gives just that one, and with neither the constraint text stays
                                // empty. For a design deck with MinLimit -2 and MaxLimit -1 the
                                // result is (MinD).
                                if ((dMinText >= 0) && (dMaxText >= 0))
                                {
                                    sOut[2] = string.Format("(Min{0} Max{1})", strMin, strMax);
                                }
                                else if (dMinText >= 0)
                                {
                                    sOut[2] = string.Format("(Min{0})", strMin);
                                }
                                else if (dMaxText >= 0)
                                {
                                    sOut[2] = string.Format("(Max{0})", strMax);
                                }

                                // An automatic limit appends an asterisk, even when no limits were
                                // listed.
                                if (Deck.AutoLimit)
                                {
                                    sOut[2] += "*";
                                }

                                // Two fonts: bold for the product line and plain for secondary
                                // lines, both italic when an inferred actual weight is shown with
                                // inferred values on.
                                using (Font txt = new Font(Font, (Actual && ShowInferredValues ? FontStyle.Italic : FontStyle.Regular) | FontStyle.Bold))
                                {
                                    using (Font txt_it = new Font(Font, (Actual && ShowInferredValues ? FontStyle.Italic : FontStyle.Regular)))
                                    {
                                        // Reports use two lines when a constraint exists, and the
                                        // text block is centred on the deck centre by that many
                                        // lines.
                                        int numTxtLines = _Reporting ? (sOut[2] == "" ? 1 : 2) : 1;

                                        //Explosives name centered
                                        size = gr.MeasureString(sOut[0], txt);
                                        y1 = GetDepthY(Deck.DeckCentre) - Convert.ToInt32(((float)numTxtLines * size.Height) / 2f);
                                        // x1 is where the deck text goes and x2 where the PF
                                        // target goes, on opposite sides of the hole; right-hand
                                        // deck text starts rlWidth past the right wall.
                                        if (_ExplDataPosition == LoadDiaShowPosition.ShowOnLeft)
                                        {
                                            x1 = LeftBoundary + 5;
                                            x2 = _HoleRight + rlWidth;
                                        }
                                        else
                                        {
                                            x2 = LeftBoundary + 5;
                                            x1 = _HoleRight + rlWidth;
                                        }

                                        // Decks no longer than 2% of the hole get no text: in a 20
                                        // m hole, decks up to 0.4 m stay unlabelled.
                                        if (Deck.Length > ((double)loading.Length * 0.02))
                                        {
                                            if (_Reporting)
                                            {
                                                // Reports put name and weight on the first line,
                                                // then the constraint, then the item count, each one
                                                // text line lower.
                                                string sLine1 = bShowInferred ? sOut[0] + " " + sOut[1] : StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                                gr.DrawString(sLine1, txt, Brushes.Black, x1, y1);
                                                if (!string.IsNullOrEmpty(sOut[2]) && bShowInferred)
                                                {
                                                    y1 = y1 + Convert.ToInt32(size.Height);
                                                    gr.DrawString(sOut[2], txt_it, Brushes.Black, x1, y1);
                                                }

                                                // Variable decks adjusted for powder factor also
                                                // print their target PF on the opposite side of the
                                                // hole, level with the current text line.
                                                if ((Deck.PFAdjusted && Deck.Variable) && bShowInferred)
                                                {
                                                    gr.DrawString(string.Format(StrResources.stPFtarget, Deck.TargetPF), txt, Brushes.Black, x2, y1);
                                                }
                                                if (sOut[3] != "")
                                                {
                                                    y1 = y1 + Convert.ToInt32(size.Height);
                                                    gr.DrawString(sOut[3], txt_it, Brushes.Black, x1, y1);
                                                }
                                            }
                                            else
                                            {
                                                // On screen the name, weight and constraint share
                                                // one line; the item count still goes on a second
                                                // line.
                                                string sLine1 = bShowInferred ? string.Format("{0} {1} {2}", sOut[0], sOut[1], sOut[2]) : StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                                // A product failing IsValidCosmos gets a red cross
                                                // after its text and a faint red background, drawn
                                                // before the text so the text stays on top.
                                                if (!Deck.Explosive.IsValidCosmos)
                                                {
                                                    size = gr.MeasureString(sLine1, txt_it);
                                                    Pen p1 = new Pen(Color.Red, 2);
                                                    gr.DrawLine(p1, new PointF(x1 + size.Width, y1 + 2), new PointF(x1 + size.Width + 10, y1 + 12));
                                                    gr.DrawLine(p1, new PointF(x1 + size.Width + 10, y1 + 2), new PointF(x1 + size.Width, y1 + 12));
                                                    Brush backgroundCosmosError = new SolidBrush(Color.FromArgb(31, 255, 0,0));
                                                    gr.FillRectangle(backgroundCosmosError, new RectangleF(x1, y1, size.Width, size.Height));
                                                }
                                                gr.DrawString(sLine1, txt_it, Brushes.Black, x1, y1);

                                                if ((Deck.PFAdjusted && Deck.Variable) && bShowInferred)
                                                {
                                                    gr.DrawString(string.Format(StrResources.stPFtarget, Deck.TargetPF), txt, Brushes.Black, x2, y1);
                                                }
                                                if (sOut[3] != "")
                                                {
                                                    y1 = y1 + Convert.ToInt32(size.Height);
                                                    gr.DrawString(sOut[3], txt_it, Brushes.Black, x1, y1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With explosives hidden, only dotted lines at each inner deck boundary
                        // are drawn; the toe already has its own line.
                        for (int INX = 0; INX < loading.NumDecks - 1; INX++)
                        {
                            y1 = GetDepthY(loading.Decks[INX].DeckEnd);
                            gr.DrawLine(dot, _HoleLeft, y1, _HoleRight, y1);
                        }
                    }

                    //======================================
                    //draw init system into hole
                    //======================================
                    if (_ShowIS)
                    {
                        // y1 is a text cursor that only moves down, so labels never overlap
                        // upward; x1 is the marker position and lastDepth the previous marker's y.
                        int lastDepth = -1;
                        y1 = rect.Top;
                        x1 = _HoleLeft + 2;
                        #region Initiation Points

                        foreach (var initPoint in loading.InitPointsByDepth())
                        {
                            y2 = GetDepthY(initPoint.Depth);
                            // Markers closer than one text height to the previous one are
                            // staggered 4 pixels right and keep the text cursor flowing. A marker
                            // further away resets x1 and starts its labels half a line above
                            // itself unless earlier text reaches lower. With TextHeight 15,
                            // markers at y 200 and 210 are drawn at x and x + 4.
                            if (Math.Abs(y2 - lastDepth) < TextHeight) x1 += 4; else { x1 = _HoleLeft + 2; y1 = Math.Max(y1, y2 - (TextHeight / 2)); }
                            lastDepth = y2;

                            // A point with no primer is a filled circle; one with a primer is a
                            // filled square of primerHeight.
                            if (initPoint.Primer == null)
                            {
                                gr.DrawEllipse(Pens.Black, x1, y2 - 2, primerHeight, primerHeight);
                                gr.FillEllipse(Brushes.Black, x1, y2 - 2, primerHeight, primerHeight);
                            }
                            else
                            {
                                gr.DrawRectangle(Pens.Black, x1, y2 - primerHeight + 1, primerHeight - 1, primerHeight + 1);
                                gr.FillRectangle(Brushes.Black, x1, y2 - primerHeight + 1, primerHeight - 1, primerHeight + 1);
                            }

                            //draw in collapsed lines
                            if ((initPoint.Selector != null) && (initPoint.ISLengthInx < 0) && initPoint.Selector.HasLengths())
                            {
                                // A red cross marks a selector that has lengths but no length
                                // chosen.
                                gr.DrawLine(pred, x1 - 3, y2 - 4, x1 + 5, y2 + 4);
                                gr.DrawLine(pred, x1 - 3, y2 + 4, x1 + 5, y2 - 4);
                            }

                            //CHAIN connection from surface semtex
                            if (initPoint.Selector != null)
                            {
                                // For a cord selector in a deck that is not an upline, and when
                                // the directly set loading has cord tracing, a red line joins this
                                // point to the nearest upline depth when that depth is positive.
                                if (initPoint.Selector.ItemType == RMLibrary.SelectorType.ISPAL_CORD)
                                {
                                    if (_Loading?.CordTracing != null && !loading.Decks[initPoint.DeckInx].Upline)
                                    {
                                        if (initPoint.GetNearestUpline() > 0)
                                        {
                                            gr.DrawLine(pred, _HoleLeft + 3, GetDepthY(initPoint.GetNearestUpline()), _HoleLeft + 3, y2);
                                        }
                                    }
                                }
                            }
                            if (_ISDataPosition != LoadDiaShowPosition.DontShow)
                            {
                                string sBuf;
                                string sFormatNum = UIEditControlsMgr.UINumberFormat("DELAY_TIME");

                                // Labels start at the left text boundary or 20 pixels past the
                                // right wall, and wrap at the hole's left wall or at the
                                // rectangle's right edge.
                                if (_ISDataPosition == LoadDiaShowPosition.ShowOnLeft) x2 = LeftBoundary + 5;
                                else x2 = _HoleRight + 20;
                                int wrapWidth = _ISDataPosition == LoadDiaShowPosition.ShowOnLeft ? _HoleLeft - x2 : rect.Right - x2;

                                if (initPoint.Selector != null)
                                {
                                    string sName = initPoint.Selector.DeviceResource.Abbrev;
                                    if (initPoint.Selector.DeviceResource.IsDeleted) // ER# 2934 Mark as Inventory Deleted
                                    {
                                        sName += "(" + StrResources.stDeleted + ")";
                                    }
                                    // Delay text depends on the device: EBS selectors show the
                                    // programmed time, or (-) when it is undefined; GoldDet
                                    // devices show Nom2, other delay devices Nom1, and devices
                                    // without delay just their name. Selectors with lengths append
                                    // the length used.
                                    if (initPoint.Selector.IsEBS())
                                    {
                                        if (initPoint.ProgramTime != RMLibrary.ISResource.EBS_UNDEF_TIME)
                                            sBuf = string.Format("{0} {1:" + EbsTimeFormat() + "}ms", sName, initPoint.ProgramTime);
                                        else
                                            sBuf = string.Format("{0} (-)ms", sName);
                                    }
                                    else if (initPoint.Selector.IsGoldDet())
                                        sBuf = string.Format("{0} {1:" + sFormatNum + "}ms", sName, initPoint.Selector.DeviceResource.Nom2);
                                    else if (initPoint.Selector.HasDelay())
                                        sBuf = string.Format("{0} {1:" + sFormatNum + "}ms", sName, initPoint.Selector.DeviceResource.Nom1);
                                    else
                                        sBuf = string.Format("{0}", sName);

                                    if (initPoint.Selector.HasLengths())
                                        sBuf += string.Format(" {0:" + sFormatNum + "}{1}", UnitsMgr.Convert(initPoint.Selector.GetLengthUsed(initPoint.ISLengthInx), UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                                }
                                else
                                    sBuf = "";

                                // A non-empty label implies a selector, so the selector checks
                                // below need no null test.
                                if (sBuf != "")
                                {
                                    //draw rectangle if not cosmos compliant
                                    if (!initPoint.Selector.IsValidCosmos() && !initPoint.Selector.IsCordInit())
                                    {
                                        // The first DrawStringWrap call yields the line count that
                                        // sizes the background; because the background then covers
                                        // that text, the text is drawn a second time on top. The
                                        // red cross sits just left of the hole.
                                        DrawStringWrap(gr, Font, Brushes.Black, sBuf, TextHeight, wrapWidth, new PointF(x2, y1), out int noLinesUsed);
                                        Pen p1 = new Pen(Color.Red, 2);
                                        gr.DrawLine(p1, new PointF((_HoleLeft - 12), y1 + 2), new PointF((_HoleLeft - 12 + 10), y1 + 12));
                                        gr.DrawLine(p1, new PointF((_HoleLeft - 12 + 10), y1 + 2), new PointF((_HoleLeft - 12), y1 + 12));

                                        Brush backgroundCosmosError = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                        gr.FillRectangle(backgroundCosmosError, new RectangleF(x2, y1, wrapWidth, TextHeight * noLinesUsed));

                                        DrawStringWrap(gr, Font, Brushes.Black, sBuf, TextHeight, wrapWidth, new PointF(x2, y1), out noLinesUsed);
                                        // Each label advances the cursor by its line count less a
                                        // fifth of a line, and the fifth is given back once at the
                                        // end of the point. With TextHeight 15, a one-line device
                                        // label and a primer line move the cursor 12 + 12 + 3 = 27
                                        // pixels.
                                        y1 += TextHeight * noLinesUsed - (TextHeight / 5);
                                    }
                                    else
                                    {
                                        DrawStringWrap(gr, Font, Brushes.Black, sBuf, TextHeight, wrapWidth, new PointF(x2, y1), out int noLinesUsed);
                                        y1 += TextHeight * noLinesUsed - (TextHeight / 5);
                                    }
                                }

                                // Primers print their pack name and count, flagged like devices
                                // when they fail IsValidCosmos.
                                if (initPoint.Primer != null)
                                {
                                    string w = UnitsMgr.DisplayStrWithUnits(initPoint.Primer.PackWght * initPoint.PrimerCount, UnitType.ProductWeight, UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT"));
                                    string resourceName = initPoint.Primer.PackName;
                                    if (initPoint.Primer.IsDeleted) // ER# 2934 Mark as Inventory Deleted
                                    {
                                        resourceName += "(" + StrResources.stDeleted + ")";
                                    }

                                    sBuf = string.Format("{0} x{1}", resourceName, initPoint.PrimerCount);
                                    //draw rectangle if not cosmos compliant
                                    if (!initPoint.Primer.IsValidCosmos)
                                    {
                                        size = gr.MeasureString(sBuf, Font);
                                        Pen p1 = new Pen(Color.Red, 2);
                                        gr.DrawLine(p1, new PointF(x2 + size.Width, y1 + 2), new PointF(x2 + size.Width + 10, y1 + 12));
                                        gr.DrawLine(p1, new PointF(x2 + size.Width + 10, y1 + 2), new PointF(x2 + size.Width, y1 + 12));
                                        Brush backgroundCosmosError = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                        gr.FillRectangle(backgroundCosmosError, new RectangleF(x2, y1, size.Width, size.Height));
                                    }
                                    gr.DrawString(sBuf, Font, Brushes.Black, x2, y1);
                                    y1 += TextHeight - (TextHeight / 5);
                                }
                                y1 += (TextHeight / 5);
                            }
                        }
                        #endregion
                    }
                    //======================================
                    //draw depths along edges of hole
                    //======================================
                    if (_DepthPosition != LoadDiaShowPosition.DontShow)
                    {
                        // Zero-length decks are left out of the depth labels.
                        IEnumerable<HoleLoadingDeck> decks = loading.Decks.Where(d => d.Length > 0);
                        if (loading.LoadingType == HoleLoadingType.Actual)
                        {
                            using (Font txt_it = new Font(Font, FontStyle.Italic))
                            {
                                bool AssumedMeasuredLength = false;
                                // For an actual loading, the total length counts as assumed when
                                // the hole is a BaseHole without a measured length; it is then
                                // italic, and shows the placeholder unless inferred values are
                                // requested.
                                BaseHole baseHole = _HoleData as BaseHole;
                                if (baseHole != null)
                                {
                                    AssumedMeasuredLength = !baseHole.MeasuredLength.HasValue;
                                }

                                string sBuf = (!AssumedMeasuredLength || ShowInferredValues ) ? UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH")) : StrResources.stInferredValueLoadingChart;
                                sBuf += UnitsMgr.UnitStr(UnitType.Length);
                                Font actualfnt = AssumedMeasuredLength ? txt_it : Font;
                                size = gr.MeasureString(sBuf, actualfnt);
                                y1 = GetDepthY(loading.Length) - (Convert.ToInt32(size.Height) / 2);
                                x1 = _DepthPosition == LoadDiaShowPosition.ShowOnLeft ? _HoleLeft - 4 - Convert.ToInt32(size.Width) : _HoleRight + 4;
                                gr.DrawString(sBuf, actualfnt, Brushes.Black, x1, y1);

                                foreach (var deck in decks)
                                {

                                    // Deck starts are labelled: decks loaded but not measured show
                                    // the placeholder, italic when inferred values are shown;
                                    // decks without an entered horizon are skipped unless inferred
                                    // values are shown, and are then italic; entered starts are
                                    // regular.
                                    if (deck.CosmosLoadedNotMeasured == true)
                                    {
                                        sBuf = StrResources.stInferredValueLoadingChart;
                                        actualfnt = ShowInferredValues ? txt_it : Font;
                                    }
                                    else
                                    {
                                        if ((deck.ActualsEnteredForProperties & DeckProperties.Horizon) == 0 && !_ShowInferredValues)
                                        {
                                            continue;
                                        }
                                        if ((deck.ActualsEnteredForProperties & DeckProperties.Horizon) == 0 && _ShowInferredValues)
                                        {
                                            sBuf = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                                            actualfnt = txt_it;
                                        }
                                        else
                                        {
                                            sBuf = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                                            actualfnt = Font;
                                        }
                                    }

                                    size = gr.MeasureString(sBuf, actualfnt);
                                    y1 = GetDepthY(deck.DeckStart) - (Convert.ToInt32(size.Height) / 2);
                                    if (_DepthPosition == LoadDiaShowPosition.ShowOnLeft)
                                    {
                                        // A label at the collar is pushed out past the collar
                                        // flange, one hole width from the centre, instead of
                                        // sitting beside the wall; the right-hand case does the
                                        // same.
                                        if (deck.DeckStart == 0.0)
                                        {
                                            x1 = _HoleCentre - holeWidth - Convert.ToInt32(size.Width);
                                        }
                                        else
                                        {
                                            x1 = _HoleLeft - 4 - Convert.ToInt32(size.Width);
                                        }
                                    }
                                    else
                                    {
                                        x1 = deck.DeckStart == 0.0 ? _HoleCentre + holeWidth : _HoleRight + 4;
                                    }
                                    gr.DrawString(sBuf, actualfnt, Brushes.Black, x1, y1);
                                }

                            }
                        }
                        else
                        {
                            // Non-actual loadings label each deck's end depth, which includes the
                            // toe.
                            foreach (var deck in decks)
                            {
                                string sBuf = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length).ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                                sBuf += UnitsMgr.UnitStr(UnitType.Length);
                                size = gr.MeasureString(sBuf, Font);
                                y1 = GetDepthY(deck.DeckEnd) - (Convert.ToInt32(size.Height) / 2);
                                x1 = _DepthPosition == LoadDiaShowPosition.ShowOnLeft ? _HoleLeft - 4 - Convert.ToInt32(size.Width) : _HoleRight + 4;
                                gr.DrawString(sBuf, Font, Brushes.Black, x1, y1);
                            }
                        }
                    }
                }

                //======================================
                //Draw RL at depths in hole
                //======================================
                if (_RLPosition != LoadDiaShowPosition.DontShow && _HoleData != null && loading?.LoadingType != HoleLoadingType.Actual)
                {
                    // RLs are drawn only for non-actual loadings with hole data; the deck RLs also
                    // need a non-empty loading.
                    if (!bEmpty)
                    {
                        foreach (var deck in loading.Decks)
                        {
                            y1 = GetDepthY(deck.DeckEnd) - (TextHeight / 2);
                            // Each deck end's RL is the collar RL less the vertical drop, depth
                            // times cos(Angle) with Angle in radians: collar 100, deck end 10 and
                            // angle 0 give 90RL. Variable decks print in red.
                            string sRL = string.Format("{0:" + UIEditControlsMgr.UINumberFormat("HOLE_LENGTH") + "}RL", UnitsMgr.Convert(_HoleData.CollarRL - (deck.DeckEnd * Math.Cos(_HoleData.Angle)), UnitType.Length));
                            size = gr.MeasureString(sRL, Font);
                            if (_RLPosition == LoadDiaShowPosition.ShowOnLeft)
                                x1 = _HoleLeft - 4 - Convert.ToInt32(size.Width);
                            else
                                x1 = _HoleRight + 4;
                            gr.DrawString(sRL, Font, deck.Variable ? Brushes.Red : Brushes.Black, x1, y1);
                        }
                    }

                    //draw collar hole
                    y1 = GetDepthY(0) - (TextHeight / 2);
                    // The collar RL sits another half hole width further out than the deck RLs,
                    // beside the collar flange.
                    string sBuf = string.Format("{0:" + UIEditControlsMgr.UINumberFormat("HOLE_LENGTH") + "}RL", UnitsMgr.Convert(_HoleData.CollarRL, UnitType.Length));
                    size = gr.MeasureString(sBuf, Font);
                    if (_RLPosition == LoadDiaShowPosition.ShowOnLeft)
                        x1 = _HoleLeft - (holeWidth / 2) - 4 - Convert.ToInt32(size.Width);
                    else
                        x1 = _HoleRight + (holeWidth / 2) + 4;
                    gr.DrawString(sBuf, Font, Brushes.Black, x1, y1);
                }

                //======================================
                //Draw Intercepts along the left and right hand military rulers
                //======================================
                double maxLen = (double)(loading?.Length ?? 0);

                // A positive ExternalLength replaces the loading length as the extent of the
                // strata bar and ruler.
                if (_ExtLength > 0)
                {
                    maxLen = _ExtLength;
                }


                //Intercepts left hand side
                if (_InterceptPosition == LoadDiaShowPosition.ShowOnLeft)
                {
                    double prevInt = 0, HorizonStart = 0;
                    int numHorizons = 0;

                    if (_HoleData != null)
                    {
                        // With hole data, each of the MAX_STRATA intercepts between 0 and maxLen
                        // gets a blue label at the left edge, and the band above it is coloured by
                        // stratum index.
                        for (int INX = 0; INX < CDDefinitions.MAX_STRATA; INX++)
                        {
                            double strataEnd = _HoleData.GetIntercept(INX + 1);
                            if (strataEnd >= 0 && strataEnd <= maxLen)
                            {
                                // Label text is the converted depth, then the stratum letter (A
                                // for index 0, B for 1, and so on), an asterisk when flagged, and
                                // a closing >.
                                string interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", (char)(Convert.ToInt32('A') + INX), UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[INX] ? "*" : "") : ""));
                                // A configured intercept name shorter than 10 characters replaces
                                // the letter.
                                if (BlastContext.Context.SPDefaultValues.InterceptNames[INX].Length < 10)
                                    interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", BlastContext.Context.SPDefaultValues.InterceptNames[INX], UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[INX] ? "*" : "") : ""));
                                gr.DrawString(interceptText, Font, Brushes.Blue, rect.Left + 11, GetDepthY(strataEnd) - (TextHeight / 2));
                            }

                            // Same ordering rule as the shading above: a shallower intercept keeps
                            // the previous HorizonStart and draws no band.
                            if (strataEnd >= prevInt)
                            {
                                HorizonStart = strataEnd;
                            }

                            //draw the line colour in
                            if ((prevInt < maxLen) && (HorizonStart > 0))
                            {
                                strataEnd = HorizonStart;
                                if (strataEnd > maxLen)
                                {
                                    strataEnd = maxLen;
                                }

                                x1 = rect.Left + 2;
                                y1 = GetDepthY(prevInt);
                                y2 = GetDepthY(strataEnd);
                                // The band is 10 pixels wide at rect.Left + 2, coloured from
                                // StrataColors or alternately silver for even and black for odd
                                // indexes.
                                if (_StrataColors != null)
                                {
                                    gr.FillRectangle(new SolidBrush(_StrataColors[INX]), x1, y1, 10, (y2 - y1));
                                }
                                else if (INX % 2 == 0)
                                {
                                    gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                                }
                                else
                                {
                                    gr.FillRectangle(Brushes.Black, x1, y1, 10, (y2 - y1));
                                }
                            }
                            prevInt = HorizonStart;
                        }
                        // Records that all strata were walked, which decides the parity of the
                        // fallback colour for the tail below.
                        numHorizons = CDDefinitions.MAX_STRATA;
                    }
                    else if (loading != null)
                    {
                        //Draw intercept for each decks that initialised the strata.
                        for (int INX = 0; INX < loading.Decks.Count; INX++)
                        {
                            // Without hole data, decks with a positive Strata (numbered from 1)
                            // mark where a stratum begins. The band from the previous start to
                            // this deck uses index Strata - 1, and parity is flipped to match, so
                            // odd Strata values are silver.
                            var deck = loading.Decks[INX];
                            if (deck.Strata > 0)
                            {
                                numHorizons = deck.Strata;
                                double strataEnd = deck.DeckStart;
                                if (strataEnd >= 0 && strataEnd <= maxLen)
                                {
                                    string interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", (char)(Convert.ToInt32('A') + (int)deck.Strata - 1), UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[deck.Strata - 1] ? "*" : "") : ""));
                                    if (BlastContext.Context.SPDefaultValues.InterceptNames[deck.Strata - 1].Length < 10)
                                        interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", BlastContext.Context.SPDefaultValues.InterceptNames[deck.Strata - 1], UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[deck.Strata - 1] ? "*" : "") : ""));
                                    gr.DrawString(interceptText, Font, Brushes.Blue, rect.Left + 11, GetDepthY(strataEnd) - (TextHeight / 2));
                                }
                                if (strataEnd >= prevInt)
                                {
                                    HorizonStart = strataEnd;
                                }

                                //draw the line colour in
                                if ((prevInt < maxLen) && (HorizonStart > 0))
                                {
                                    strataEnd = HorizonStart;
                                    if (strataEnd > maxLen)
                                    {
                                        strataEnd = maxLen;
                                    }

                                    x1 = rect.Left + 2;
                                    y1 = GetDepthY(prevInt);
                                    y2 = GetDepthY(strataEnd);
                                    if (_StrataColors != null)
                                    {
                                        gr.FillRectangle(new SolidBrush(_StrataColors[deck.Strata - 1]), x1, y1, 10, (y2 - y1));
                                    }
                                    else if (deck.Strata % 2 == 1)
                                    {
                                        gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                                    }
                                    else
                                    {
                                        gr.FillRectangle(Brushes.Black, x1, y1, 10, (y2 - y1));
                                    }
                                }
                                prevInt = HorizonStart;
                            }
                        }

                        //Last strata extends to the end of the hole
                        x1 = rect.Left + 2;
                        // The remainder down to maxLen takes the colour after the last stratum
                        // seen, index numHorizons, or MAX_HORIZONS - 1 when none was seen. prevInt
                        // is then set to maxLen so the general tail fill below is skipped.
                        y1 = GetDepthY(prevInt);
                        y2 = GetDepthY(maxLen);
                        if (_StrataColors != null)
                        {
                            if (numHorizons == 0)
                            {
                                gr.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), x1, y1, 10, (y2 - y1));
                            }
                            else
                            {
                                gr.FillRectangle(new SolidBrush(_StrataColors[numHorizons]), x1, y1, 10, (y2 - y1));
                            }
                        }
                        else if (numHorizons % 2 == 0)
                        {
                            gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                        }
                        else
                        {
                            gr.FillRectangle(Brushes.Black, x1, y1, 10, (y2 - y1));
                        }
                        prevInt = maxLen;
                    }

                    // When the walk above stopped short of maxLen, the rest of the bar gets the
                    // MAX_HORIZONS - 1 colour or a parity colour from numHorizons.
                    if (prevInt < maxLen)
                    {
                        x1 = rect.Left + 2;
                        y1 = GetDepthY(prevInt);
                        y2 = GetDepthY(maxLen);
                        if (_StrataColors != null)
                        {
                            gr.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), x1, y1, 10, (y2 - y1));
                        }
                        else if (numHorizons % 2 == 0)
                        {
                            gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                        }
                        else
                        {
                            gr.FillRectangle(Brushes.Black, x1, y1, 10, (y2 - y1));
                        }
                    }

                    //military ruler marks
                    for (double INX = 1; INX < maxLen; INX++)
                    {
                        // Ruler ticks fall at every whole depth unit from 1 up to maxLen, in
                        // loading units, drawn white over the band: multiples of 10 start at x +
                        // 2, multiples of 5 at x + 5, the rest at x + 8, all ending at x + 12.
                        // Depth 15 gets a medium tick, 20 a long one.
                        if (Convert.ToInt32(Math.Round(INX / 10.0 * 10.0)) % 10 == 0)
                            x1 = rect.Left + 2;
                        else if (Convert.ToInt32(Math.Round(INX / 10.0 * 10.0)) % 10 == 5)
                            x1 = rect.Left + 5;
                        else
                            x1 = rect.Left + 8;

                        x2 = rect.Left + 12;
                        y1 = GetDepthY(INX); y2 = GetDepthY(INX);
                        gr.DrawLine(pf, x1, y1, x2, y2);
                    }



                }

                //intercepts right hand side
                if (_InterceptPosition == LoadDiaShowPosition.ShowOnRight && _HoleData != null)
                {
                    double prevInt = 0, HorizonStart = 0;

                    // Right-hand intercepts mirror the left-hand hole-data path, with labels
                    // priLegendWidth + 5 pixels in from the right edge and the band at rect.Right
                    // - 15.
                    for (int INX = 0; INX < CDDefinitions.MAX_STRATA; INX++)
                    {
                        double strataEnd = _HoleData.GetIntercept(INX + 1);
                        if (strataEnd >= 0 && strataEnd <= maxLen)
                        {
                            string interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", (char)(Convert.ToInt32('A') + INX), UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[INX] ? "*" : "") : ""));
                            if (BlastContext.Context.SPDefaultValues.InterceptNames[INX].Length < 10)
                                interceptText = string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", BlastContext.Context.SPDefaultValues.InterceptNames[INX], UnitsMgr.Convert(strataEnd, UnitType.Length), (_StrataStar != null ? (_StrataStar[INX] ? "*" : "") : ""));
                            gr.DrawString(interceptText, Font, Brushes.Blue, rect.Right - priLegendWidth - 5, GetDepthY(strataEnd) - (TextHeight / 2));
                        }

                        if (strataEnd >= prevInt)
                        {
                            HorizonStart = strataEnd;
                        }

                        //draw the line colour in
                        if ((prevInt < maxLen) && (HorizonStart > 0))
                        {
                            strataEnd = HorizonStart;
                            if (strataEnd > maxLen)
                            {
                                strataEnd = maxLen;
                            }

                            x1 = rect.Right - 15;
                            y1 = GetDepthY(prevInt);
                            y2 = GetDepthY(strataEnd);
                            if (_StrataColors != null)
                            {
                                gr.FillRectangle(new SolidBrush(_StrataColors[INX]), x1, y1, 10, (y2 - y1));
                            }
                            else if (INX % 2 == 0)
                            {
                                gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                            }
                            else
                            {
                                gr.FillRectangle(Brushes.Black, x1, y1, 10, (y2 - y1));
                            }
                        }
                        prevInt = HorizonStart;
                    }

                    // If no positive intercept was accepted, the whole ruler is one band in the
                    // MAX_HORIZONS - 1 colour, or silver.
                    if (HorizonStart == 0)
                    {
                        x1 = rect.Right - 15;
                        y1 = GetDepthY(0);
                        y2 = GetDepthY(maxLen);
                        if (_StrataColors != null)
                        {
                            gr.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), x1, y1, 10, (y2 - y1));
                        }
                        else
                        {
                            gr.FillRectangle(Brushes.Silver, x1, y1, 10, (y2 - y1));
                        }
                    }

                    for (double INX = 1; INX < maxLen; INX++)
                    {
                        x1 = rect.Right - 15;
                        // Ticks start at the band's left side and reach 10, 6 or 3 pixels into it
                        // for multiples of 10, multiples of 5 and other depths.
                        if (Convert.ToInt32(Math.Round(INX / 10.0 * 10.0)) % 10 == 0)
                            x2 = rect.Right - 5;
                        else if (Convert.ToInt32(Math.Round(INX / 10.0 * 10.0)) % 10 == 5)
                            x2 = rect.Right - 9;
                        else
                            x2 = rect.Right - 12;
                        y1 = GetDepthY(INX); y2 = GetDepthY(INX);
                        gr.DrawLine(pf, x1, y1, x2, y2);
                    }
                }

                //======================================
                //draw actual misfire message
                //======================================
                if (_HoleData?.IsPotentialMisfire == true)
                {
                    // A potential misfire on the hole data adds an italic red notice 10 pixels in
                    // from the top right, placed by the control's Width rather than by rect.
                    Font MM_fnt = new Font(Font, FontStyle.Italic);
                    SizeF strSize;

                    strSize = gr.MeasureString(StrResources.stPotentialMisfire, MM_fnt);
                    gr.DrawString(StrResources.stPotentialMisfire, MM_fnt, Brushes.Red, Width - strSize.Width - 10, 10);
                    MM_fnt.Dispose();
                }
            }
            finally
            {
                // Only objects created in Draw are disposed; stock pens and brushes are shared.
                boldFont.Dispose();
                br1.Dispose();
                p.Dispose();
                prw.Dispose();
                pred.Dispose();
                dash.Dispose();
                dot.Dispose();

                // Restores the hint on the caller's Graphics, which may be used again after Draw
                // returns.
                gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            }
        }

        #region WrapText
        /// <summary>
        /// Draws s at point, wrapping within widthLimit, and reports how many TextHeight lines it
        /// occupies so the caller can advance its cursor. A zero width draws nothing and reports 0
        /// lines.
        /// </summary>
        private void DrawStringWrap(Graphics gr, Font font, Brush br, string s, int TextHeight, int widthLimit, PointF point, out int numLines)
        {
            if (widthLimit == 0)
            {
                numLines = 0;
                return;
            }
            SizeF strSize = gr.MeasureString(s, font);
            if (strSize.Width <= widthLimit)
            {
                gr.DrawString(s, font, br, point);
                numLines = 1;
            }
            else
            {
                // The line count is estimated from the unwrapped width: 250 pixels in a 100 pixel
                // limit gives 250 / 100 + 1 = 3 lines. GDI+ does the actual wrapping inside a
                // rectangle of that height and clips text beyond it.
                int NumLines = (int)strSize.Width / widthLimit + 1;
                gr.DrawString(s, font, br, new RectangleF(point, new SizeF(widthLimit, NumLines * TextHeight)));
                numLines = NumLines;
            }
        }
        #endregion





        /// <summary>
        /// Explicit interface member that forwards to Control.Size, so setting it through
        /// ILoadingChart resizes the control and triggers OnResize.
        /// </summary>
        Size ILoadingChart.Size
        {
            get
            {
                return Size;
            }

            set
            {
                Size = value;
            }
        }
        #endregion
    }
}
