/*
 * Paints a vertical cross-section of one blast hole's loading on a WinForms panel. It draws
 * background shading by horizon, a water band and wet-side lines, the hole walls, and deck fills
 * with product and limit text. It also draws initiation point markers and labels, deck end depths,
 * a coloured strata strip and depth ticks along the left edge. Input arrives through the Loading
 * setter or SetHoleData, and GetLoading later returns either the stored loading or the hole data's
 * design or actual loading, according to IsActual. Draw lays out each frame and writes the hole
 * geometry into the _Hole* fields, which GetDepthY reads to turn depths into pixel rows. OnPaint,
 * the clipboard copy and the metafile export all go through Draw, while the static image helpers
 * render through a separate LoadingChart instance.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.WinForms;
using QuateLio;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Controls
{
    /// <summary>
    /// The panel keeps all chart state in the private fields below and reads it only when painting.
    /// None of the property setters calls Invalidate, so after changing data the caller has to
    /// refresh the control to see the change.
    /// </summary>
    public class SimpleLoadingChart : System.Windows.Forms.Panel, ILoadingChart
    {
        #region Private Members

        /// <summary>
        /// When this is non-null, GetLoading ignores _Loading and takes DesignLoading or
        /// ActualLoading from it. The water values and strata intercepts in Draw also come from it
        /// rather than from the stored fields.
        /// </summary>
        IBlastHoleData _HoleData;
        /// <summary>
        /// Alternative source of strata intercepts, which Draw prefers over _HoleData. SetHoleData
        /// resets it to null, so HoleStrata has to be assigned after SetHoleData, not before.
        /// </summary>
        IBlastHoleData _HoleStrataLoading;
        /// <summary>
        /// The loading that is drawn when no hole data is set. Draw also reads it directly for the
        /// cord tracing test and for the deck-based strata strip.
        /// </summary>
        HoleLoading _Loading;
        IEnumerable<IActualInitiatorClass> _ActualInitiators;

        /// <summary>
        /// When true, inferred actual values are printed in italics instead of being replaced by
        /// the inferred-value placeholder text.
        /// </summary>
        bool _ShowInferredValues = false;           // toggle whether inferred values should be displayed
        /// <summary>
        /// Selects the larger layout constants in Draw, for example a hole width of 100 instead of
        /// 20. Assign always sets it.
        /// </summary>
        private bool _Printing = false;
        /// <summary>
        /// Overrides leftMargin to 40 and spacing to 80. It also switches deck text to the
        /// multi-line layout, which skips decks no longer than 2% of the hole length.
        /// </summary>
        private bool _Reporting = false;
        /// <summary>
        /// Only consulted when _HoleData is set; it chooses ActualLoading over DesignLoading.
        /// </summary>
        private bool _IsActual = false;
        /// <summary>
        /// One-based horizon number, where 0 turns off horizon shading. Every horizon except the
        /// selected one is shaded, and MAX_STRATA + 1 stands for the part of the hole below the
        /// last intercept.
        /// </summary>
        private int _SelectedHorizon = 0;
        /// <summary>
        /// The water values are used by Draw only when _HoleData is null. SetLoading zeroes them
        /// and then refills them from an ISnapshot.
        /// </summary>
        private double _WaterAmt = 0;
        private double _WaterStart = 0;
        private bool _WaterConflict = false;
        /// <summary>
        /// The hole geometry is recomputed at the start of every Draw. GetDepthY reads _HoleTop and
        /// _HoleBot, so depth rows come from whichever frame was laid out last.
        /// </summary>
        private int _HoleCentre;
        private int _HoleTop;
        private int _HoleBot;
        private int _HoleLeft;
        private int _HoleRight;
        /// <summary>
        /// Always true, so initiation points are drawn on every non-empty hole.
        /// </summary>
        private bool _ShowIS => true;
        /// <summary>
        /// Indexed by stratum number in the intercept branch, by Strata + FirstIntercept in the
        /// deck branch, and by MAX_HORIZONS - 1 or finalStrataUpper for the tail. The list needs an
        /// entry at each index used. When it is null, the strip alternates between Silver and
        /// Black.
        /// </summary>
        private List<Color> _StrataColors;
        /// <summary>
        /// A true entry appends "*" to that stratum's label. The list is indexed by stratum number
        /// minus one, so it needs an entry at every index used.
        /// </summary>
        private List<bool> _StrataStars;
        private Color BACKGROUND_COLOR = Color.Wheat;
        private bool _ShowHoleID = true;
        private bool _ShowExpl = true;
        private bool _ShowWater = true;
        private bool _ShowGrade = true;
        /// <summary>
        /// Besides gating the diameter label, this flag lifts _HoleBot by one text height to make
        /// room for that label below the hole.
        /// </summary>
        private bool _ShowDiam = true;
        /// <summary>
        /// When non-empty, the caption is drawn in bold, centred over the hole on the top margin
        /// row.
        /// </summary>
        private string _Caption = string.Empty;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Turns on user painting with double buffering, except in a Terminal Server session, where
        /// the default painting is kept.
        /// </summary>
        public SimpleLoadingChart()
        {
            _Loading = null;
            _HoleData = null;
            _HoleStrataLoading = null;
            // If not in Terminal Server session, 
            // we want smooth-drawing controls.
            if (!SystemInformation.TerminalServerSession)
            {
                // AllPaintingInWmPaint skips the separate background erase. Draw compensates by
                // filling the whole rectangle with BackColor before anything else.
                SetStyle(
                    ControlStyles.UserPaint | 
                    ControlStyles.AllPaintingInWmPaint | 
                    ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        /// <summary>
        /// Designer constructor. In design mode it returns straight away, so the control is not
        /// added to the container and no paint styles are set.
        /// </summary>
        public SimpleLoadingChart(IContainer container)
        {
            if (this.DesignMode)
                return;

            _Loading = null;
            _HoleData = null;
            _HoleStrataLoading = null;
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            // If not in Terminal Server session, 
            // we want smooth-drawing controls.
            if (!SystemInformation.TerminalServerSession)
            {
                SetStyle(
                    ControlStyles.UserPaint | 
                    ControlStyles.AllPaintingInWmPaint | 
                    ControlStyles.OptimizedDoubleBuffer, true);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Drawn in bold above the hole when non-empty.
        /// </summary>
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        /// <summary>
        /// Only has an effect while hole data is set; see GetLoading.
        /// </summary>
        [DefaultValue(false)]
        public bool IsActual
        {
            get { return _IsActual; }
            set { _IsActual = value; }
        }

        [DefaultValue(true)]
        public bool ShowWater
        {
            get { return _ShowWater; }
            set { _ShowWater = value; }
        }

        [Browsable(false)]
        public bool ShowInferred
        {
            get { return _ShowInferredValues; }
            set { _ShowInferredValues = value; }
        }

        /// <summary>
        /// The getter returns the resolved loading, which can come from hole data rather than the
        /// object that was assigned. The setter accepts several input types through SetLoading.
        /// </summary>
        [Browsable(false)]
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

        [Browsable(false)]
        public bool Printing
        {
            get { return _Printing; }
            set { _Printing = value; }
        }

        [Browsable(false)]
        public bool Reporting
        {
            get { return _Reporting; }
            set { _Reporting = value; }
        }

        [Browsable(false)]
        public int SelectedHorizon
        {
            get { return _SelectedHorizon; }
            set { _SelectedHorizon = value; }
        }

        /// <summary>
        /// Ignored whenever hole data is present. Assigning Loading resets it to 0 unless the new
        /// object is an ISnapshot.
        /// </summary>
        [Browsable(true)]
        public double WaterAmt
        {
            get { return _WaterAmt; }
            set { _WaterAmt = value; }
        }
        [Browsable(true)]
        public double WaterStart
        {
            get { return _WaterStart; }
            set { _WaterStart = value; }
        }

        [Browsable(true)]
        public bool WaterConflict
        {
            get { return _WaterConflict; }
            set { _WaterConflict = value; }
        }

        [Browsable(false)]
        public string HoleID { get; set; }

        [Browsable(true)]
        public IEnumerable<IActualInitiatorClass> ActualInitiators
        {
            get { return _ActualInitiators; }
            set { _ActualInitiators = value; }
        }

        /// <summary>
        /// Write-only. It must be assigned before painting to take effect.
        /// </summary>
        public List<Color> StrataColors
        {
            set { _StrataColors = value; }
        }

        public List<bool> StrataStars
        {
            set { _StrataStars = value; }
        }
        /// <summary>
        /// Set this after SetHoleData, because SetHoleData clears it.
        /// </summary>
        public IBlastHoleData HoleStrata
        {
            get { return _HoleStrataLoading; }
            set { _HoleStrataLoading = value; }
        }

        #endregion Public Properties

        #region Eye Candy

        /// <summary>
        /// Event delegate for after paint of explosive bricks.
        /// </summary>
        [NonSerialized]
        public EVLibrary.AfterBrickPaint _AfterBrickPaint;

        #endregion Eye Candy

        #region Public Functions

        /// <summary>
        /// With no hole data it returns _Loading, which may be null. Otherwise it returns the hole
        /// data's design or actual loading, chosen by _IsActual.
        /// </summary>
        private HoleLoading GetLoading()
        {
            if (_HoleData == null)
                return _Loading;

            if (!_IsActual)
                return _HoleData?.DesignLoading;

            return _HoleData?.ActualLoading;
        }

        /// <summary>
        /// Resets the water fields and the loading, then tries each input type in turn:
        /// HoleLoading, IHoleLoading (its Loading), and ISnapshot (its Loading plus water values).
        /// A later match overwrites an earlier one. A null input, or an unrecognised type, leaves
        /// everything cleared.
        /// </summary>
        private void SetLoading(object loading)
        {
            _WaterAmt = 0;
            _WaterStart = 0;
            _WaterConflict = false;
            _Loading = null;

            var hLoading = loading as HoleLoading;
            if (hLoading != null)
                _Loading = hLoading;

            var hl = loading as IHoleLoading;
            if (hl != null) _Loading = hl.Loading;

            var snapshot = loading as ISnapshot;
            if (snapshot != null)
            {
                _Loading = snapshot.Loading;
                _WaterAmt = snapshot.AmtWater.GetValueOrDefault();
                _WaterStart = snapshot.WaterStart;
                _WaterConflict = snapshot.WaterConflict;
            }
            // Any object that is also an IBlastHoleData becomes the hole data, which makes
            // GetLoading ignore _Loading. Any other object clears the hole data.
            _HoleData = loading as IBlastHoleData;
        }

        /// <summary>
        /// Hole data replaces the stored loading outright. Anything else goes through SetLoading.
        /// Water fields are not reset in the first branch, but Draw reads them only when _HoleData
        /// is null. The strata override is cleared in both cases.
        /// </summary>
        public void SetHoleData(object data)
        { 
            var holeD = data as IBlastHoleData;
            if (holeD != null)
            {
                _Loading = null;
                _HoleData = holeD;
            }
            else
            {
                SetLoading(data);
            }
            _HoleStrataLoading = null;
        }

        /// <summary>
        /// Linear map from depth onto the rows between _HoleTop and _HoleBot. For example, with
        /// length 10, top 20 and bottom 420, depth 2.5 maps to 2.5 / 10 × 400 + 20 = 120. A missing
        /// or zero length returns _HoleTop. Depths beyond the length land below _HoleBot.
        /// </summary>
        private int GetDepthY(double depth)
        {
            double length = GetLoading()?.Length ?? 0;
            if (length > 0)
                return Convert.ToInt32((depth / length) * Convert.ToDouble(_HoleBot - _HoleTop)) + _HoleTop; 
            return _HoleTop;
        }

        #endregion

        /// <summary>
        /// Refresh the graphics
        /// </summary>
        /// <param name="eventargs">
        /// Event arguments</param>
        protected override void OnResize(EventArgs eventargs)
        {
            // The layout depends on client size, so a resize forces a full repaint.
            base.OnResize(eventargs);

            //create new image
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn without a loading; Draw relies on this check having been made.
            if (DesignMode || Loading == null)
                return;

            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>
        /// Renders a loading into a new bitmap of the given size through a LoadingChart. It uses
        /// horizon colours from the shared context, a white background, the reporting layout and
        /// the given font size. The caller owns the returned bitmap.
        /// </summary>
        public static Bitmap GetImageUserPrefs(IHoleLoading loading, int width, int height, float fontSize)
        {
            Bitmap bm = new Bitmap(width, height);
            using (Graphics gr = Graphics.FromImage(bm))
            {
                LoadingChart loadingChart = new LoadingChart();
                loadingChart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
                loadingChart.BackColor = Color.White;
                loadingChart.Loading = loading;
                loadingChart.Reporting = true;
                loadingChart.Font = new Font(loadingChart.Font.FontFamily, fontSize);
                loadingChart.Draw(gr, new Rectangle(0, 0, bm.Width, bm.Height));
            }
            return bm;
        }

        /// <summary>
        /// Same as GetImageUserPrefs, but with default strata colours and ShowActual turned off.
        /// </summary>
        public static Bitmap GetImage(IHoleLoading loading, LoadingChartPrefs chartPrefs, int width, int height, float fontSize)
        {
            Bitmap bm = new Bitmap(width, height);
            using (Graphics gr = Graphics.FromImage(bm))
            {
                LoadingChart loadingChart = new LoadingChart();
                loadingChart.BackColor = Color.White;
                loadingChart.Loading = loading;
                loadingChart.ShowActual = false;
                loadingChart.Reporting = true;
                loadingChart.Font = new Font(loadingChart.Font.FontFamily, fontSize);
                loadingChart.Draw(gr, new Rectangle(0, 0, bm.Width, bm.Height));
            }
            return bm;
        }
        /// <summary>
        /// Draws the chart at its current client size into a bitmap and puts that bitmap on the
        /// clipboard. It does nothing when there is no loading.
        /// </summary>
        public void CopyToClipboard()
        {
            if (Loading == null)
                return;
            Bitmap bm = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            using (Graphics gr = Graphics.FromImage(bm))
            {
                Draw(gr, new Rectangle(0,0,bm.Width, bm.Height));
                Clipboard.SetImage(bm);
            }
        }

        /// <summary>
        /// Places an enhanced metafile of the chart on the clipboard, using this control's window
        /// handle.
        /// </summary>
        public void CopyMetafileToClipboard()
        {
            if (Loading == null)
                return;
            Metafile mf = GetMetafile();
            Calnoza.Utils.ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, mf);
        }
        /// <summary>
        /// Records the chart as a vector metafile in memory, with the control's screen device
        /// context as the reference.
        /// </summary>
        private Metafile GetMetafile()
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            Graphics gr = this.CreateGraphics();
            IntPtr ptrDC = gr.GetHdc();
            // The reference device context fixes the metafile's resolution. It is released before
            // any drawing into the metafile starts.
            Metafile mf = new Metafile(memoryStream, ptrDC);
            gr.ReleaseHdc();
            gr.Dispose();

            // GDI+ completes the metafile recording when this Graphics is disposed, so the using
            // block has to end before the metafile is returned.
            using (Graphics mfgr = Graphics.FromImage(mf))
            {
                Draw(mfgr, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height));
            }
            return mf;
        }

        /// <summary>
        /// True only when design data exists and it allows sub-millisecond timing.
        /// </summary>
        private bool AllowSubMsTiming()
        {
            return (BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData.AllowSubMSTiming);
        }

        /// <summary>
        /// Chooses the number format key used for EBS program times, according to AllowSubMsTiming.
        /// </summary>
        private string EbsTimeFormat()
        {
            return (AllowSubMsTiming() ? UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND") :
                UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME"));
        }

        #region Drawing

        /// <summary>
        /// Renders the whole chart into rect in a fixed order, with later layers painting over
        /// earlier ones. The order is: background, horizon shading, water, caption, diameter,
        /// grade, walls, decks and their text, initiation points, depth labels, strata strip, then
        /// ticks. Every caller in this class checks that Loading is non-null first. Pens, brushes
        /// and fonts created here are released in the finally block.
        /// </summary>
        public void Draw(Graphics gr, Rectangle rect)
        {
            // Used to define locations on the screen.
            int headMargin = _Printing ? 350 : 70;      // distance from left/top to where drawing starts. 
            // leftMargin doubles as the hole width, since _HoleLeft and _HoleRight sit half of it
            // either side of the centre, and as the top margin.
            int leftMargin = _Printing ? 100 : 20;      // width of hole centre
            int lineWidth = _Printing ? 1000 : 300;     // maximum width of borehole
            int squareSize = _Printing ? 60 : 12;       // size of hole diameter marker
            int grainSize = _Printing ? 20 : 4;         // 1/2 size of IS square
            int spacing = _Printing ? 100 : 10;         // space between labels
            // The reporting overrides apply on top of whichever printing or display values were
            // chosen above.
            if (_Reporting)
            {
                leftMargin = 40;
                spacing = 80;
            }

            // Used to draw.
            Pen boreholePen = new Pen(Color.Black, 2);  // borehole outline
            // Red pen shared by the upline markers, the cord lines and the linking-cord crosses.
            Pen alertPen = new Pen(Color.Red, 2);       // pen for seal failure alerts
            Pen waterPen = new Pen(Color.LightSteelBlue, 3); // water level marker

            // The stock Pens and Brushes objects are shared across the process and must not be
            // disposed, which is why the finally block releases only objects created here.
            Pen thinBlackPen = Pens.Black;              // deck outlines
            Pen thinWhitePen = Pens.White;              // decoupled air fill
            Brush waterBrush = Brushes.LightSteelBlue;  // overlay for below water level
            Brush stemHeightBrush = Brushes.MistyRose;  // overlay for above loading height
            Brush plainBrush = new SolidBrush(BackColor);  // blank space overlay
            Pen gradePen = new Pen(Color.Black);        // grade line
            gradePen.DashStyle = DashStyle.Dot;
            Pen underlinePen = new Pen(Color.Black);    // underline measured text
            underlinePen.DashStyle = DashStyle.Dash;
            // Used for the caption, the inconsistency warning and the PF target text.
            Font boldFont = new Font(this.Font, System.Drawing.FontStyle.Bold);  // noticeably larger

            // The Graphics may belong to a paint event, so the finally block restores
            // SystemDefault afterwards.
            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            try
            {
                // draw background colour for entire chart
                gr.FillRectangle(plainBrush, rect);

                // calc header left and right margin after drawing length text
                // put header in middle of remaining space
                SizeF tsiz = gr.MeasureString("XXX", this.Font);
                // The height of one line in the control font. It drives label spacing and the
                // vertical centring of labels.
                int textHeight = Convert.ToInt32(tsiz.Height);
                int leftHdrPoint = rect.Left;

                int rightHdrMargin = leftMargin / 2;
                int leftHdrMargin = leftMargin / 4;
                // For example, in display mode with a rect width of 400: (400 − 40 − 24) / 2 =
                // 168, which is below the lineWidth cap of 300.
                int rightHdrPoint = Math.Min(lineWidth, (rect.Width - (leftMargin * 2) - (squareSize * 2)) / 2);
                rightHdrMargin += headMargin;
                leftHdrPoint = rect.Left + headMargin;
                rightHdrPoint -= headMargin;
                // Continuing the example: rightHdrPoint becomes 168 − 70 = 98, and rightHdrMargin
                // becomes 10 + 70 + 98 = 178.
                rightHdrMargin += rightHdrPoint;
                if (rightHdrMargin < rightHdrPoint)
                    rightHdrMargin += squareSize;
                leftHdrMargin += rightHdrPoint;

                // Continuing the example, the hole centre is rect.Left + 178 + 20 = 198, and
                // leftHdrPoint, rect.Left + 70, marks the start of the area used for PF target
                // text.
                _HoleCentre = rect.Left + rightHdrMargin + leftMargin;
                _HoleTop = rect.Top + leftMargin;

                HoleLoading loading = GetLoading(); 
                // A null or zero-length loading counts as empty. Most sections below are then
                // skipped and the hole collapses to a single row.
                bool emptyHole = (loading?.Length ?? 0) == 0;

                // show alert if main loading's decks are incompatible
                if (loading.Inconsistent)
                {
                    // The warning is centred horizontally and placed 100 px above the vertical
                    // centre. Later layers may paint over it.
                    SizeF tempSize = gr.MeasureString(StrResources.stInconsistentDecks, boldFont);
                    gr.DrawString(StrResources.stInconsistentDecks, boldFont, Brushes.Red,
                        new PointF(rect.Left + (rect.Width - tempSize.Width)/2, rect.Top + (rect.Height - tempSize.Height)/2 - 100));
                }

                // leaving space on the right for info
                if (!emptyHole)
                {
                    // The bottom leaves half a margin free. The diameter label needs a further
                    // line of space below the hole.
                    _HoleBot = rect.Bottom - leftMargin / 2;
                    if (_ShowDiam)
                    {
                        _HoleBot -= textHeight;
                    }
                }
                else
                {
                    // An empty hole has zero height. GetDepthY returns _HoleTop in that case
                    // anyway.
                    _HoleBot = _HoleTop;
                }
                // With the centre at 198 and leftMargin 20, the walls are at 188 and 208.
                _HoleLeft = _HoleCentre - leftMargin / 2;
                _HoleRight = _HoleCentre + leftMargin / 2;

                // draw stemming height
                double prevStrata = 0.0, nextStrata = 0.0;
                // Walks the strata boundaries, which are one-based in GetIntercept. Each horizon
                // band, clipped to the hole length, is shaded across the full width unless it is
                // the selected one. For example, with intercepts 3 and 7, length 10 and horizon 2
                // selected, the bands 0–3 and 7–10 are shaded and 3–7 is left clear.
                if (_SelectedHorizon > 0 && _HoleData != null)
                {
                    prevStrata = 0.0;
                    nextStrata = 0.0;
                    int left = rect.Left, right = rect.Right;
                    for (int nInx = 0; nInx < CDDefinitions.MAX_STRATA; nInx++)
                    {
                        double intercept = _HoleData.GetIntercept(nInx + 1);
                        // An intercept smaller than the previous boundary leaves nextStrata where
                        // it was, so boundaries never move upward and that horizon's band has zero
                        // height.
                        if (intercept >= prevStrata)
                            nextStrata = intercept;
                        // Skips bands that start at or below the bottom of the hole, and those
                        // with no positive boundary yet.
                        if (prevStrata < _HoleData.Loading.Length && nextStrata > 0)
                        {
                            intercept = nextStrata;
                            if (intercept > _HoleData.Loading.Length)
                                intercept = _HoleData.Loading.Length;
                            int yTop = GetDepthY(prevStrata);
                            int yBot = GetDepthY(intercept);
                            if (_SelectedHorizon != (nInx + 1))
                                gr.FillRectangle(stemHeightBrush, left, yTop, right - left, yBot - yTop);
                        }
                        prevStrata = nextStrata;
                    }
                    // The part of the hole below the last boundary counts as horizon MAX_STRATA +
                    // 1.
                    if (prevStrata < _HoleData.Loading.Length && _SelectedHorizon != CDDefinitions.MAX_STRATA + 1)
                    {
                        int yTop = GetDepthY(prevStrata);
                        int yBot = GetDepthY(_HoleData.Loading.Length);
                        gr.FillRectangle(stemHeightBrush, left, yTop, right - left, yBot - yTop);
                    }
                }

                if (_ShowWater && !emptyHole)
                {
                    double waterAmt = 0;
                    double wetSides = 0;
                    double waterStart = 0;
                    bool waterConflict = false;

                    // Hole data takes precedence over the stored water fields. Wet sides are only
                    // available from hole data, so without it they stay at 0.
                    if (_HoleData != null)
                    {
                        waterAmt = _HoleData.AmtWater.GetValueOrDefault(0);
                        waterStart = _HoleData.WaterStart;
                        wetSides = _HoleData.WetSides.GetValueOrDefault(0.0);
                        waterConflict = _HoleData.WaterConflict;
                    }
                    else
                    {
                        waterAmt = _WaterAmt;
                        waterStart = _WaterStart;
                        wetSides = 0.0;
                        waterConflict = _WaterConflict;
                    }

                    // draw water level
                    int left = _HoleLeft - 4;
                    int right = _HoleRight + 4;
                    // Water positions are measured up from the bottom of the hole. For example,
                    // with length 10, waterStart 1 and waterAmt 3, the band runs from depth 6 to
                    // depth 9, shifted down 4 px.
                    int bottomY = GetDepthY(loading.Length - waterStart) + 4;
                    int topY = GetDepthY(loading.Length - waterAmt - waterStart) + 4;
                    // The band extends 4 px beyond each wall.
                    gr.FillRectangle(waterBrush, left, topY, right - left, bottomY - topY);

                    // draw wet sides
                    left = _HoleLeft - 3;
                    // The wet-side lines run from wetSides above the bottom down to _HoleBot, just
                    // outside each wall. When wetSides is 0 they shrink to roughly a point at the
                    // bottom.
                    topY = GetDepthY(loading.Length - wetSides);
                    right = _HoleLeft - 3;
                    bottomY = _HoleBot;
                    gr.DrawLine(waterPen, left, topY, right, bottomY);

                    left = _HoleRight + 2;
                    topY = GetDepthY(loading.Length - wetSides);
                    right = _HoleRight + 2;
                    bottomY = _HoleBot;
                    gr.DrawLine(waterPen, left, topY, right, bottomY);

                    // error message
                    if (waterConflict)
                    {
                        // The conflict message is right-aligned, ending one hole width left of the
                        // centre, on the top margin row.
                        tsiz = gr.MeasureString(StrResources.stMeasuresConflict, Font);
                        topY = rect.Top + leftMargin / 2 - Convert.ToInt32(tsiz.Height / 2.0);
                        left = _HoleCentre - leftMargin - Convert.ToInt32(tsiz.Width);
                        gr.DrawString(StrResources.stMeasuresConflict, Font, Brushes.Red, left, topY);
                    }
                }

                // draw hole info
                if (!string.IsNullOrEmpty(_Caption))
                {
                    string txt = _Caption;
                    tsiz = gr.MeasureString(txt, Font);
                    int topMargin = rect.Top + leftMargin / 2 - Convert.ToInt32(tsiz.Height / 2.0);
                    int left = _HoleCentre - Convert.ToInt32(tsiz.Width / 2.0);
                    gr.DrawString(txt, boldFont, Brushes.Black, new PointF(left, topMargin));
                }

                // draw hole diameter
                if (_ShowDiam && loading != null)
                {
                    // The diameter value is prefixed with ø and formatted with units from the
                    // DIAMETER number format.
                    string txt = 'ø' + UnitsMgr.DisplayStrWithUnits(loading.Diameter, UnitType.Diameter, UIEditControlsMgr.UINumberFormat("DIAMETER"));
                    tsiz = gr.MeasureString(txt, Font);
                    // Drawn half a line below _HoleBot, inside the space reserved for it above.
                    int topMargin = _HoleBot + Convert.ToInt32(tsiz.Height / 2.0);
                    int left = _HoleCentre - Convert.ToInt32(tsiz.Width / 2.0);
                    gr.DrawString(txt, Font, Brushes.Black, new PointF(left, topMargin));
                }

                // draw grade
                if (_ShowGrade && !emptyHole && loading != null)
                {
                    // The grade is drawn only when a grade RL exists and the grade depth lies in
                    // the range (0, length].
                    if (loading.GradeRL.HasValue && loading.Grade > 0.0 && loading.Grade <= loading.Length)
                    {
                        // The dotted grade line extends one hole width beyond each wall.
                        int left = _HoleLeft - leftMargin;
                        int right = _HoleRight + leftMargin;
                        int y1 = GetDepthY(loading.Grade);
                        int y2 = y1;
                        gr.DrawLine(gradePen, left, y1, right, y2);

                        // draw grade RL, if present
                        if (loading.GradeRL.HasValue)
                        {
                            left = _HoleRight + 4;
                            // Within 20 px of the hole bottom, the RL label is moved a further 40
                            // px to the right.
                            if (GetDepthY(loading.Grade) > _HoleBot - 20)
                                left += 40;
                            string text = UnitsMgr.DisplayStr(loading.GradeRL.Value, UnitType.Length, UIEditControlsMgr.UINumberFormat("GRADERL")) + "RL";
                            gr.DrawString(text, Font, Brushes.Black, left, y1);
                        }
                    }
                }
                // draw vertical lines (left and right for sides of hole)
                gr.DrawLine(boreholePen, _HoleCentre - leftMargin, _HoleTop, _HoleLeft, _HoleTop);
                gr.DrawLine(boreholePen, _HoleLeft, _HoleTop, _HoleLeft, _HoleBot);
                gr.DrawLine(boreholePen, _HoleRight, _HoleBot, _HoleRight, _HoleTop);
                gr.DrawLine(boreholePen, _HoleRight, _HoleTop, _HoleCentre + leftMargin, _HoleTop);
                gr.DrawLine(thinBlackPen, _HoleLeft, _HoleTop, _HoleRight, _HoleTop);

                // draw decks if we've got any sensible values
                if (!emptyHole)
                {
                    // The bottom of the hole is drawn only when it has length, so an empty hole
                    // shows only the collar.
                    gr.DrawLine(boreholePen, _HoleLeft, _HoleBot, _HoleRight, _HoleBot);

                    // With explosives hidden, only dotted lines at the internal deck ends are
                    // drawn (see the else branch).
                    if (_ShowExpl)
                    {
                        // draw all decks
                        for (int nInx = 0; nInx < loading.NumDecks; nInx++)
                        {
                            HoleLoadingDeck deck = loading.Decks[nInx];

                            int yTop = GetDepthY(deck.DeckStart);
                            int yBot = GetDepthY(deck.DeckEnd);

                            // Draw it.
                            if (deck.Explosive.Stemming && 
                                !deck.Explosive.Packaged && 
                                deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
                            {
                                using (Brush stemBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                {
                                    // The fill is inset 1 px, so the wall strokes stay visible on
                                    // both sides.
                                    gr.FillRectangle(stemBrush, _HoleLeft + 1, yTop + 1, leftMargin - 2, yBot - yTop - 1);
                                }
                            }
                            else if (deck.Explosive.Stemming &&         // Loose air hatched decoupled
                                     deck.Explosive.Packaged &&
                                     deck.Explosive.Decoupled)
                            {
                                gr.DrawEllipse(Pens.Black, _HoleLeft + 1, yTop + 1, leftMargin - 3, 8);
                            }
                            else if (!deck.Explosive.Stemming &&        // Packaged air solid decoupled
                                      deck.Explosive.Packaged &&
                                     (deck.Explosive.Decoupled || deck.Decoupled))
                            {
                                using (Brush airBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                {
                                    gr.FillRectangle(airBrush, _HoleLeft + 3 + 1, yTop + 1, leftMargin - 6 - 2, yBot - yTop - 1);
                                }
                                // White bars every 10 px, starting 10 px below the deck top.
                                for (int y = yTop + 10; y < yBot; y += 10)
                                    gr.DrawLine(thinWhitePen, _HoleLeft + 3 + 1, y, _HoleLeft + leftMargin - 3 - 2, y);
                            }
                            else if (!deck.Explosive.Stemming &&        // Packaged air solid
                                      deck.Explosive.Packaged &&
                                     !deck.Explosive.Decoupled &&
                                     !deck.Decoupled)
                            {
                                using (Brush airBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                {
                                    gr.FillRectangle(airBrush, _HoleLeft + 1, yTop + 1, leftMargin - 2, yBot - yTop - 1);
                                }
                            }
                            else if (!deck.Explosive.Stemming &&        // Loose air hatched
                                      deck.Explosive.Decoupled)
                            {
                                using (Brush lsPathBrush = new HatchBrush(HatchStyle.ForwardDiagonal,
                                    LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                {
                                    gr.FillRectangle(lsPathBrush, _HoleLeft + 3 + 1, yTop + 1, leftMargin - 3 - 5 - 1, yBot - yTop - 1);
                                }
                                // The inset box is 3 px in from the left wall and narrower than
                                // the full fill, with a black outline.
                                gr.DrawRectangle(Pens.Black, _HoleLeft + 3 + 1, yTop, leftMargin - 3 - 5 - 1, yBot - yTop);
                            }
                            else if (!deck.Explosive.Stemming &&        // Loose air hatched
                                     !deck.Explosive.Packaged &&
                                     !deck.Explosive.Decoupled)
                            {
                                using (Brush lsPathBrush = new HatchBrush(HatchStyle.ForwardDiagonal,
                                    LoadingColourLookup.GetDeckColor(deck), Color.Transparent))
                                {
                                    gr.FillRectangle(lsPathBrush, _HoleLeft + 1, yTop + 1, leftMargin - 2, yBot - yTop - 1);
                                }
                            }

                            // deck bottom border
                            gr.DrawLine(thinBlackPen, _HoleLeft, yBot, _HoleRight, yBot);

                            // draw other borders between decks of identical product type
                            if (nInx != loading.NumDecks - 1)
                            {
                                // When the next deck holds the same product and is not a pillow,
                                // the boundary is drawn dashed over the solid line. Otherwise a
                                // solid line is drawn again.
                                var nextDeck = loading.Decks[nInx + 1];
                                if (deck.Explosive.GetGRID() == nextDeck.Explosive.GetGRID() && !nextDeck.IsPillow)
                                    gr.DrawLine(new Pen(Color.Black) { DashStyle = DashStyle.Dash }, _HoleLeft, yBot, _HoleRight, yBot);
                                else
                                    gr.DrawLine(thinBlackPen, _HoleLeft, yBot, _HoleRight, yBot);
                            }

                            // up-hole marker
                            if (loading.CordTracing != null && deck.Upline)
                                gr.DrawLine(alertPen, _HoleLeft + 3, yTop, _HoleLeft + 3, yBot);

                            // The slots hold the product abbreviation, the weight or length text,
                            // the limits text and the item count text, in that order.
                            string[] info = new string[] { deck.Explosive.Abbrev, "", "", "" };
                            if (deck.Explosive.IsDeleted)
                                info[0] += "(" + StrResources.stDeleted + ")";

                            // For actual loadings, the weight counts as inferred unless the Weight
                            // flag was entered. Stemming decks never count as inferred.
                            bool inferredWgtVolume = (loading.LoadingType == HoleLoadingType.Actual) && !((deck.ActualsEnteredForProperties & DeckProperties.Weight) == DeckProperties.Weight);
                            if (deck.IsStemming) inferredWgtVolume = false;
                            bool userEnteredNameExpl = (loading.LoadingType == HoleLoadingType.Actual) && ((deck.ActualsEnteredForProperties & DeckProperties.NameExpl) == DeckProperties.NameExpl);
                            // Values are shown when a product name was entered, when the weight is
                            // not inferred, or when inferred values are turned on.
                            bool userShowValues = userEnteredNameExpl || !inferredWgtVolume || _ShowInferredValues;

                            // In the display layout, stemming decks show only their name. Only the
                            // report layout adds their length.
                            if (deck.Explosive.Stemming)
                            {
                                if (_Reporting)
                                {
                                    int numDecimal;
                                    if (UnitsMgr.IsMetric)
                                        numDecimal = (UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH") as UINumberEditSettings).NumDecimal;
                                    else
                                        numDecimal = (UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH") as UINumberEditSettings).NumDecimalImperial;
                                    // The precision comes from the DECK_LENGTH settings for the
                                    // current unit system. For example, 2 decimals gives the
                                    // format "{0:F2} {1}".
                                    info[1] = String.Format("{0:F" + numDecimal.ToString() + "} {1}", UnitsMgr.Convert(deck.Length, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
                                }
                            }
                            else
                            {
                                // The default text is the placeholder. It survives only on the
                                // actual-loading path when the weight is inferred and hidden.
                                string infoWeightVol = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                int numDecimal;
                                if (UnitsMgr.IsMetric)
                                    numDecimal = (UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT") as UINumberEditSettings).NumDecimal;
                                else
                                    numDecimal = (UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT") as UINumberEditSettings).NumDecimalImperial;
                                if (loading.LoadingType != HoleLoadingType.Actual)
                                {
                                    // Weights below 10 get one extra decimal. For example, with
                                    // NumDecimal 1, a weight of 8.25 prints as 8.25 rather than
                                    // 8.3.
                                    if (deck.Weight < 10)
                                        numDecimal++;
                                    infoWeightVol = string.Format("{0:F" + numDecimal.ToString() + "} {1}", UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight));

                                    if (deck.Explosive.Packaged)
                                        info[3] = String.Format("{0} {1}", deck.RoundedNItems, StrResources.stlcItems);
                                }
                                else
                                {
                                    if (deck.Weight < 10)
                                        numDecimal++;
                                    // An entered product name blanks the weight text entirely,
                                    // even though values are otherwise shown.
                                    if (userEnteredNameExpl)
                                    {
                                        infoWeightVol = "";
                                    }
                                    else if (inferredWgtVolume && !_ShowInferredValues)
                                    {
                                        infoWeightVol = StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                    }
                                    else
                                    {
                                        infoWeightVol = string.Format("{0:F" + numDecimal.ToString() + "} {1}", UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight), UnitsMgr.UnitStr(UnitType.DeckWeight));

                                        if (deck.Explosive.Packaged)
                                            info[3] = String.Format("{0} {1}", deck.RoundedNItems, StrResources.stlcItems);
                                    }
                                }
                                info[1] = infoWeightVol;
                            }
                            

                            // Limits.
                            double min = UnitsMgr.Convert((double)deck.MinLimit, UnitType.Length);
                            // Negative limits are sentinels. -2 uses the deck length, -3 uses the
                            // length reduced by MinLimitPC percent, and -1 means no limit, which
                            // leaves min at -1 so it is not printed. For example, a length of 5
                            // with 10% gives 4.5 before unit conversion.
                            if (deck.MinLimit == -2.0)
                                min = UnitsMgr.Convert(deck.Length, UnitType.Length);
                            else if (deck.MinLimit == -3.0)
                                min = UnitsMgr.Convert(deck.Length * (1.0 - deck.MinLimitPC / 100.0), UnitType.Length);
                            else if (deck.MinLimit == -1)
                                min = -1.0;
                            string minStr = min.ToString("F1");
                            // When LoadingType equals 0, the sentinels are shown symbolically:
                            // "D", "D-10%", or nothing.
                            if (loading.LoadingType == 0)
                            {
                                if (deck.MinLimit == -2.0)
                                    minStr = "D";
                                else if (deck.MinLimit == -3.0)
                                    minStr = "D" + "-" + deck.MinLimitPC.ToString("F0") + "%";
                                else if (deck.MinLimit == -1)
                                    minStr = "";
                            }

                            // Same rules as the minimum, except that -3 adds MaxLimitPC percent;
                            // for example, 5 with 10% gives 5.5.
                            double max = UnitsMgr.Convert((double)deck.MaxLimit, UnitType.Length);
                            if (deck.MaxLimit == -2.0)
                                max = UnitsMgr.Convert(deck.Length, UnitType.Length);
                            else if (deck.MaxLimit == -3.0)
                                max = UnitsMgr.Convert(deck.Length * (1.0 + deck.MaxLimitPC / 100.0), UnitType.Length);
                            else if (deck.MaxLimit == -1)
                                max = -1.0;
                            string maxStr = max.ToString("F1");
                            if (loading.LoadingType == 0)
                            {
                                if (deck.MaxLimit == -2.0)
                                    maxStr = "D";
                                else if (deck.MaxLimit == -3.0)
                                    maxStr = "D" + "+" + deck.MaxLimitPC.ToString("F0") + "%";
                                else if (deck.MaxLimit == -1)
                                    maxStr = "";
                            }

                            // Only the non-negative sides are printed, for example "(Min2.0
                            // Max3.5)" or just "(Max3.5)".
                            if (min >= 0 && max >= 0)
                                info[2] = $"(Min{minStr} Max{maxStr})";
                            else if (min >= 0)
                                info[2] = $"(Min{minStr})";
                            else if (max >= 0)
                                info[2] = $"(Max{maxStr})";
                            // The star is appended even when no limits were printed, which leaves
                            // "*" on its own.
                            if (deck.AutoLimit) info[2] += "*";

                            // Italics mark inferred values that are being shown.
                            FontStyle fontMod = (inferredWgtVolume && _ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;

                            using (Font productFont = new Font(this.Font, fontMod | FontStyle.Bold))
                            {
                                using (Font stemFont = new Font(this.Font, fontMod))
                                {
                                    // In the report layout, deck text with limits takes two lines,
                                    // so the block is raised by a whole line height to stay
                                    // centred on the deck. For example, with a line height of 14
                                    // it is raised 14 px instead of 7.
                                    int lineMult = 1;
                                    if (_Reporting)
                                        lineMult = (info[2] == "" ? 1 : 2);

                                    // reporting : Text goes above middle of deck 
                                    tsiz = gr.MeasureString(info[0], productFont);
                                    yTop = GetDepthY(deck.DeckCentre) - Convert.ToInt32(lineMult * tsiz.Height / 2.0);
                                    // PF target text goes in the header area left of the hole.
                                    // Deck text starts spacing pixels right of the right wall.
                                    int leftMargin2 = leftHdrPoint + 5;
                                    int rightMargin2 = _HoleRight + spacing;
                                    if (_Reporting)
                                    {
                                        // Decks no longer than 2% of the hole are skipped; for
                                        // example, with a hole length of 20, decks of 0.4 or less
                                        // get no text.
                                        if (deck.Length > loading.Length * 0.02)
                                        {
                                            string txt = userShowValues ? info[0] + " " + info[1] : StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                            gr.DrawString(txt, productFont, Brushes.Black, rightMargin2, yTop);
                                            if (!string.IsNullOrEmpty(info[2]) & userShowValues)
                                            {
                                                yTop += Convert.ToInt32(tsiz.Height);
                                                gr.DrawString(info[2], stemFont, Brushes.Black, rightMargin2, yTop);
                                            }
                                            // In the report layout, the PF target shares a row
                                            // with the limits line when one was drawn, and
                                            // otherwise with the name line.
                                            if ((deck.PFAdjusted && deck.Variable) & userShowValues)
                                            {
                                                gr.DrawString(String.Format(StrResources.stPFtarget, deck.TargetPF), productFont, Brushes.Black, leftMargin2, yTop);
                                            }

                                            if (info[3] != "")
                                            {
                                                yTop += Convert.ToInt32(tsiz.Height);
                                                gr.DrawString(info[3], stemFont, Brushes.Black, rightMargin2, yTop);
                                            }
                                        }
                                    }
                                    else // display
                                    {
                                        // The display layout puts name, weight and limits on one
                                        // line.
                                        string txt = userShowValues ? string.Format("{0} {1} {2}", info[0], info[1], info[2]) : StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                        // An invalid Cosmos product gets a red cross after the
                                        // text and a translucent red box behind it. The box is
                                        // filled before the text is drawn, so the text stays on
                                        // top.
                                        if (!deck.Explosive.IsValidCosmos)
                                        {
                                            tsiz = gr.MeasureString(txt, stemFont);
                                            Pen redPen = new Pen(Color.Red, 2);
                                            gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width, yTop + 2), new PointF(rightMargin2 + tsiz.Width + 10f, yTop + 12));
                                            gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width + 10f, yTop + 2), new PointF(rightMargin2 + tsiz.Width, yTop + 12));
                                            Brush redBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                            gr.FillRectangle(redBrush, new RectangleF(rightMargin2, yTop, tsiz.Width, tsiz.Height));
                                        }
                                        gr.DrawString(txt, stemFont, Brushes.Black, rightMargin2, yTop);
                                        if ((deck.PFAdjusted && deck.Variable) & userShowValues)
                                        {
                                            gr.DrawString(String.Format(StrResources.stPFtarget, deck.TargetPF), productFont, Brushes.Black, leftMargin2, yTop);
                                        }

                                        if (info[3] != "")
                                        {
                                            yTop += Convert.ToInt32(tsiz.Height);
                                            gr.DrawString(info[3], stemFont, Brushes.Black, rightMargin2, yTop);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Dotted lines at every deck end except the last, which lies on the hole
                        // bottom.
                        for(int nInx = 0; nInx < loading.NumDecks - 1; nInx++)
                        {
                            int topMarginY = GetDepthY(loading.Decks[nInx].DeckEnd);

                            gr.DrawLine(gradePen, _HoleLeft, topMarginY, _HoleRight, topMarginY);

                        }
                    }
                    if (_ShowIS)
                    {
                        // draw significant initiation locations
                        // try not to cover up anything we've already drawn, 
                        // and let's show length line when there are multiple detonators.
                        int lastYCoord = -1;
                        // topMarginY is the text cursor for the initiation label column. It only
                        // moves down, so each label starts below the previous one even when points
                        // are close together.
                        int topMarginY = rect.Top;
                        int leftMargin2 = _HoleLeft + 2;
                        // Points are processed in the order returned by InitPointsByDepth.
                        foreach (InitiationPoint point in loading.InitPointsByDepth())
                        {
                            int yCoord = GetDepthY(point.Depth);
                            // A point within one text height of the previous marker is shifted 4
                            // px further right. For example, with a text height of 14, y = 208
                            // after 200 shifts right, while y = 230 resets the x position and
                            // moves the cursor to at least 223.
                            if (Math.Abs(yCoord - lastYCoord) < textHeight)
                                leftMargin2 += 4;
                            else
                            {
                                leftMargin2 = _HoleLeft + 2;
                                topMarginY = Math.Max(topMarginY, yCoord - textHeight / 2);
                            }
                            lastYCoord = yCoord;
                            // draw (at least) one grain at each. Overwrite if required
                            if (point.Primer == null)
                            {
                                // A point without a primer is drawn as a filled circle. A point
                                // with a primer is drawn as a filled rectangle that ends just
                                // below its row.
                                gr.DrawEllipse(Pens.Black, leftMargin2, yCoord - 2, grainSize, grainSize);
                                gr.FillEllipse(Brushes.Black, leftMargin2, yCoord - 2, grainSize, grainSize);
                            }
                            else
                            {
                                gr.DrawRectangle(Pens.Black, leftMargin2, yCoord - grainSize + 1, grainSize - 1, grainSize + 1);
                                gr.FillRectangle(Brushes.Black, leftMargin2, yCoord - grainSize + 1, grainSize - 1, grainSize + 1);
                            }
                            // linking cord
                            if (point.Selector != null && point.ISLengthInx < 0 && point.Selector.HasLengths())
                            {
                                // A red cross marks a selector that has lengths but no chosen
                                // length index.
                                gr.DrawLine(alertPen, leftMargin2 - 3, yCoord - 4, leftMargin2 + 5, yCoord + 4);
                                gr.DrawLine(alertPen, leftMargin2 - 3, yCoord + 4, leftMargin2 + 5, yCoord - 4);
                            }
                            // joining cord
                            if (point.Selector != null && point.Selector.ItemType == SelectorType.ISPAL_CORD)
                            {
                                // Cord tracing reads _Loading; the point's deck is taken from the
                                // loading being drawn. The red line runs from the nearest upline
                                // down to the point, and only when the point's own deck is not an
                                // upline.
                                if (_Loading?.CordTracing != null && !loading.Decks[point.DeckInx].Upline && point.GetNearestUpline() > 0.0)
                                {
                                    gr.DrawLine(alertPen, _HoleLeft + 3, GetDepthY(point.GetNearestUpline()), _HoleLeft + 3, yCoord);
                                }
                            }

                            // print a line of text
                            string text;
                            // The DELAY_TIME format is also used for selector lengths below.
                            string delayFormat = $"{UIEditControlsMgr.UINumberFormat("DELAY_TIME")}";
                            // Labels are drawn from 20 px inside the left edge, next to the strata
                            // strip.
                            var rightMargin2 = rect.Left + 20;
                            if (point.Selector != null)
                            {
                                string selectorName = point.Selector.DeviceResource.Abbrev;
                                if (point.Selector.DeviceResource.IsDeleted)
                                    selectorName += "(" + StrResources.stDeleted + ")";

                                // The label is chosen by the first matching device type. EBS
                                // devices show the program time, or "(-)ms" when it is undefined.
                                // GoldDet devices show Nom2. Other delay devices show Nom1.
                                // Anything else shows just its name.
                                if (point.Selector.IsEBS())
                                {
                                    if (point.ProgramTime != ISResource.EBS_UNDEF_TIME)
                                        text = $"{selectorName} {point.ProgramTime.ToString(EbsTimeFormat())}ms";
                                    else
                                        text = $"{selectorName} (-)ms";
                                }
                                else if (point.Selector.IsGoldDet())
                                {
                                    text = $"{selectorName} {point.Selector.DeviceResource.Nom2.ToString(delayFormat)}ms";
                                }
                                else if (point.Selector.HasDelay())
                                {
                                    text = $"{selectorName} {point.Selector.DeviceResource.Nom1.ToString(delayFormat)}ms";
                                }
                                else
                                {
                                    text = $"{selectorName}";
                                }
                                if (point.Selector.HasLengths())
                                {
                                    text += $" {UnitsMgr.Convert(point.Selector.GetLengthUsed(point.ISLengthInx), UnitType.Length).ToString(delayFormat)}{UnitsMgr.UnitStr(UnitType.Length)}";
                                }
                            }
                            else
                                text = "";
                            // The text is non-empty only when a selector exists, so the selector
                            // can be dereferenced inside this block.
                            if (text != "")
                            {
                                if (!point.Selector.IsValidCosmos() && !point.Selector.IsCordInit())
                                {
                                    tsiz = gr.MeasureString(text, Font);
                                    Pen redPen = new Pen(Color.Red, 2);
                                    gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width, topMarginY + 2), new PointF(rightMargin2 + tsiz.Width + 10f, topMarginY + 12));
                                    gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width + 10f, topMarginY + 2), new PointF(rightMargin2 + tsiz.Width, topMarginY + 12));
                                    Brush redBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                    gr.FillRectangle(redBrush, new RectangleF(rightMargin2, topMarginY, tsiz.Width, tsiz.Height));
                                }
                                gr.DrawString(text, Font, Brushes.Black, rightMargin2, topMarginY);
                                // Each label line moves the cursor down four fifths of a line. The
                                // remaining fifth is added once per point. For example, with a
                                // line height of 15, a point with a selector and a primer advances
                                // 12 + 12 + 3 = 27 px.
                                topMarginY += textHeight - textHeight / 5;
                            }

                            if (point.Primer != null)
                            {
                                string primerName = point.Primer.PackName;
                                if (point.Primer.IsDeleted)
                                    primerName += "(" + StrResources.stDeleted + ")";
                                // The primer label shows the pack name and the primer count, for
                                // example "name x2".
                                text = $"{primerName} x{point.PrimerCount}";
                                if (!point.Primer.IsValidCosmos)
                                {
                                    tsiz = gr.MeasureString(text, Font);
                                    Pen redPen = new Pen(Color.Red, 2);
                                    gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width, topMarginY + 2), new PointF(rightMargin2 + tsiz.Width + 10f, topMarginY + 12));
                                    gr.DrawLine(redPen, new PointF(rightMargin2 + tsiz.Width + 10f, topMarginY + 2), new PointF(rightMargin2 + tsiz.Width, topMarginY + 12));
                                    Brush redBrush = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
                                    gr.FillRectangle(redBrush, new RectangleF(rightMargin2, topMarginY, tsiz.Width, tsiz.Height));
                                }
                                gr.DrawString(text, Font, Brushes.Black, rightMargin2, topMarginY);
                                topMarginY += textHeight - textHeight / 5;
                            }
                            topMarginY += textHeight / 5;
                            
                        }
                    }

                    // Zero-length decks are left out of the depth labels. The query runs lazily
                    // each time it is enumerated.
                    var physicalDecks = loading.Decks.Where(d => d.Length > 0);

                    // draw deck ends
                    if (loading.LoadingType == HoleLoadingType.Actual)
                    {
                        // The italic font is disposed when the actual-loading labels are finished.
                        using (Font italicFont = new Font(this.Font, System.Drawing.FontStyle.Italic))
                        {

                            // The length counts as made up unless the hole data is a BaseHole with
                            // a measured length. The != true test also covers the null cases.
                            bool madeUpHole = (_HoleData as BaseHole)?.MeasuredLength.HasValue != true;
                            string txt = madeUpHole && !_ShowInferredValues ?
                                StrResources.stInferredValueLoadingChart :
                                UnitsMgr.Convert(loading.Length, UnitType.Length).ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                            txt += UnitsMgr.UnitStr(UnitType.Length);
                            // An unmeasured length is always drawn in italics, including when the
                            // placeholder is shown.
                            Font useFont = madeUpHole ? italicFont : Font;
                            tsiz = gr.MeasureString(txt, useFont);
                            // The total length label sits just left of the wall, centred on the
                            // bottom row.
                            int topMargin = GetDepthY(loading.Length) - Convert.ToInt32(tsiz.Height) / 2;
                            int textLeft = _HoleLeft - 4 - Convert.ToInt32(tsiz.Width);

                            gr.DrawString(txt, useFont, Brushes.Black, new PointF(textLeft, topMargin));

                            // actual deck ends
                            foreach (var deck in physicalDecks)    
                            {
                                txt = null;

                                // cosmos-loaded, not measured
                                if (deck.CosmosLoadedNotMeasured == true)         
                                {
                                    // Decks loaded but not measured show the placeholder, in
                                    // italics only when inferred values are on.
                                    txt = StrResources.stInferredValueLoadingChart;
                                    useFont = _ShowInferredValues ? italicFont : Font;
                                }
                                else
                                {
                                    // A deck starting at the collar is always skipped on this
                                    // path. A deck whose horizon was not entered is skipped unless
                                    // inferred values are on.
                                    if (deck.DeckStart == 0 || !((deck.ActualsEnteredForProperties & DeckProperties.Horizon) == DeckProperties.Horizon) && !_ShowInferredValues)
                                        continue;

                                    // non-collar, not measured, display
                                    if (!((deck.ActualsEnteredForProperties & DeckProperties.Horizon) == DeckProperties.Horizon) && _ShowInferredValues) 
                                    {
                                        // A horizon that was not entered is shown in italics as an
                                        // inferred value.
                                        txt = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                                        useFont = italicFont;
                                    }
                                    else
                                    {
                                        txt = UnitsMgr.DisplayStrWithUnits(deck.DeckStart, UnitType.Length, UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                                        useFont = Font;
                                    }
                                }
                                if (txt != null)
                                {
                                    tsiz = gr.MeasureString(txt, useFont);
                                    topMargin = GetDepthY(deck.DeckStart) - Convert.ToInt32(tsiz.Height) / 2;
                                    // A label at depth 0 is only reachable from the placeholder
                                    // case. It is pushed further left, to the end of the collar
                                    // tick.
                                    textLeft = deck.DeckStart == 0 ? _HoleCentre - leftMargin - Convert.ToInt32(tsiz.Width) : _HoleLeft - 4 - Convert.ToInt32(tsiz.Width);
                                    gr.DrawString(txt, useFont, Brushes.Black, textLeft, topMargin);
                                }

                            }
                        }
                    }
                    else // design loading
                    {
                        foreach (var deck in physicalDecks) // draw deck ends
                        {
                            // Design loadings label each deck's end depth to the left of the wall.
                            string txtDeckEnd = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length).ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));
                            tsiz = gr.MeasureString(txtDeckEnd, Font);
                            int topMargin = GetDepthY(deck.DeckEnd) - Convert.ToInt32(tsiz.Height) / 2;
                            int textLeft = _HoleLeft - 4 - Convert.ToInt32(tsiz.Width);
                            gr.DrawString(txtDeckEnd, Font, Brushes.Black, textLeft, topMargin);
                        }
                    }
                }

                // drawing strata
                prevStrata = 0.0;
                nextStrata = 0.0;
                int finalStrataUpper = 0;
                // Strata come from the strata override, then from the hole data, and, when neither
                // is set, from the Strata numbers on the decks.
                var strataCheck = _HoleStrataLoading ?? _HoleData;
                if (strataCheck != null)
                {
                    for (int nInx = 0; nInx < CDDefinitions.MAX_STRATA; nInx++)
                    {
                        double intercept = strataCheck.GetIntercept(nInx + 1);
                        // Only intercepts within the hole are labelled, for example "3.2 B>" for
                        // the second stratum. The letter is 'A' plus the index, and a star is
                        // added when flagged.
                        if (intercept >= 0 && intercept <= loading.Length)
                            gr.DrawString(String.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", (char)(Convert.ToInt32('A') + nInx), UnitsMgr.Convert(intercept, UnitType.Length), (_StrataStars != null && _StrataStars[nInx] ? "*" : "")), Font, Brushes.Blue, rect.Left + 11, GetDepthY(intercept) - textHeight / 2);
                        // The same rule as the horizon shading applies, so boundaries never move
                        // upward. The strip is 10 px wide at rect.Left + 2.
                        if (intercept >= prevStrata)
                            nextStrata = intercept;

                        if (prevStrata < loading.Length && nextStrata > 0)
                        {
                            intercept = nextStrata;
                            if (intercept > loading.Length)
                                intercept = loading.Length;

                            int left = rect.Left + 2;
                            int yTop = GetDepthY(prevStrata);
                            int yBot = GetDepthY(intercept);

                            // Explicit colours are used by index. Without them, even-numbered
                            // strata are Silver and odd ones Black.
                            if (_StrataColors != null)
                                gr.FillRectangle(new SolidBrush(_StrataColors[nInx]), left, yTop, 10, yBot - yTop);
                            else if (nInx % 2 == 0)
                                gr.FillRectangle(Brushes.Silver, left, yTop, 10, yBot - yTop);
                            else
                                gr.FillRectangle(Brushes.Black, left, yTop, 10, yBot - yTop);
                        }
                        prevStrata = nextStrata;
                    }
                    // The tail below the last boundary is coloured as stratum MAX_STRATA by the
                    // finish block.
                    finalStrataUpper = CDDefinitions.MAX_STRATA;
                }
                else if (loading != null)
                {
                    for (int deckInx = 0; deckInx < _Loading.Decks.Count; deckInx++)
                    {
                        HoleLoadingDeck deck = _Loading.Decks[deckInx];
                        // A deck with a positive Strata number marks the upper boundary of that
                        // stratum at its start. finalStrataUpper keeps the last such number.
                        if (deck.Strata > 0)
                        {
                            finalStrataUpper = deck.Strata;
                            var deckStart = deck.DeckStart;
                            if (deckStart >= 0 && deckStart <= loading.Length)
                            {
                                // Draw upper boundary of strata
                                string starOrNot = "";
                                if (_StrataStars != null)
                                {
                                    // Stars are indexed by stratum number minus one.
                                    if (_StrataStars[deck.Strata - 1])
                                        starOrNot = "*";
                                }
                                // The letter is 'A' plus Strata minus 1, so stratum 1 is labelled
                                // A.
                                string infoIntercept = String.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") + "} {0}{2}>", (char)(Convert.ToInt32('A') + deck.Strata - 1), UnitsMgr.Convert(deckStart, UnitType.Length), starOrNot);
                                gr.DrawString(infoIntercept, Font, Brushes.Blue, (rect.Left + 11), GetDepthY(deckStart) - textHeight / 2);
                            }
                            if (deckStart >= prevStrata)
                                nextStrata = deckStart;

                            // whole strata
                            if (prevStrata < loading.Length && nextStrata > 0)
                            {
                                deckStart = nextStrata;
                                if (deckStart > loading.Length)
                                    deckStart = loading.Length;

                                int left = rect.Left + 2;
                                int yTop = GetDepthY(prevStrata);
                                int yBot = GetDepthY(deckStart);

                                // On this path, colours are offset by the loading's
                                // FirstIntercept.
                                if (_StrataColors != null)
                                    gr.FillRectangle(new SolidBrush(_StrataColors[deck.Strata + loading.FirstIntercept]), left, yTop, 10, yBot - yTop);
                                else if ((deck.Strata + loading.FirstIntercept) % 2 == 0)
                                    gr.FillRectangle(Brushes.Silver, left, yTop, 10, yBot - yTop);
                                else
                                    gr.FillRectangle(Brushes.Black, left, yTop, 10, yBot - yTop);
                            }
                            prevStrata = nextStrata;
                        }
                    }
                    // Need this next block to mop up second and subsequent strata after the first
                    int stx = rect.Left + 2;
                    // Fills from the last boundary to the bottom. When no deck carried a stratum,
                    // the colour at MAX_HORIZONS - 1 is used. nextStrata is then set to the full
                    // length, so the finish block below adds nothing.
                    int sty = GetDepthY(nextStrata);
                    int stb = GetDepthY(loading.Length);
                    if (_StrataColors != null)
                    {
                        // The final strata is not in the count. Colour it with the one after the last strata.
                        if (finalStrataUpper == 0)
                            gr.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), stx, sty, 10, stb - sty);
                        else
                            gr.FillRectangle(new SolidBrush(_StrataColors[finalStrataUpper]), stx, sty, 10, stb - sty);
                    }
                    else if (finalStrataUpper % 2 == 0)
                        gr.FillRectangle(Brushes.Silver, stx, sty, 10, stb - sty);
                    else
                        gr.FillRectangle(Brushes.Black, stx, sty, 10, stb - sty);
                    
                    // Don't want to overwrite last stratum's display.
                    nextStrata = loading.Length;
                }

                // draw finish strata
                if (nextStrata < loading.Length)
                {
                    // This fill is needed only after the intercept branch, and colours the part
                    // below the last boundary.
                    int stripLeft = rect.Left + 2;
                    int topMargin = GetDepthY(nextStrata);
                    int yBot = GetDepthY(loading.Length);
                    if (_StrataColors != null)
                    {
                        // The final strata is not in the count. Colour it with the one after the last strata.
                        if (finalStrataUpper == 0)
                            gr.FillRectangle(new SolidBrush(_StrataColors[CDDefinitions.MAX_HORIZONS - 1]), stripLeft, topMargin, 10, yBot - topMargin);
                        else
                            gr.FillRectangle(new SolidBrush(_StrataColors[finalStrataUpper]), stripLeft, topMargin, 10, yBot - topMargin);
                    }
                    else if (finalStrataUpper % 2 == 0)
                        gr.FillRectangle(Brushes.Silver, stripLeft, topMargin, 10, yBot - topMargin);
                    else
                        gr.FillRectangle(Brushes.Black, stripLeft, topMargin, 10, yBot - topMargin);
                }

                // draw metre marks.
                for (double pt = 1.0; pt < loading.Length; pt += 1.0)
                {
                    int v1;
                    // One tick per whole unit of depth, in white over the strip. Multiples of 10
                    // get the longest tick (10 px), multiples of 5 a medium one (7 px), and the
                    // rest 4 px; for example, 15 gives a medium tick.
                    if (Convert.ToInt32(Math.Round(pt / 10.0 * 10.0)) % 10 == 0)
                        v1 = rect.Left + 2;
                    else if (Convert.ToInt32(Math.Round(pt / 10.0 * 10.0)) % 10 == 5)
                        v1 = rect.Left + 5;
                    else
                        v1 = rect.Left + 8;
                    int markRight = rect.Left + 12;
                    int topMargin = GetDepthY(pt);
                    gr.DrawLine(Pens.White, v1, topMargin, markRight, topMargin);
                }

            }
            finally
            {
                // Only objects created in this method are disposed. The stock pens and brushes are
                // left alone.
                plainBrush.Dispose();
                boreholePen.Dispose();
                alertPen.Dispose();
                underlinePen.Dispose();
                gradePen.Dispose();
                waterPen.Dispose();
                boldFont.Dispose();
                gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

            }
        }

        // instead of gr.DrawString(rect), because this is affected by Clear Text (anti-aliasing) effect

        private void DrawStringWrap(Graphics gr, Font font, Brush br, string s, int TextHeight, int widthLimit, PointF point, out int numLines)
        {
            // Text that fits is drawn on one line. Otherwise the line count is estimated as width
            // divided by the limit, plus one. For example, a width of 250 with a limit of 100
            // gives 3 lines, and the text is drawn into a box that tall so GDI+ wraps it.
            SizeF size = gr.MeasureString(s, font);
            if (size.Width <= widthLimit)
            {
                gr.DrawString(s, font, br, point);
                numLines = 1;
                return;
            }

            numLines = ((int)size.Width / widthLimit) + 1;
            gr.DrawString(s, font, br, new RectangleF(point, new SizeF(widthLimit, numLines * TextHeight)));
        }

        #endregion

        #region ILoadingChart implementation

        /// <summary>
        /// Copy the settings of the sourch chart
        /// </summary>
        /// <param name="chart">Chart to copy setting from.</param>
        public void Assign(ILoadingChart chart)
        {
            // Only another SimpleLoadingChart can be copied. The copy switches to the print layout
            // and takes over the data sources and show flags. Water, strata, caption, horizon and
            // reporting settings are not copied.
            SimpleLoadingChart source = chart as SimpleLoadingChart;
            if (source == null)
                return;

            Printing = true;
            _Loading = source._Loading;
            _HoleData = source._HoleData;
            _IsActual = source._IsActual;
            _ShowDiam = source._ShowDiam;
            _ShowExpl = source._ShowExpl;
            _ShowGrade = source._ShowGrade;
            _ShowHoleID = source._ShowHoleID;
            _ShowWater = source._ShowWater;
        }

        /// <summary>
        /// The interface Size maps directly onto the control's Size.
        /// </summary>
        Size ILoadingChart.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        #endregion
    }
}
