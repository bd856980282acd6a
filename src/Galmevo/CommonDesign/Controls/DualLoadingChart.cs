/*
 * Draws a vertical diagram of one blast hole with two loadings side by side: the left half from
 * the hole loading's Loading and the right half from its ActualLoading. SetLoading, SetOptions and
 * Assign only store data and display flags in fields. OnPaint, the clipboard copies and the static
 * GetImage helpers all render through Draw. Draw first recomputes the shared geometry fields (hole
 * edges, top, bottom, label start, text height) and then calls the Draw helpers in a fixed order,
 * so later layers paint over earlier ones. Every depth becomes a pixel row through GetDepthY,
 * which needs those fields set and scales both halves by the longer loading.
 */
using System;
using System.IO;
using Calnoza.Utils;
using System.Text;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Properties;


namespace Galmevo.CommonDesign.Controls
{
	public class DualLoadingChart : Panel, ILoadingChart
	{
		readonly Color  BACKGROUND_COLOR = Color.Wheat;

		//  ------------------ Hole Loading Data ------------
		IBlastHoleData _HoleData;				// hole data -- hole id, etc.
		/// <summary>
		/// Either loading may be null; OnPaint skips drawing only when both are, and Draw checks
		/// each one before drawing its decks, initiators and depths.
		/// </summary>
		HoleLoading _LeftLoading;				// left loading = plan loading
		HoleLoading _RightLoading;				// right loading = actual loading

        /// <summary>
        /// When set, values of the actual loading that were not entered are printed in italics;
        /// when clear, they are replaced by the inferred-value placeholder text.
        /// </summary>
        bool _ShowInferredValues;

        /// <summary>
        /// Display toggles filled by SetOptions, Assign and the static image helpers; _ShowDepth
        /// gates both depth-label helpers.
        /// </summary>
        bool _ShowHoleID = true;
		bool _ShowExplosivesLabel = true;
		bool _ShowWater = true;
		bool _ShowGrade = true;
		bool _ShowDiameter = true;
		bool _ShowDepth = true;

		/// <summary>
		/// Null when no hole data is set; DrawHoleID skips both null and empty identifiers.
		/// </summary>
		private string HoleID { get { return _HoleData != null ? _HoleData.HoleID : null; } }
		/// <summary>
		/// The inverse of _ShowExplosivesLabel, so initiator labels are drawn only when deck labels
		/// are hidden; both start at Left_Start + 5 for the left loading and would otherwise share
		/// that column.
		/// </summary>
		private bool ShowISLabel { get { return ( ! _ShowExplosivesLabel);	} }

		//-----------------  Drawing Data  -------------------
		int WID_HOLE;				// pixels width of hole
        /// <summary>
        /// Width of the left strip that holds the intercept bands, intercept labels and depth
        /// ruler; Draw sets it to 350 when printing and 70 otherwise.
        /// </summary>
        int WID_INTERCEPTS;
        int _HoleCentre;				// in drawing coords -- middle of hole
		int _HoleTop;					// in drawing coords -- top of hole
		int _HoleBot;					// in drawing coords -- bottom of hole
		int _HoleLeft;					// in drawing coords -- LH edge of hole
		int _HoleRight;					// in drawing coords -- RH edge of hole
		/// <summary>
		/// Height of "XXX" in the current font, measured at the start of each Draw; it is used to
		/// centre labels on a row and to step initiator labels upward.
		/// </summary>
		int TextHeight;
		/// <summary>
		/// X where the left label column begins, set by Draw to rect.Left plus WID_INTERCEPTS so
		/// labels start to the right of the intercept strip.
		/// </summary>
		int Left_Start;

        /// <summary>
        /// Draw and the deck and initiator helpers switch their widths to larger values while this
        /// is set.
        /// </summary>
        bool _Printing;		// if printing, normal font looks faint, so increase things
        /// <summary>
        /// Set by the static image helpers; it fixes the hole width at 40 px, widens deck labels to
        /// 80 px, shows stemming lengths, splits limits onto a second line and labels only decks
        /// longer than 2% of the loading.
        /// </summary>
        bool _Reporting;
		/// <summary>
		/// 0 turns horizon shading off; a value N above 0 tints every stratum band except band N
		/// across the full width. MAX_STRATA + 1 stands for the band below the last intercept.
		/// </summary>
		int _SelectedHorizon = 0;

        [field: NonSerialized] public AfterBrickPaint _AfterBrickPaint = null;
        #region Properties

        [System.ComponentModel.Browsable(false)]
		public bool Printing {
            get { return _Printing; }
            set { _Printing = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool Reporting
        {
            get { return _Reporting; }
            set { _Reporting = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int SelectedHorizon
        {
            get { return _SelectedHorizon; }
            set { _SelectedHorizon = value; }
        }

        /// <summary>
        /// Explicit interface member that forwards to the control's own Size, so resizing through
        /// ILoadingChart triggers OnResize and a repaint.
        /// </summary>
        Size ILoadingChart.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }
		#endregion
		#region File IO

		#region Constructors

		/// <summary>
		/// Parameterless constructor used by forms and by the static image helpers.
		/// </summary>
		public DualLoadingChart()
		{
            _LeftLoading = null;
            _HoleData = null;

            // Buffered user painting is switched on only outside remote terminal sessions; in a
            // remote session the panel keeps its default painting styles.
            if (!SystemInformation.TerminalServerSession)
			{
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			}
		}

		/// <summary>
		/// Container constructor; adding the control to the container ties its disposal to the
		/// container's.
		/// </summary>
		public DualLoadingChart(System.ComponentModel.IContainer container)
		{
			if (DesignMode) return;

            _LeftLoading = null;
			_HoleData = null;
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			if (!SystemInformation.TerminalServerSession)
			{
				SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			}
		}
		#endregion Constructors

		#endregion File IO
		#region UI
		#region Methods

		/// <summary>
		/// Layout depends entirely on the client rectangle and is recomputed on every Draw, so a
		/// resize only needs to invalidate.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			Invalidate();
		}

		/// <summary>
		/// Paints nothing beyond the base background in design mode or when no loading is set;
		/// otherwise it draws into the whole client rectangle.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (DesignMode) return;
            if (this._LeftLoading == null && this._RightLoading == null) return;
            Draw(e.Graphics, ClientRectangle);
		}


        #region Copy/paste from loading grid.

        /// <summary>
        /// A null holeLoading clears both loadings. Nothing is repainted here; the new data appears
        /// on the next paint or Draw call.
        /// </summary>
        public void SetLoading(IBlastHoleData holeData, IHoleLoading holeLoading)
        {
            _LeftLoading = holeLoading != null ? holeLoading.Loading : null;
            _RightLoading = holeLoading != null ? holeLoading.ActualLoading : null;
            _HoleData = holeData;
        }

        /// <summary>
        /// prefs must not be null. Deck labels stay on unless Explos is DontShow, and Refresh
        /// repaints at once with the new flags.
        /// </summary>
        public void SetOptions(LoadingChartPrefs prefs)
        {
            _ShowDiameter = prefs.ShowDiameter;
            _ShowGrade = prefs.ShowGrade;
            _ShowHoleID = prefs.ShowHoleId;
            _ShowWater = prefs.ShowWater;
            _ShowInferredValues = prefs.ShowInferredValues;

            _ShowExplosivesLabel = prefs.Explos != LoadDiaShowPosition.DontShow;
            Refresh();
        }

        /// <summary>
        /// chart is expected to be a DualLoadingChart, since its fields are read directly after the
        /// as cast. This chart is switched into printing mode, so its next Draw uses the larger
        /// printing sizes. The horizon selection, reporting flag and font are not copied.
        /// </summary>
        public void Assign(ILoadingChart chart)
        {
            var c = chart as DualLoadingChart;
            Printing = true;
            _LeftLoading = c._LeftLoading;
            _RightLoading = c._RightLoading;
            _HoleData = c._HoleData;
            _ShowDiameter = c._ShowDiameter;
            _ShowExplosivesLabel = c._ShowExplosivesLabel;
            _ShowGrade = c._ShowGrade;
            _ShowHoleID = c._ShowHoleID;
            _ShowWater = c._ShowWater;
            _ShowInferredValues = c._ShowInferredValues;
        }

        /// <summary>
        /// Renders a bitmap at the current client size through Draw rather than capturing the
        /// screen, so the copy has the same layout as the panel. Unlike OnPaint, it also draws when
        /// no loading is set.
        /// </summary>
        public void CopyToClipboard()
        {
            Bitmap bmp = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                this.Draw(gr, new Rectangle(0, 0, bmp.Width, bmp.Height));
                Clipboard.SetImage(bmp);
            }
        }

        /// <summary>
        /// Puts a vector copy on the clipboard, built by GetMetafile and handed over with the
        /// control's window handle.
        /// </summary>
        public void CopyMetafileToClipboard()
        {
            Metafile mf = GetMetafile();

            ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, mf);
        }

        /// <summary>
        /// Creates a bitmap of the loading chart.
        /// </summary>
        public static Bitmap GetImageUserPrefs(IBlastHoleData holeData, IHoleLoading holeLoading, int width, int height, float fontSize)
        {
            // The display flags come from the static ucLoadingChartPrefs settings rather than from
            // a prefs object. The caller owns the returned bitmap.
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                // The object initializer can set the private flags directly because the factory
                // method belongs to the same class.
                var chart = new DualLoadingChart
                            {
                                BackColor = Color.White,
                                _ShowInferredValues = ucLoadingChartPrefs.ShowInferredValues,
                                _ShowDiameter = ucLoadingChartPrefs.ShowDiameter,
                                _ShowGrade = ucLoadingChartPrefs.ShowGrade,
                                _ShowHoleID = ucLoadingChartPrefs.ShowHoleId,
                                _ShowWater = ucLoadingChartPrefs.ShowWater,
                                _ShowExplosivesLabel = ucLoadingChartPrefs.ExplDataPosition != LoadDiaShowPosition.DontShow,
                            };

                // Reporting mode and the requested font size must be set before Draw, because Draw
                // reads both when it computes widths and text height.
                chart.Reporting = true;
                chart.Font = new Font(chart.Font.FontFamily, fontSize);
                chart.SetLoading(holeData, holeLoading);
                chart.Draw(gr, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            return bmp;
        }

        /// <summary>
        /// Off-screen render with explicit prefs; the caller owns the returned bitmap.
        /// </summary>
        public static Bitmap GetImage(IBlastHoleData holeData, IHoleLoading holeLoading, LoadingChartPrefs chartPrefs, int width, int height, float fontSize)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                var chart = new DualLoadingChart();
                chart.BackColor = Color.White;
                chart.SetLoading(holeData, holeLoading);
                // Without prefs, every element is shown except inferred values, which fall back to
                // the placeholder.
                if (chartPrefs == null)
                {
                    chart._ShowInferredValues = false;
                    chart._ShowDiameter = true;
                    chart._ShowExplosivesLabel = true;
                    chart._ShowGrade = true;
                    chart._ShowHoleID = true;
                    chart._ShowWater = true;
                }
                else
                {
                    chart.SetOptions(chartPrefs);
                }
                chart.Reporting = true;
                chart.Font = new Font(chart.Font.FontFamily, fontSize);
                chart.Draw(gr, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            return bmp;
        }
        #endregion

        /// <summary>
        /// Maps a depth, 0 at the collar, linearly onto the rows between _HoleTop and _HoleBot,
        /// scaled by the longer loading so that both halves share one scale. For example, top 20,
        /// bottom 420, longest loading 20 and depth 5 give 5 / 20 × 400 = 100, so row 120. A
        /// zero-length hole maps every depth to _HoleTop, and depths past the longest loading fall
        /// below _HoleBot. Valid only after Draw has set the row fields.
        /// </summary>
        int GetDepthY(double depth)		// get a y value for depth		Check for a non-zero length
        {
            double maxLength = Math.Max(
                    this._LeftLoading != null ? this._LeftLoading.Length : 0,
                    this._RightLoading != null ? this._RightLoading.Length : 0);

            if (maxLength > 0.0)
            {
                return Convert.ToInt32(depth / (maxLength) * Convert.ToDouble(_HoleBot - _HoleTop)) + _HoleTop;
            }

            return _HoleTop;
        }


		/// <summary>
		/// Builds an enhanced metafile recorded into a memory stream. A screen device context is
		/// borrowed only as the reference for the metafile's resolution and is released before
		/// drawing starts. Draw then records the chart at the client size into the metafile.
		/// </summary>
		private Metafile GetMetafile()
		{
			MemoryStream ms         = new MemoryStream();
            Graphics     CreateGrpx = CreateGraphics();
            IntPtr       Hdc        = CreateGrpx.GetHdc();
            Metafile     mf         = new Metafile(ms, Hdc);
            CreateGrpx.ReleaseHdc();
            CreateGrpx.Dispose();
            using (Graphics gr = Graphics.FromImage(mf))
			{
				this.Draw(gr, new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height));
            }

			return mf;
		}

        #region Drawing Methods

        /// <summary>
        /// Any null along the context chain yields false.
        /// </summary>
        private bool AllowSubMsTiming()
        {
            return BlastContext.Context?.SPDesignData?.AllowSubMSTiming ?? false == true;
        }

        /// <summary>
        /// Chooses the number format key for EBS program times; the sub-millisecond format is used
        /// only when the design allows sub-millisecond timing.
        /// </summary>
        private string EbsTimeFormat()
        {
            return AllowSubMsTiming() 
                    ? UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND")
                    : UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
        }

        /// <summary>
        /// Recomputes the whole layout from rect on each call and then paints in layers: horizon
        /// tint, water, hole ID, diameter, grade line, hole outline, inconsistency warnings, decks,
        /// initiators, depth labels, and finally the intercept strip with its ruler.
        /// </summary>
        public void Draw(Graphics gr, Rectangle rect)
        {
            // Printing sizes are five times the screen sizes (350 vs 70 for the intercept strip,
            // 100 vs 20 for the hole) to make up for faint printed output.
            WID_INTERCEPTS = _Printing ? 350 : 70;
            WID_HOLE = _Printing ? 100 : 20;

            // Upper limit for the width of one label column, and the gap size.
            int WID_EXPL_LABEL = _Printing ? 1000 : 300;                // pixels width of labels area
            int GAP = _Printing ? 60 : 12;

            // Reporting overrides only the hole width; the intercept strip keeps its printing or
            // screen width.
            if (_Reporting)
                WID_HOLE = 40;

            // Antialiased text is set for this Graphics only and is restored in the finally block,
            // so a caller's Graphics returns to the system default even if a helper throws.
            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            try
            {
                using (Brush bkcolourBrush = new SolidBrush(BackColor))
                {
                    gr.FillRectangle(bkcolourBrush, rect);
                }

                // Bold font used only for the inconsistent-decks warning.
                Font top = new Font(Font, FontStyle.Bold);
                SizeF sz = gr.MeasureString("XXX", Font);
                TextHeight = Convert.ToInt32(sz.Height);

                Left_Start = rect.Left;

                // Screen example for a 400 px wide rect at x 0: hole 20, intercepts 70, gap 12.
                // Label width = min(300, (400 − 40 − 24) / 2) = 168, minus 70 gives 98. Hole start
                // = 10 + 70 + 98 = 178, centre = 178 + 20 = 198, edges at 188 and 208, collar at
                // row 20. A rect narrower than about 276 px makes the label width negative and
                // pulls the hole left.
                int _HoleStartX = WID_HOLE / 2;
                int _InterceptsX = WID_HOLE / 4;             // pixels width of labels area
                int _WidthLabels = Math.Min(WID_EXPL_LABEL, (rect.Width - WID_HOLE * 2 - GAP * 2) / 2);

                // Intercepts panel width offset
                _HoleStartX += WID_INTERCEPTS;
                Left_Start = rect.Left + WID_INTERCEPTS;
                _WidthLabels -= WID_INTERCEPTS;

                // The hole starts after half a hole width, the intercept strip and the left label
                // column.
                _HoleStartX += _WidthLabels;
                if (_HoleStartX < _WidthLabels) _HoleStartX += GAP;

                _InterceptsX += _WidthLabels;
                if (_HoleStartX < _WidthLabels) _InterceptsX += GAP;

                // The centre sits one further hole width to the right of the start. The top leaves
                // one hole width above it for the hole ID, which DrawHoleID centres at half that
                // height.
                _HoleCentre = rect.Left + _HoleStartX + WID_HOLE;
                _HoleTop = rect.Top + WID_HOLE;
                double maxLength = Math.Max(
                    this._LeftLoading != null ? this._LeftLoading.Length : 0,
                    this._RightLoading != null ? this._RightLoading.Length : 0);

                // For a zero-length hole the bottom collapses onto the top, so only the collar is
                // drawn; water, grade, decks, initiators and depth labels are skipped, and
                // GetDepthY returns the top row.
                bool isZeroLengthHole = maxLength == 0.0;
                if (!isZeroLengthHole)
                {
                    // The bottom keeps half a hole width of margin, plus one text line when the
                    // diameter is shown, because DrawDiameter writes below _HoleBot. For example,
                    // bottom 400, hole 20 and text height 15 give 390, then 375.
                    _HoleBot = rect.Bottom - WID_HOLE / 2;
                    if (_ShowDiameter)
                    {
                        _HoleBot = _HoleBot - TextHeight;
                    }
                }
                else
                {
                    _HoleBot = _HoleTop;
                }
                _HoleLeft = _HoleCentre - WID_HOLE / 2;
                _HoleRight = _HoleCentre + WID_HOLE / 2;

                // Horizons are painted first so that the tint lies under everything else.
                DrawHorizons(gr, rect, System.Drawing.Brushes.MistyRose);

                if (!isZeroLengthHole)
                {
                    DrawWater(gr, maxLength);
                }

                DrawHoleID(gr, rect);

                // The diameter comes from the hole data's own loading, not from either displayed
                // loading. For a zero-length hole it is still drawn, just under the collar.
                if (_HoleData != null && _HoleData.Loading != null)
                {
                    DrawDiameter(gr, _HoleData.Loading.Diameter);
                }

                // The grade line is drawn only when the grade is positive and no deeper than the
                // hole's length.
                if (_ShowGrade && !isZeroLengthHole
                               && _HoleData != null && _HoleData.Grade > 0.0 && _HoleData.Grade <= _HoleData.Length)
                {
                    DrawGrade(gr, _HoleData.Grade);
                }
                DrawHoleOutline(gr, isZeroLengthHole);
                {
                    // Each warning is centred 100 px above the middle of rect: over the left wall
                    // for the left loading and over the centre line for the right loading.
                    var size = gr.MeasureString(StrResources.stInconsistentDecks, top);
                    // Either loading may be missing here; OnPaint only returns early when both are null.
                    if (_LeftLoading?.Inconsistent == true)
                        gr.DrawString(StrResources.stInconsistentDecks, top, Brushes.Red,
                            new PointF(_HoleLeft - size.Width/2, rect.Top + (rect.Height - size.Height)/2 - 100));
                    if (_RightLoading?.Inconsistent == true)
                        gr.DrawString(StrResources.stInconsistentDecks, top, Brushes.Red,
                            new PointF(_HoleCentre - size.Width/2, rect.Top + (rect.Height - size.Height)/2 - 100));
                }
                // Decks come before initiators, so initiator marks and labels sit on top of the
                // deck fills.
                if (!isZeroLengthHole)
                {
                    if (_LeftLoading != null) DrawExplosives(gr, _LeftLoading, true);
                    if (_RightLoading != null) DrawExplosives(gr, _RightLoading, false);
                    if (_LeftLoading != null) DrawInitiators(gr, rect, _LeftLoading, true);
                    if (_RightLoading != null) DrawInitiators(gr, rect, _RightLoading, false);
                    if (_LeftLoading != null) DrawDepthsLeft(gr);
                    if (_RightLoading != null) DrawDepthsRight(gr);
                }
                // The intercept strip and ruler follow the left loading and fall back to the right
                // one.
                if (_LeftLoading != null || _RightLoading != null)
                    DrawInterceptLeft(gr, rect, _LeftLoading ?? _RightLoading);
            }
            finally
            {
                gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            }
        }

        /// <summary>
        /// Walks the stratum intercepts in order; each band runs from the last kept intercept to
        /// this one. An intercept below the previous one is ignored because the previous value is
        /// carried, so bands never get a negative height. Example: intercepts 3 and 7 then zeros,
        /// hole length 10, horizon 2 selected. Rows 0–3 are tinted, 3–7 are left clear, the zeros
        /// give zero-height bands, and the tail from 7 to 10 is tinted. The hole data's Loading
        /// must be set whenever a horizon is selected.
        /// </summary>
        private void DrawHorizons(Graphics gr, Rectangle rect, Brush HorizonDeselectBrush)
        {
			if (_SelectedHorizon > 0 && _HoleData != null)
			{
                var left_bound = rect.Left;
                var right_bound = rect.Right;

                double prev_stratum_right_bound = 0;
				double intercept = 0;
                
				for(int i = 0; i < CDDefinitions.MAX_STRATA; i++)
				{
					double stratum_right_bound = _HoleData.GetIntercept(i+1);

					if(stratum_right_bound >= prev_stratum_right_bound)
					{
						intercept = stratum_right_bound;
					}

					// A band is drawn only while the previous bound is still inside the hole and
					// some positive intercept has been seen.
					if(prev_stratum_right_bound < _HoleData.Loading.Length && intercept > 0)
					{
						stratum_right_bound = intercept;	// if doesn't reach next intercept, display to end

						// Bands are clipped at the hole data's loading length, while GetDepthY
						// scales by the longer displayed loading.
						if (stratum_right_bound > _HoleData.Loading.Length) 
							stratum_right_bound = _HoleData.Loading.Length;

						var starting_depth_Y = GetDepthY(prev_stratum_right_bound);
                        var ending_depth_Y = GetDepthY(stratum_right_bound);

						if (_SelectedHorizon != i+1)
						{
							gr.FillRectangle(
                                HorizonDeselectBrush,
							    left_bound, starting_depth_Y,
								right_bound - left_bound,
                                ending_depth_Y - starting_depth_Y);
						}
					}

                    // The last kept intercept, not the raw value, becomes the next band's start.
                    prev_stratum_right_bound = intercept;
				}

                // last area between last intercept and the bottom of the hole
                if (prev_stratum_right_bound < _HoleData.Loading.Length
                    && _SelectedHorizon != CDDefinitions.MAX_STRATA + 1)
                {
                    // The tail band from the last intercept to the bottom of the hole is horizon
                    // MAX_STRATA + 1, so it stays clear only when that number is selected.
                    var starting_depth_Y = GetDepthY(prev_stratum_right_bound);
                    var ending_depth_Y = GetDepthY(_HoleData.Loading.Length);

                    gr.FillRectangle(
                        HorizonDeselectBrush,
                        left_bound, starting_depth_Y,
                        right_bound - left_bound, ending_depth_Y - starting_depth_Y);
                }
            }
        }

        /// <summary>
        /// Water is measured up from the bottom of the hole. The band spans from WaterStart above
        /// the bottom to AmtWater above that, and extends 4 px past each wall and 4 px below its
        /// lower end. For example, length 12, start 0 and amount 3 fill depths 9 to 12. Wet sides
        /// are drawn as 3 px lines outside each wall, from WetSides above the bottom down to
        /// _HoleBot. Missing hole data gives 0 for every amount.
        /// </summary>
        private void DrawWater(Graphics gr, double loadingLength)
        {

            if (_ShowWater)                                                         // Draw water level if measures
            {
                Brush MyWaterBrush = Brushes.LightSteelBlue;
                using (Pen measP = new Pen(Color.LightSteelBlue, 3))
                {
                    double _waterAmt = _HoleData != null ? _HoleData.AmtWater ?? 0.0 : 0.0;
                    double _wetSides = _HoleData != null ? _HoleData.WetSides ?? 0.0 : 0.0;
                    double _waterStart = _HoleData != null ? _HoleData.WaterStart : 0.0;
                    bool _waterConflict = _HoleData != null ? _HoleData.WaterConflict : false;

                    int xStart = _HoleLeft - 4;
                    int xEnd = _HoleRight + 4;
                    int bottomWaterY = GetDepthY(loadingLength - _waterStart) + 4;
                    int topWaterY = GetDepthY(loadingLength - _waterAmt - _waterStart);
                    gr.FillRectangle(MyWaterBrush, xStart, topWaterY, xEnd - xStart, bottomWaterY - topWaterY);

                    xStart = _HoleLeft - 3;
                    topWaterY = GetDepthY(loadingLength - _wetSides);
                    xEnd = _HoleLeft - 3;
                    bottomWaterY = _HoleBot;
                    gr.DrawLine(measP, xStart, topWaterY, xEnd, bottomWaterY);

                    xStart = _HoleRight + 2;
                    topWaterY = GetDepthY(loadingLength - _wetSides);
                    xEnd = _HoleRight + 2;
                    bottomWaterY = _HoleBot;
                    gr.DrawLine(measP, xStart, topWaterY, xEnd, bottomWaterY);

                    // The conflict message is placed right of the hole, two hole widths from the
                    // centre, level with the hole ID band.
                    if (_waterConflict)
                    {
                        SizeF sz4 = gr.MeasureString(StrResources.stMeasuresConflict, Font);
                        int startY = _HoleTop + WID_HOLE / 2 - Convert.ToInt32(0.5f * sz4.Height);
                        int startX = _HoleCentre + WID_HOLE * 2;
                        gr.DrawString(StrResources.stMeasuresConflict, Font, Brushes.Red, startX, startY);
                    }
                }
            }
        }

        /// <summary>
        /// The identifier is centred horizontally on the hole and vertically in the band above the
        /// collar.
        /// </summary>
        private void DrawHoleID(Graphics gr, Rectangle rect)
        {
            if (_ShowHoleID)
            {
                if (!string.IsNullOrEmpty(HoleID))
                {
                    string id = HoleID;
                    SizeF sz = gr.MeasureString(id, Font);
                    int y = rect.Top + WID_HOLE / 2 - Convert.ToInt32(0.5f * sz.Height);
                    int x = _HoleCentre - Convert.ToInt32(0.5f * sz.Width);
                    gr.DrawString(id, Font, Brushes.Black, new PointF(x, y));
                }
            }
        }

        /// <summary>
        /// The text is the diameter symbol plus the formatted diameter with units, centred on the
        /// hole and starting half a text height below _HoleBot, within the line Draw reserved.
        /// </summary>
        private void DrawDiameter(Graphics gr, double diameter)
        {
            if (_ShowDiameter)																// On and not zero length
            {
                string diamString = "ø" + UnitsMgr.DisplayStrWithUnits((double)diameter,
                                                            UnitType.Diameter,
                                                            UIEditControlsMgr.UINumberFormat("DIAMETER"));
                SizeF sz2 = gr.MeasureString(diamString, Font);
                int y2 = _HoleBot + Convert.ToInt32(0.5f * sz2.Height);
                int x2 = _HoleCentre - Convert.ToInt32(0.5f * sz2.Width);
                gr.DrawString(diamString, Font, Brushes.Black, new PointF(x2, y2));
            }
        }

        /// <summary>
        /// A dotted horizontal line that runs one hole width past each wall at the grade depth;
        /// Draw also checks the flag and the depth range first.
        /// </summary>
        private void DrawGrade(Graphics gr, double loadingGrade)
        {
            if (_ShowGrade)																				// On and not zero length
            {
                using (Pen gradePen = new Pen(Color.Black))
                {
                    gradePen.DashStyle = DashStyle.Dot;
                    int x1 = _HoleLeft - WID_HOLE;
                    int x2 = _HoleRight + WID_HOLE;
                    int y1 = GetDepthY(loadingGrade);
                    int y2 = y1;
                    gr.DrawLine(gradePen, x1, y1, x2, y2);
                }
            }
        }

        /// <summary>
        /// The collar lines flare out half a hole width beyond each wall, and the walls use a 2 px
        /// pen. The bottom is closed only for a hole with length, so a zero-length hole shows just
        /// the collar.
        /// </summary>
        private void DrawHoleOutline(Graphics gr, bool isZeroLengthHole)
        {
            Pen blackPen = Pens.Black;
            using (Pen wideBlackPen = new Pen(Color.Black, 2))
            {
                gr.DrawLine(wideBlackPen, _HoleCentre - WID_HOLE, _HoleTop, _HoleLeft, _HoleTop);      // top left
                gr.DrawLine(wideBlackPen, _HoleLeft, _HoleTop, _HoleLeft, _HoleBot);            // left
                gr.DrawLine(wideBlackPen, _HoleRight, _HoleBot, _HoleRight, _HoleTop);            // right
                gr.DrawLine(wideBlackPen, _HoleRight, _HoleTop, _HoleCentre + WID_HOLE, _HoleTop);    // top right
                gr.DrawLine(blackPen, _HoleLeft, _HoleTop, _HoleRight, _HoleTop);             // top
                if (!isZeroLengthHole)																	// Draw bottom line for non 0 length hole
                    gr.DrawLine(wideBlackPen, _HoleLeft, _HoleBot, _HoleRight, _HoleBot);       // bottom
            }
        }

        /// <summary>
        /// Paints one loading into its half of the hole: the left loading between _HoleLeft and
        /// _HoleCentre, the right one between _HoleCentre and _HoleRight, each half a hole wide.
        /// The fill style is chosen from the explosive's Stemming, Packaged and Decoupled flags,
        /// and then a label is written for each deck.
        /// </summary>
        private void DrawExplosives(Graphics gr, HoleLoading loading, bool showLeft)
        {
            int widExplLabel = _Printing ? 100 : 40;

            if (_Reporting)
                widExplLabel = 80;

            using (Pen redPen = new Pen(Color.Red, 2))
            {
                using (Pen blackDashPen = new Pen(Color.Black))
                {
                    blackDashPen.DashStyle = DashStyle.Dash;
                    Pen blackPen = Pens.Black;

					// On the left, xFill is 1 px inside the wall and x is 4 px inside, so
					// decoupled fills look narrower than the hole. On the right, both start at the
					// centre line.
					int xFill = showLeft ? _HoleLeft + 1 : _HoleCentre;
					int x = showLeft ? _HoleLeft + 4 : _HoleCentre;
					int wid = WID_HOLE / 2;
                    for (int i = 0; i < loading.NumDecks; i++)
                    {
                        HoleLoadingDeck deck = loading.Decks[i];

                        int yTop = GetDepthY(deck.DeckStart);
                        int yBot = GetDepthY(deck.DeckEnd);

                        // Because the rows are integers, this skips any deck whose top and bottom
                        // fall on the same pixel row, such as a zero-length deck.
                        if (Math.Abs(yBot - yTop) < 0.1) continue;						// line segments too small to draw

                        // Loose stemming is filled solid in the deck colour, except for air, which
                        // is left unfilled. Packaged, decoupled stemming is shown as an 8 px
                        // ellipse at the deck top.
                        if (deck.Explosive.Stemming && !deck.Explosive.Packaged
                           && deck.Explosive.GetGRID() != ExplResource.GRID_AIR)
                        {
                            using (Brush stemSolidBrush = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                            {
                                gr.FillRectangle(stemSolidBrush, xFill, yTop + 1, wid - 1, yBot - yTop - 1);
                            }
                        }

                        else if (deck.Explosive.Stemming && deck.Explosive.Packaged && deck.Explosive.Decoupled)
                        {
                            gr.DrawEllipse(Pens.Black, xFill, yTop + 1, wid - 3, 8);      // stemming - packaged with explosives
                        }
                        else if (!deck.Explosive.Stemming && deck.Explosive.Packaged)
                        {
                            if (deck.Explosive.Decoupled || deck.Decoupled)
                            {
                                using (Brush explHatch = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                {
                                    gr.FillRectangle(explHatch, x, yTop + 1, wid - 4, yBot - yTop - 1);
                                }
                                for (int seg = yTop + 10; seg < yBot; seg += 10)
                                {
                                    gr.DrawLine(Pens.White, x, seg, x + wid - 2, seg);
                                }
                            }
                            else
                            {
                                using (Brush explSolid = new SolidBrush(LoadingColourLookup.GetDeckColor(deck)))
                                {
                                    gr.FillRectangle(explSolid, xFill, yTop + 1, wid - 1, yBot - yTop - 1);
                                }
                            }
                        }
                        else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && deck.Explosive.Decoupled)
                        {
                            using (Brush HB = new HatchBrush(HatchStyle.ForwardDiagonal,
                                                                LoadingColourLookup.GetDeckColor(deck),
                                                                Color.Transparent))
                            {
                                gr.FillRectangle(HB, x, yTop + 1, wid - 4, yBot - yTop - 1);
                            }
                            gr.DrawRectangle(blackPen, x, yTop, wid - 4, yBot - yTop);				// bulk explosives air decks
                        }
                        else if (!deck.Explosive.Stemming && !deck.Explosive.Packaged && !deck.Explosive.Decoupled)
                        {
                            using (Brush HB1 = new HatchBrush(HatchStyle.ForwardDiagonal,
                                                                LoadingColourLookup.GetDeckColor(deck),
                                                                Color.Transparent))
                            {
                                gr.FillRectangle(HB1, xFill, yTop + 1, wid - 1, yBot - yTop - 1);
                            }
                        }

                        int LeftLine = showLeft ? _HoleLeft : _HoleCentre;
                        int RightLine = showLeft ? _HoleCentre : _HoleRight;
                        gr.DrawLine(blackPen, LeftLine, yBot, RightLine, yBot);							// LHS base lines

                        // Between adjacent decks that have the same GRID, where the next deck is
                        // not a pillow, the boundary is drawn again with the dashed pen. The last
                        // deck has no following boundary.
                        if (i != loading.NumDecks - 1)
                        {
                            HoleLoadingDeck nextDeck = loading.Decks[i + 1];
                            if (deck.Explosive.GetGRID() == nextDeck.Explosive.GetGRID()
                            && !nextDeck.IsPillow)
                                gr.DrawLine(blackDashPen, LeftLine, yBot, RightLine, yBot);	// Same deck type but not pillow - dashed base
                            else
                                gr.DrawLine(blackPen, LeftLine, yBot, RightLine, yBot);
                        }

                        // The red upline mark is gated on the left loading's CordTracing for both
                        // halves and is drawn 3 px inside the half's left edge.
                        if (_LeftLoading?.CordTracing != null && deck.Upline)
                            gr.DrawLine(redPen, LeftLine + 3, yTop, LeftLine + 3, yBot);	// Line at lh side

                        if (_ShowExplosivesLabel)
                        {
                            // The label parts are: the abbreviation (with "(deleted)" for a
                            // deleted product), then the length or weight, then the limits text.
                            string[] _StrDeckDescrip = new string[] { deck.Explosive.Abbrev, "", "" };
                            if (deck.Explosive.IsDeleted)
                                _StrDeckDescrip[0] += "(deleted)";

                            // IsInferred ends up false only for an actual-loading deck whose
                            // explosive name was entered but whose weight was not, while inferred
                            // values are hidden. In that case the placeholder is printed instead
                            // of the label. Design decks always pass.
                            bool IsInferred1 = loading.LoadingType == HoleLoadingType.Actual
                                                    && !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Weight);

                            bool IsInferred2 = loading.LoadingType == HoleLoadingType.Actual
                                                    && !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.NameExpl);

                            bool IsInferred = IsInferred2 || !IsInferred1 || _ShowInferredValues;

                            if (deck.Explosive.Stemming)
                            {
                                if (!deck.IsEmpty)
                                {
                                    // Non-empty stemming is never treated as having an inferred
                                    // weight, so its label is not italicised.
                                    IsInferred1 = false;  // makes sure the label has a [ ] about it.
                                }

                                // Reports show the stemming length, with decimals taken from the
                                // DECK_LENGTH settings for the metric or imperial system.
                                if (_Reporting)
                                {
                                    int dp = 1;
                                    if (UnitsMgr.IsMetric)
                                        dp = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH")).NumDecimal;
                                    else
                                        dp = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_LENGTH")).NumDecimalImperial;

                                    _StrDeckDescrip[1] =
                                                        string.Format("{0:F" + dp.ToString()
                                                            + "} " + UnitsMgr.UnitStr(UnitType.Length),
                                                            UnitsMgr.Convert(deck.Length, UnitType.Length));
                                }
                            }
                            else
                            {

                                // Weights take their decimals from the DECK_WEIGHT settings, plus
                                // one when the stored weight (before unit conversion) is below 10.
                                // With 1 decimal, 8.25 is shown with two decimals and 12.5 with
                                // one.
                                string weight = "--" + UnitsMgr.UnitStr(UnitType.DeckWeight);
                                {
                                    int dp = 1;
                                    if (UnitsMgr.IsMetric)
                                        dp = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimal;
                                    else
                                        dp = ((UINumberEditSettings)UIEditControlsMgr.GetUIClassSettings("DECK_WEIGHT")).NumDecimalImperial;

                                    if (loading.LoadingType != HoleLoadingType.Actual)
                                    {
                                        if (deck.Weight < 10)
                                            dp += 1;

                                        weight = string.Format("{0:F" + dp.ToString() + "} " + UnitsMgr.UnitStr(UnitType.DeckWeight), UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight));
                                    }
                                    else
                                    {
                                        if (deck.Weight < 10)
                                            dp += 1;

                                        weight = string.Format("{0:F" + dp.ToString() + "} " + UnitsMgr.UnitStr(UnitType.DeckWeight), UnitsMgr.Convert(deck.Weight, UnitType.DeckWeight));
                                    }
                                }

                                _StrDeckDescrip[1] = weight;
                            }
                            // Limit sentinels: −1 means no limit, −2 means the deck length, and −3
                            // means the deck length reduced by MinLimitPC percent. For example, a
                            // length of 4 with 25% gives 3 (converted to display units).
                            double minLimit = UnitsMgr.Convert(deck.MinLimit, UnitType.Length);
                            if (deck.MinLimit == -2)
                                minLimit = UnitsMgr.Convert(deck.Length, UnitType.Length);
                            else if (deck.MinLimit == -3)
                                minLimit = UnitsMgr.Convert(deck.Length * (1.0 - deck.MinLimitPC / 100), UnitType.Length);
                            else if (deck.MinLimit == -1)
                                minLimit = -1;
                            string minText = minLimit.ToString("F1");
                            // Design loadings show the symbolic form instead of the number: "D"
                            // for the deck length, "D-25%" for a percentage, and nothing when
                            // there is no limit.
                            if (loading.LoadingType == HoleLoadingType.Design)
                            {
                                if (deck.MinLimit == -2)
                                    minText = "D";
                                else if (deck.MinLimit == -3)
                                    minText = "D-" + deck.MinLimitPC.ToString("F0") + "%";
                                else if (deck.MinLimit == -1)
                                    minText = "";
                            }

                            // The same sentinels apply to the maximum, but the percentage is
                            // added, so a length of 4 with 25% gives 5.
                            double maxLimit = UnitsMgr.Convert(deck.MaxLimit, UnitType.Length);
                            if (deck.MaxLimit == -2)
                                maxLimit = UnitsMgr.Convert(deck.Length, UnitType.Length);
                            else if (deck.MaxLimit == -3)
                                maxLimit = UnitsMgr.Convert(deck.Length * (1.0 + deck.MaxLimitPC / 100), UnitType.Length);
                            else if (deck.MaxLimit == -1)
                                maxLimit = -1;
                            string maxText = maxLimit.ToString("F1");
                            if (loading.LoadingType == HoleLoadingType.Design)
                            {
                                if (deck.MaxLimit == -2)
                                    maxText = "D";
                                else if (deck.MaxLimit == -3)
                                    maxText = "D+" + deck.MaxLimitPC.ToString("F0") + "%";
                                else if (deck.MaxLimit == -1)
                                    maxText = "";
                            }

                            // A limit appears only when it is at least 0, so −1 hides it. For
                            // example, min 2 and max 5 give "(Min2.0 Max5.0)"; an AutoLimit deck
                            // gets a trailing "*".
                            if ((minLimit >= 0) && (maxLimit >= 0))
                                _StrDeckDescrip[2] = string.Format("(Min{0} Max{1})", minText, maxText);
                            else if (minLimit >= 0)
                                _StrDeckDescrip[2] = string.Format("(Min{0})", minText);
                            else if (maxLimit >= 0)
                                _StrDeckDescrip[2] = string.Format("(Max{0})", maxText);

                            if (deck.AutoLimit)
                                _StrDeckDescrip[2] += "*";

                            // Italic marks a deck whose weight was inferred, but only while
                            // inferred values are shown.
                            FontStyle myFontStyle = (IsInferred1 && _ShowInferredValues) ? FontStyle.Italic : FontStyle.Regular;
                            using (Font MyBoldFont = new Font(Font, myFontStyle | FontStyle.Bold))
                            {
                                using (Font MyRegFont = new Font(Font, myFontStyle))
                                {
                                    // In reports, a deck with limits text uses two lines, and the
                                    // block is centred on the deck's middle.
                                    int labelCount = 1;

                                    if (_Reporting && _StrDeckDescrip[2] != "")
                                        labelCount = 2;

                                    SizeF sz = gr.MeasureString(_StrDeckDescrip[0], MyBoldFont);
                                    yTop = GetDepthY(deck.DeckCentre) - Convert.ToInt32(0.5f * labelCount * sz.Height);
                                    int x1, x2;
                                    // Left-loading labels start at the left label column and
                                    // right-loading labels start past the right wall. x2 is the
                                    // opposite column, where the PF target is written.
                                    if (showLeft)
                                    {
                                        x1 = Left_Start + 5;
                                        x2 = _HoleRight + widExplLabel;
                                    }
                                    else
                                    {
                                        x2 = Left_Start + 5;
                                        x1 = _HoleRight + widExplLabel;
                                    }


                                    if (_Reporting)
                                    {
                                        // In reports, only decks longer than 2% of the loading are
                                        // labelled; a 20 m loading labels decks over 0.4 m. Limits
                                        // go on a second line.
                                        if (deck.Length > loading.Length * 0.02)
                                        {
                                            string explosiveString = (IsInferred && _ShowExplosivesLabel) ?
                                                _StrDeckDescrip[0] + " " + _StrDeckDescrip[1] :
                                                    StrResources.stInferredValuePlaceholder +
                                                            UnitsMgr.UnitStr(UnitType.DeckWeight);

                                            gr.DrawString(explosiveString, MyBoldFont, Brushes.Black, x1, yTop);

                                            if (!string.IsNullOrEmpty(_StrDeckDescrip[2]) && IsInferred)
                                            {
                                                yTop += Convert.ToInt32(sz.Height);
                                                gr.DrawString(_StrDeckDescrip[2], MyRegFont, Brushes.Black, x1, yTop);
                                            }

                                            if (deck.PFAdjusted && deck.Variable && (IsInferred && _ShowExplosivesLabel))
                                                gr.DrawString(string.Format(StrResources.stPFtarget, deck.TargetPF), MyBoldFont, Brushes.Black, x2, yTop);
                                        }
                                    }
                                    else
                                    {
                                        string explosiveString = (IsInferred && _ShowExplosivesLabel) ?
                                            (_StrDeckDescrip[0] + " " + _StrDeckDescrip[1] + " " + _StrDeckDescrip[2]) :
                                                    StrResources.stInferredValuePlaceholder + UnitsMgr.UnitStr(UnitType.DeckWeight);

                                        // A product that fails IsValidCosmos gets a red cross
                                        // after its label text and a faint red box behind it.
                                        if (!deck.Explosive.IsValidCosmos)
                                        {
                                            sz = gr.MeasureString(explosiveString, MyRegFont);
                                            Pen bluePen = new Pen(Color.Red, 2);
                                            gr.DrawLine(bluePen, new PointF(x1 + sz.Width, yTop + 2),
                                                new PointF(x1 + sz.Width + 10, yTop + 12));
                                            gr.DrawLine(bluePen, new PointF(x1 + sz.Width + 10, yTop + 2),
                                                new PointF(x1 + sz.Width, yTop + 12));
                                            Brush redTransBrush = new SolidBrush(
                                                Color.FromArgb(31, 255, 0, 0));
                                            gr.FillRectangle(redTransBrush, x1, yTop, sz.Width, sz.Height);
                                        }
                                        gr.DrawString(explosiveString, MyRegFont, Brushes.Black, x1, yTop);

                                        if (deck.PFAdjusted && deck.Variable && ( IsInferred&& _ShowExplosivesLabel))
                                            gr.DrawString(string.Format(StrResources.stPFtarget, deck.TargetPF), MyBoldFont, Brushes.Black, x2, yTop);

                                    }
                                }
                            }
                        }
                    } //for each deck
                } //using pen
            }
        }

        /// <summary>
        /// Marks each initiation point of a loading in depth order near the left wall for both
        /// halves. Points that land on the same pixel row are placed 4 px apart to the right, and
        /// their labels keep stacking upward from that row's anchor. A new row resets x and centres
        /// the label anchor on the row.
        /// </summary>
        private void DrawInitiators(Graphics gr, Rectangle rect, HoleLoading loading, bool showLeft)
        {
            int _WidthInitiator = _Printing ? 20 : 4;

            using (Pen redPen = new Pen(Color.Red, 2))
            {
                int prevY = -1;
                int NUM_INITIATORS_INDENT = rect.Top;
                int x = _HoleLeft + 2;

                foreach (InitiationPoint h in loading.InitPointsByDepth())	// for each item to paint
                {
                    int y = GetDepthY(h.Depth);

                    if (y == prevY)
                        x += 4;
                    else
                    {
                        x = _HoleLeft + 2;
                        NUM_INITIATORS_INDENT = y - TextHeight / 2;
                    }
                    prevY = y;

                    // Initiator point
                    if (h.Primer == null)
                    {
                        gr.DrawEllipse(Pens.Black, x, y - 2, _WidthInitiator, _WidthInitiator);
                        gr.FillEllipse(Brushes.Black, x, y - 2, _WidthInitiator, _WidthInitiator);
                    }
                    else
                    {
                        gr.DrawRectangle(Pens.Black, x, y - _WidthInitiator + 1,
                                                         _WidthInitiator - 1, _WidthInitiator + 1);
                        gr.FillRectangle(Brushes.Black, x, y - _WidthInitiator + 1,
                                                        _WidthInitiator - 1, _WidthInitiator + 1);
                    }

                    // A red cross marks a selector that has lengths but no chosen length index.
                    if (h.Selector != null && h.ISLengthInx < 0 && h.Selector.HasLengths())			// indicate a selected length
                    {
                        // draw X on the dot
                        gr.DrawLine(redPen, x - 3, y - 4, x + 5, y + 4);
                        gr.DrawLine(redPen, x - 3, y + 4, x + 5, y - 4);
                    }

                    // PADL thing - draw up connections
                    if (h.Selector != null && h.Selector.ItemType == SelectorType.ISPAL_OTHER)
                    {
                        // Padlock clips get a red link up to the nearest upline, taken from the
                        // decks of the loading being drawn by this initiator's deck index.
                        if (_LeftLoading?.CordTracing != null && !loading.Decks[h.DeckInx].Upline
                                                             && h.GetNearestUpline() > 0)
                            gr.DrawLine(redPen, _HoleLeft + 3, GetDepthY(h.GetNearestUpline()), _HoleLeft + 3, y);
                    }
                    // The primer line is written at the anchor, which then rises by four fifths of
                    // a line; the selector label goes above it, and the anchor rises a full line.
                    // With a text height of 15 and a row at y, the primer is at y−7, the selector
                    // at y−19, and the next label at y−34.
                    if (ShowISLabel)																	// Print ISLabels
                    {
                        string format = UIEditControlsMgr.UINumberFormat("DELAY_TIME");
                        string labelStr;
                        int labelX;
                        if (showLeft)
                            labelX = Left_Start + 5;
                        else
                            labelX = _HoleRight + 20;

                        if (h.Selector != null)
                        {
                            string selAbbrev = h.Selector.DeviceResource.Abbrev;
                            if (h.Selector.DeviceResource.IsDeleted)
                                selAbbrev = selAbbrev + "(" + StrResources.stDeleted + ")";

                            // EBS selectors show their program time, or "(-)ms" when it is
                            // undefined. Other selectors show Nom2 if IsGoldDet, otherwise Nom1 if
                            // they have a delay, otherwise just the abbreviation. Selectors with
                            // lengths also get the used length.
                            if (h.Selector.IsEBS())
                            {
                                if (h.ProgramTime != ISResource.EBS_UNDEF_TIME)
                                    labelStr = String.Format("{0} {1:" + EbsTimeFormat() + "}ms", selAbbrev,
                                                                h.ProgramTime);
                                else
                                    labelStr = String.Format("{0} (-)ms", selAbbrev);
                            }
                            else if (h.Selector.IsGoldDet())
                                labelStr = String.Format("{0} {1:" + format + "}ms", selAbbrev,
                                                               h.Selector.DeviceResource.Nom2);
                            else if (h.Selector.HasDelay())
                                labelStr = String.Format("{0} {1:" + format + "}ms", selAbbrev,
                                                               h.Selector.DeviceResource.Nom1);
                            else
                                labelStr = String.Format("{0}", selAbbrev);

                            if (h.Selector.HasLengths())
                            {
                                labelStr += String.Format(" {0:" + format + "}{1}",
                                    UnitsMgr.Convert(h.Selector.GetLengthUsed(h.ISLengthInx), UnitType.Length),
                                    UnitsMgr.UnitStr(UnitType.Length));
                            }
                        }
                        else
                            labelStr = "";

                        if (h.Primer != null)
                        {
                            string wght = UnitsMgr.DisplayStrWithUnits((Double)(h.Primer.PackWght * h.PrimerCount),
                                                                UnitType.ProductWeight,
                                                                UIEditControlsMgr.UINumberFormat("PRIMER_WEIGHT"));
                            string primerAbbrev = h.Primer.PackName;
                            if (h.Primer.IsDeleted)
                                primerAbbrev = primerAbbrev + "(" + StrResources.stDeleted + ")";

                            string primerStr = String.Format("{0} x{1}", primerAbbrev, h.PrimerCount);
                            gr.DrawString(primerStr, Font, Brushes.Black, new PointF(labelX, NUM_INITIATORS_INDENT));
                            NUM_INITIATORS_INDENT = NUM_INITIATORS_INDENT - TextHeight + TextHeight / 5;		// Next line slightly closer
                        }

                        gr.DrawString(labelStr, Font, Brushes.Black, new PointF(labelX, NUM_INITIATORS_INDENT));
                        NUM_INITIATORS_INDENT = NUM_INITIATORS_INDENT - TextHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the end depth of every deck that has a length, right-aligned 4 px left of the
        /// hole wall and centred on the deck's bottom row. Draw calls this only when a left loading
        /// exists.
        /// </summary>
        private void DrawDepthsLeft(Graphics gr)
        {
            if (!_ShowDepth)
                return;

            var decksWithLength = _LeftLoading.Decks.Where(d => d.Length > 0);

            foreach (HoleLoadingDeck deck in decksWithLength)
            {
                string deckEndStr = UnitsMgr.Convert(deck.DeckEnd, UnitType.Length)
                                        .ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH"));

                SizeF sz = gr.MeasureString(deckEndStr, Font);
                int y = GetDepthY(deck.DeckEnd) - Convert.ToInt32(sz.Height) / 2;
                int x = _HoleLeft - 4 - Convert.ToInt32(sz.Width);
                gr.DrawString(deckEndStr, Font, Brushes.Black, x, y);
            }
        }

        private void DrawDepthsRight(Graphics gr)
        {
            if (!_ShowDepth)
                return;

            var decksWithLength = _RightLoading.Decks.Where(d => d.Length > 0);

            using (Font italFont = new Font(Font, FontStyle.Italic))
            {
                string topOfHoleStr = "";
                // Hole data that is not a BaseHole, or has no measured length, is treated as
                // unmeasured. Its length label becomes the placeholder, or an italic number when
                // inferred values are shown.
                BaseHole hole = _HoleData as BaseHole;
                bool isZeroLengthOrUnmeasuredHole = hole == null || !hole.MeasuredLength.HasValue;
                topOfHoleStr = !isZeroLengthOrUnmeasuredHole || _ShowInferredValues ? UnitsMgr.Convert(_RightLoading.Length,
                                                                    UnitType.Length)
                                                                    .ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH")) :
                                                                                    StrResources.stInferredValuePlaceholder;
                topOfHoleStr += UnitsMgr.UnitStr(UnitType.Length);
                Font font = isZeroLengthOrUnmeasuredHole && _ShowInferredValues ? italFont : Font;
                SizeF sz = gr.MeasureString(topOfHoleStr, font);
                // The length label sits right of the hole at the row of the right loading's
                // length.
                int y = GetDepthY(_RightLoading.Length) - Convert.ToInt32(sz.Height) / 2;
                int x = _HoleRight + 4;
                gr.DrawString(topOfHoleStr, font, Brushes.Black, x, y);

                foreach (HoleLoadingDeck deck in decksWithLength)
                {
                    // A deck whose horizon was not entered is treated as inferred. If such a deck
                    // starts at or above the collar it gets no label; otherwise its start is
                    // written like the length label.
                    isZeroLengthOrUnmeasuredHole = !deck.ActualsEnteredForProperties.HasFlag(DeckProperties.Horizon);
                    if (isZeroLengthOrUnmeasuredHole && deck.DeckStart <= 0)
                        continue;
                    string deckStartStr = !isZeroLengthOrUnmeasuredHole || _ShowInferredValues ? UnitsMgr.Convert(deck.DeckStart,
                                                                        UnitType.Length)
                                                                        .ToString(UIEditControlsMgr.UINumberFormat("HOLE_LENGTH")) :
                                                                                    StrResources.stInferredValuePlaceholder;
                    deckStartStr += UnitsMgr.UnitStr(UnitType.Length);
                    font = isZeroLengthOrUnmeasuredHole && _ShowInferredValues ? italFont : Font;
                    sz = gr.MeasureString(deckStartStr, font);
                    y = GetDepthY(deck.DeckStart) - Convert.ToInt32(sz.Height) / 2;
                    x = _HoleRight + 4;
                    gr.DrawString(deckStartStr, font, Brushes.Black, x, y);
                }
            }
        }

        /// <summary>
        /// Draws the strip at the left edge: blue "depth letter&gt;" labels and 10 px bands that
        /// alternate silver and black, then a white depth ruler. With hole data, strata come from
        /// its intercepts, and the hole data's Loading must be set. Without it, strata come from
        /// the decks of the given loading, which must not be null.
        /// </summary>
        private void DrawInterceptLeft(Graphics gr, Rectangle rect, HoleLoading loading)
        {
            double prevRightStratumBound = 0;
            double interceptRight = 0;
            int prevLayDirection = 0;

            int l, r, t, b;

            if (_HoleData != null)
            {
                for (var n = 0; n < CDDefinitions.MAX_STRATA; n++)
                {
                    var rightStratumBound = (double)_HoleData.GetIntercept(n + 1);

                    if (rightStratumBound >= 0 && rightStratumBound <= _HoleData.Loading.Length)
                    {
                        // The format puts the depth first and then the stratum letter counted from
                        // A, so stratum index 1 at 3.5 reads "3.5 B>". Negative intercepts and
                        // intercepts past the hole get no label.
                        gr.DrawString(string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") +
                                                    "} {0}>", (char)(Convert.ToInt32('A') + n),
                                                    UnitsMgr.Convert(rightStratumBound, UnitType.Length)),
                                Font, Brushes.Blue, new PointF(rect.Left + 11, GetDepthY(rightStratumBound) - TextHeight / 2));
                    }

                    // The same carry-forward as in DrawHorizons: a smaller intercept keeps the
                    // previous bound, so bands only move downward. Band colour alternates with the
                    // stratum index.
                    if (rightStratumBound >= prevRightStratumBound)
                        interceptRight = rightStratumBound;

                    if (prevRightStratumBound < _HoleData.Loading.Length && interceptRight > 0)
                    {
                        rightStratumBound = interceptRight;

                        if (rightStratumBound > _HoleData.Loading.Length)
                            rightStratumBound = _HoleData.Loading.Length;

                        l = rect.Left + 2;
                        t = GetDepthY(prevRightStratumBound);
                        b = GetDepthY(rightStratumBound);
                        if (n % 2 == 0)
                            gr.FillRectangle(Brushes.Silver, l, t, 10, b - t);
                        else
                            gr.FillRectangle(Brushes.Black, l, t, 10, b - t);
                    }

                    prevRightStratumBound = interceptRight;
                }
                // With hole data, the colour of the tail below the last intercept follows the
                // parity of MAX_STRATA.
                prevLayDirection = CDDefinitions.MAX_STRATA;
            }
            else if (loading != null)
            {
                for (var n = 0; n < loading.Decks.Count; n++)
                {
                    var deck = loading.Decks[n];

                    // Only decks with a positive Strata start a band. The band's colour parity is
                    // offset by the loading's FirstIntercept, and its letter comes from the deck's
                    // Strata.
                    if (deck.Strata > 0)
                    {
                        prevLayDirection = deck.Strata;

                        var rightStratumBound = deck.DeckStart;

                        if (rightStratumBound >= 0 && rightStratumBound <= loading.Length)
                        {
                            gr.DrawString(string.Format("{1:" + UIEditControlsMgr.UINumberFormat("INTERCEPT") +
                                                        "} {0}>", (char)(Convert.ToInt32('A') + deck.Strata - 1),
                                                        UnitsMgr.Convert(rightStratumBound, UnitType.Length)),
                                    Font, Brushes.Blue, new PointF(rect.Left + 11, GetDepthY(rightStratumBound) - TextHeight / 2));
                        }

                        if (rightStratumBound >= prevRightStratumBound)
                            interceptRight = rightStratumBound;

                        if (prevRightStratumBound < loading.Length && interceptRight > 0)
                        {
                            rightStratumBound = interceptRight;

                            if (rightStratumBound > loading.Length)
                                rightStratumBound = loading.Length;

                            l = rect.Left + 2;
                            t = GetDepthY(prevRightStratumBound);
                            b = GetDepthY(rightStratumBound);
                            if ((deck.Strata + loading.FirstIntercept) % 2 == 0)
                                gr.FillRectangle(Brushes.Silver, l, t, 10, b - t);
                            else
                                gr.FillRectangle(Brushes.Black, l, t, 10, b - t);
                        }

                        prevRightStratumBound = interceptRight;
                    }
                }

                // Without hole data, the tail from the last start to the end is filled in the last
                // stratum's colour. interceptRight is then moved to the end so the shared tail
                // step below does nothing.
                l = rect.Left + 2;
                t = GetDepthY(interceptRight);
                b = GetDepthY(loading.Length);
                if (prevLayDirection % 2 == 0)
                    gr.FillRectangle(Brushes.Silver, l, t, 10, b - t);
                else
                    gr.FillRectangle(Brushes.Black, l, t, 10, b - t);

                interceptRight = loading.Length;
            }

            // Fills from the last kept intercept to the end of the loading, in the colour given by
            // prevLayDirection.
            if (interceptRight < loading.Length)
            {
                l = rect.Left + 2;
                t = GetDepthY(interceptRight);
                b = GetDepthY(loading.Length);
                if (prevLayDirection % 2 == 0)
                    gr.FillRectangle(Brushes.Silver, l, t, 10, b - t);
                else
                    gr.FillRectangle(Brushes.Black, l, t, 10, b - t);
            }

            //Depth ruler
            for (double k = 1; k < loading.Length; k++)
            {
                // One tick per whole unit of stored depth, from 1 up to just under the length;
                // Round(k / 10 × 10) is just k. Multiples of 10 start at +2 px, multiples of 5 at
                // +5 and others at +8, and all end at +12. A length of 12 gives ticks 1 to 11,
                // long at 10 and medium at 5.
                if (Convert.ToInt32(Math.Round(k / 10 * 10)) % 10 == 0)
                    l = rect.Left + 2;
                else
                {
                    if (Convert.ToInt32(Math.Round(k / 10 * 10)) % 10 == 5)
                        l = rect.Left + 5;
                    else
                        l = rect.Left + 8;
                }

                r = rect.Left + 12;
                t = GetDepthY(k);

                gr.DrawLine(Pens.White, l, t, r, t);
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
