/*
 * Holds the drawing surface, the plot geometry, the depth-to-pixel scales and the pens, brushes
 * and font that view objects use to draw a loading-scheme depth profile. The constructor stores
 * the bounds, margin, maximum depth and scheme, then calls Setup to derive the plot corners and
 * scales, then creates the drawing resources. View objects read these public fields directly when
 * drawing. Setup must be called again after Left, Top, Width, Height, Margin, MaxDepth or Scheme
 * change, or the derived points and scales go stale.
 */
using Galmevo.CommonDesign.Classes;
using System.Drawing;

namespace Galmevo.CommonDesign.Controls
{
    public class GraphicsResources
    {
        /// <summary>
        /// Pixels reserved above the plot area; LeftPt and RightPt are both pushed down by this
        /// amount plus Margin.
        /// </summary>
        public const int TOP_BAR = 50;
        public const int GRADE_XTRA = 10;
        public const int DEPTH_MARKER_WD = 10;
        public const int GRADE_MARKER_WD = 35;
        public const int GRADE_MARKER_HT = 20;
       

        public SchemeAlternative Scheme;

        /// <summary>
        /// Graphics device context.
        /// </summary>
        public Graphics Graphics;

        public int Left, Top, Width, Height;

        public int Margin;

        public PointF LeftPt;

        public PointF RightPt;

        public PointF BotRightPt;

        public PointF BotLeftPt;

        public PointF LeftMidPt;

       
        public PointF VertOfs;

        public PointF HorzOfs;

        public PointF GradePt;

        public PointF GradePt2;

        public float XScale;

        public float YScale;

        public float MaxDepth;

        public Pen BenchPen;

        public Pen HorizonPen;

        public Pen GradePen;

        public Pen GradeMarkerPen;
        public Pen DepthFencePen;
        public Pen RangeFencePen;

        public Brush GradeMarkerBrush;


        public Pen DepthMarkerPen;
        public Brush DepthMarkerBrush;

        public Brush TextBrush;

        public Brush ExplRegionBrush;

        public Brush StemRegionBrush;

        public Brush HorizonBrush;

        public Font GradeFont;


        /// <summary>
        /// Setup runs before any pen or brush exists, so it must only compute geometry.
        /// </summary>
        public GraphicsResources(Graphics graphics, SchemeAlternative scheme, Font font, int left, int top, int width, int height, int margin, double maxDepth)
        {
            Graphics = graphics;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            Margin = margin;
            MaxDepth = (float) maxDepth;
            Scheme = scheme;
            Setup();

            // Setup pens 
            BenchPen = new Pen(Color.DarkGray, 2);
            HorizonPen = new Pen(Color.Blue, 2);

            GradePen = new Pen(Color.Black);
            GradePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            RangeFencePen = new Pen(Color.Salmon, 2);
            RangeFencePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            DepthFencePen = new Pen(Color.Blue);
            DepthFencePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            TextBrush = Brushes.Black;

            GradeMarkerPen = new Pen(Color.Red);
            GradeMarkerBrush = new SolidBrush(Color.Salmon);

            DepthMarkerPen = new Pen(Color.Blue);
            DepthMarkerBrush = new SolidBrush(Color.AliceBlue);

            GradeFont = new Font(font, FontStyle.Bold);
            ExplRegionBrush = new SolidBrush(Color.LightPink);
            StemRegionBrush = new SolidBrush(Color.LightGray);
            HorizonBrush = new SolidBrush(Color.Blue);

        }

        public void Setup()
        {
            // Without a scheme, every point and scale keeps its default of zero, so anything drawn
            // collapses onto the origin.
            if (Scheme == null)
                return;

            LeftPt = new PointF(Left + Margin, Top + Margin + TOP_BAR);
            RightPt = new PointF(Left + Width - Margin, Top + Margin + TOP_BAR);
            // Plot height and width in pixels; for example Width 400, Height 300 and Margin 10
            // give HorzOfs.X 380 and VertOfs.Y 230, with LeftPt at (Left+10, Top+60).
            VertOfs = new PointF(0, Height - 2 * Margin - TOP_BAR);
            HorzOfs = new PointF(Width - 2*Margin, 0);
            BotLeftPt = LeftPt.Add(VertOfs);
            BotRightPt = RightPt.Add(VertOfs);
            LeftMidPt = new PointF(LeftPt.X, LeftPt.Y + VertOfs.Y / 2);

            // A zero MaxDepth leaves the scales at their previous values (zero on the first call),
            // which avoids dividing by zero.
            if (MaxDepth != 0)
            {
                // Pixels per depth unit on each axis; 380 pixels over a MaxDepth of 20 gives an
                // XScale of 19.
                XScale = HorzOfs.X / MaxDepth;
                YScale = VertOfs.Y / MaxDepth;
            }

            // The grade line sits Scheme.Height scaled units below the plot top and starts
            // GRADE_XTRA pixels left of the plot.
            GradePt = LeftPt.Add(new PointF(-GRADE_XTRA, (float)(Scheme.Height * YScale)));

            GradePt2 = LeftPt.Add(new PointF(GRADE_XTRA + Width, (float)(Scheme.Height * YScale)));
            
            
        }

        /// <summary>
        /// Returns the size of the letter "N" in the given font, scaled by xs and ys, so text
        /// offsets grow with the font.
        /// </summary>
        public PointF TextOffset(Font f, float xs, float ys)
        {
            SizeF size = Graphics.MeasureString("N", f);
            return new PointF(size.Width * xs, size.Height * ys);
        }

        /// <summary>
        /// Gives the vertical pixel offset where the deck stack starts at a given depth: 0 for
        /// CollarRegion, a null scheme or any other type; for Strata, half of (Height - depth)
        /// scaled, e.g. Height 12, depth 8, YScale 10 gives 20.
        /// </summary>
        public float StartDecks(double depth)
        {
            if (Scheme?.SchemeType == LoadingSchemeType.CollarRegion)
                return 0;
            else if (Scheme?.SchemeType == LoadingSchemeType.Strata)
                return (float)(Scheme.Height - depth) * YScale / 2;

            return 0; 

        }

    }
}
