/*
 * Builds a two-page landscape form in a DevExpress PrintingSystem and can export it to PDF. The
 * first page holds bordered tables, yes/no boxes, write-in rules and two images drawn from the
 * blast's profile and cut. The second page holds a header side bar with a logo and several framed
 * areas. Every position is a fraction of the printable page, so the constructor builds the
 * document once and both page-setting event handlers rebuild it. Fonts are created for each build
 * and disposed at its end, and Dispose detaches the handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.Printing
{
    /// <summary>
    /// Owns the layout code for the blast report, while the PrintingSystem is supplied by the
    /// caller. The PrintingSystem's graph unit is set to Document units, which are 1/300 inch, and
    /// every rectangle, measurement and MM conversion below uses that unit.
    /// </summary>
    public class AlteVikPrintManager : IDisposable
    {
        /// <summary>
        /// Source of the pixels-per-metre value and the pixel size that SetPrintScale uses to match
        /// the on-screen scale.
        /// </summary>
        private readonly EVOpenGLControl _Viewport;
        /// <summary>
        /// Blast whose profile and cut are drawn as images into the preinspection table.
        /// </summary>
        private readonly SPTBlast _Blast;
        private readonly bool _BlackAndWhite;
        /// <summary>
        /// Scale denominator. The constructor sets it to 0, and 0 selects the match-the-screen
        /// branch in both SetPrintScale overloads.
        /// </summary>
        private readonly double _UserPrintScale;
        /// <summary>
        /// Document units per model metre, written only by the SetPrintScale overloads.
        /// </summary>
        private double _PrintScale;
        public PaperKind _PaperKind;
        private readonly PrintingSystem _PrintingSystem;
        /// <summary>
        /// The three fonts live only while a document is being built. CreateDocument creates them,
        /// CreateDetail swaps them for one-point-smaller versions before the second page, and
        /// CreateDocument disposes them after the bricks are drawn.
        /// </summary>
        private Font _DefaultFont;
        private Font _SmallFont;
        private Font _SmallItalicFont;
        /// <summary>
        /// The constructor overwrites this initial 3.5 with its textSize argument.
        /// </summary>
        private readonly double _TextSize = 3.5;

        /// <summary>
        /// Order matters here. The page unit is set before anything is measured, the margins and
        /// landscape mode are applied before the event handlers are attached so those changes
        /// cannot start a rebuild, and the first document is built last against the final page
        /// size.
        /// </summary>
        public AlteVikPrintManager(PrintingSystem ps, EVOpenGLControl viewport, double textSize, bool blackAndWhite, SPTBlast blast)
        {
            _PrintingSystem = ps;
            _Viewport = viewport;
            _UserPrintScale = 0;
            _TextSize = textSize;
            _BlackAndWhite = blackAndWhite;
            _Blast = blast;
            // Document units (1/300 inch) make ClientPageSize, MeasureString and the MM helper
            // share one coordinate system.
            _PrintingSystem.Graph.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            DefaultSettings();
            _PrintingSystem.PageSettings.Landscape = true;
            _PrintingSystem.AfterMarginsChange += printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged += printingSystem1_PageSettingsChanged;
            CreateDocument();
        }

        /// <summary>
        /// Fills the PDF metadata, then rebuilds the document before exporting so the file reflects
        /// the current page settings. The title is the bare file name, so "C:\out\Blast12.pdf"
        /// gives the title "Blast12".
        /// </summary>
        public void ExportDocument(string filename)
        {
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = Properties.strResources.stPdfPropertiesSubject;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = Path.GetFileNameWithoutExtension(filename);
            // The PDF is left uncompressed and images are not converted to JPEG, so the profile
            // and cut bitmaps keep their pixels. The JPEG quality setting applies only to images
            // that are stored as JPEG.
            _PrintingSystem.ExportOptions.Pdf.Compressed = false;
            _PrintingSystem.ExportOptions.Pdf.ConvertImagesToJpeg = false;
            _PrintingSystem.ExportOptions.Pdf.ImageQuality = PdfJpegImageQuality.Highest;
            CreateDocument();
            _PrintingSystem.ExportToPdf(filename);
        }

        /// <summary>
        /// Runs in DefaultSettings and in both event handlers before each rebuild. Its body only
        /// checks for a missing printing system.
        /// </summary>
        public void SettingsChanged()
        {
            if (_PrintingSystem == null) return;
        }

        /// <summary>
        /// Gives the scale without a paper size. With _UserPrintScale 0 it copies the viewport's
        /// pixels per metre. Otherwise it divides the document units in one metre by the scale
        /// denominator: 1000 mm is 11811 document units, so a scale of 100 gives about 118 units
        /// per metre, which is 10 mm on paper.
        /// </summary>
        private void SetPrintScale()
        {
            if (_UserPrintScale == 0)
                _PrintScale = (float)_Viewport.PixelsPerMetre();
            else
                _PrintScale = GraphicsUnitConverter.Convert(1000, GraphicsUnit.Millimeter, GraphicsUnit.Document) / _UserPrintScale;
        }
        /// <summary>
        /// Fits the viewport onto the paper along its limiting side. With a 1000×500 px viewport
        /// (ratio 2) and 3000×2000 paper (ratio 1.5), the paper is relatively narrower, so width
        /// binds and the scale is pixelsPerMetre × 3000 / 1000, three times the screen value. A
        /// non-zero _UserPrintScale uses the same fixed formula as the other overload.
        /// </summary>
        private void SetPrintScale(SizeF paperSize)
        {
            if (_UserPrintScale == 0)
            {
                // Adjust print scale according to page margins and size, to print the 3D viewport at the same scale as on screen.
                var paperRatio = paperSize.Width / paperSize.Height;
                // The cast to double keeps the fraction, because integer division of 1000 by 600
                // would give 1.
                var vpRatio = (double)_Viewport.Width / _Viewport.Height;

                // A paper ratio below the viewport ratio means the viewport is the wider shape, so
                // the paper width decides how far it can stretch. Otherwise the paper height
                // decides.
                _PrintScale = paperRatio < vpRatio
                    ? (_Viewport.PixelsPerMetre() * paperSize.Width) / (float)_Viewport.Width
                    : (_Viewport.PixelsPerMetre() * paperSize.Height) / (float)_Viewport.Height;
            }
            else
                _PrintScale = GraphicsUnitConverter.Convert(1000, GraphicsUnit.Millimeter, GraphicsUnit.Document) / _UserPrintScale;
        }

        #region Reporting code

        /// <summary>
        /// Applies equal 40-unit margins on all sides and landscape orientation when a printing
        /// system is present. It then calls SettingsChanged, which itself returns at once when no
        /// printing system is present.
        /// </summary>
        protected void DefaultSettings()
        {
            if (_PrintingSystem != null)
            {
                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.TopMargin = 40;
                _PrintingSystem.PageSettings.RightMargin = 40;
                _PrintingSystem.PageSettings.BottomMargin = 40;

                _PrintingSystem.PageSettings.LeftMargin = 40;
                _PrintingSystem.PageSettings.Landscape = true;
            }
            SettingsChanged();
        }

        /// <summary>
        /// Rebuilds the whole document. Begin and End bracket all brick creation, fresh fonts are
        /// made because each earlier build disposed its fonts, and CreateDetail lays out both pages
        /// in between.
        /// </summary>
        private void CreateDocument()
        {
            // Document must be opened before any bricks are added
            _PrintingSystem.Begin();

            // Get a printing system's graphics interface
            var gr = _PrintingSystem.Graph;

            // Set default parameters for strings
            var sf = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
            // Near horizontal and Center vertical alignment make each text brick left-aligned and
            // vertically centred unless a brick overrides it.
            gr.StringFormat = sf;

            // Set brick appearance properties
            gr.BorderColor = Color.Black;
            // This border colour and width become the defaults for bricks that draw their borders.
            gr.BorderWidth = 1;

            _DefaultFont = new Font("Tahoma", 8, FontStyle.Regular);
            _SmallFont = new Font("Tahoma", 7, FontStyle.Regular);
            _SmallItalicFont = new Font("Tahoma", 7, FontStyle.Italic);
            gr.Font = _DefaultFont;

            // CreateDetail replaces the three font fields partway through, so the Dispose calls
            // below act on the fonts left after the second page.
            CreateDetail(gr);
            _DefaultFont.Dispose();
            _SmallFont.Dispose();
            _SmallItalicFont.Dispose();

            // Close the document
            _PrintingSystem.End();
        }

        /// <summary>
        /// Marks the bricks as detail content and uses the client page size, which is the paper
        /// minus the margins, truncated to whole units, as the area for both pages. Changing the
        /// margins therefore rescales every table through the fractions.
        /// </summary>
        private void CreateDetail(BrickGraphics gr)
        {
            gr.Modifier = BrickModifier.Detail;

            var pageRect = new Rectangle(0, 0, (int) _PrintingSystem.Graph.ClientPageSize.Width, (int) _PrintingSystem.Graph.ClientPageSize.Height);
            var drawRect = new Rectangle(pageRect.Location, pageRect.Size);

            CreateDetail_Summary(gr, pageRect, drawRect);
            // Moves the drawing area down one page height so the second page's bricks start below
            // the page break inserted at the bottom of the first page.
            drawRect.Offset(0, pageRect.Height);

            // The second page uses fonts one point smaller, 7/6/6 against 8/7/7. The old fonts are
            // disposed before the fields are reassigned so the replaced instances are released.
            _DefaultFont.Dispose();
            _SmallFont.Dispose();
            _SmallItalicFont.Dispose();
            _DefaultFont = new Font("Tahoma", 7, FontStyle.Regular);
            _SmallFont = new Font("Tahoma", 6, FontStyle.Regular);
            _SmallItalicFont = new Font("Tahoma", 6, FontStyle.Italic);
            gr.Font = _DefaultFont;

            CreateDetail_Detail(gr, pageRect, drawRect);
        }

        #region First page - during firing

        #region Standalone method

        /// <summary>
        /// Lays out the first page from fractions of drawRect. Each table sits between two vertical
        /// tabs, and its caption is drawn at the top of the narrow gap above it. For example, the
        /// times caption sits at vtab0 and the table starts at vtab1. On a 1000-unit-wide area,
        /// htab2 puts the right edge of the tables at about 833 and htab3 starts the side bars at
        /// about 841.
        /// </summary>
        private void CreateDetail_Summary(BrickGraphics gr, Rectangle pageRect, Rectangle drawRect)
        {
            // Converts a fraction of the drawing area into an absolute position, the same mapping
            // that NewRectangleF applies to both corners.
            float hPos(float frac)
            {
                return drawRect.Left + (frac * drawRect.Width);
            }
            float vPos(float frac)
            {
                return drawRect.Top + (frac * drawRect.Height);
            }

            // Horizontal fractions
            var htab0 = 0.000f;
            var htab1 = 0.007936508f;
            var htab2 = 0.8333333f; // right of summary tables
            var htab3 = 0.84126985f; // left of side bars
            var htab4 = 0.99206346f;

            // Vertical fractions
            var vtab0 = 0.000f;
            var vtab1 = 0.010416667f;
            var vtab2 = 0.13541667f; // end of times table
            var vtab3 = 0.14583333f; // preinspection table
            var vtab4 = 0.48958334f; // end of preinspection table
            var vtab5 = 0.5f; // cup density table
            var vtab6 = 0.6770833f; // end of cup density table
            var vtab7 = 0.6875f; // charging table
            var vtab8 = 0.90625f; // end of charging table
            var vtab9 = 0.9166667f; // comment table
            var vtab10 = 0.9895833f; // end of tables
            var vtab11 = 0.35416666f; // end of side bar 1
            var vtab12 = 0.38541666f; // side bar 2

            DrawSummaryTimesTable(gr, NewRectangleF(drawRect, htab1, vtab1, htab2, vtab2));
            // The caption is shifted one unit right so it lines up just inside the table's left
            // border.
            DrawCompositeText(gr, new PointF(hPos(htab1) + 1, vPos(vtab0)), "Times", "TimesMon");

            DrawSummaryPreInspectionTable(gr, NewRectangleF(drawRect, htab1, vtab3, htab2, vtab4));
            DrawCompositeText(gr, new PointF(hPos(htab1) + 1, vPos(vtab2)), "Preinspection", "PreinspectionMon");

            DrawSummaryCupDensityTable(gr, NewRectangleF(drawRect, htab1, vtab5, htab2, vtab6));
            DrawCompositeText(gr, new PointF(hPos(htab1) + 1, vPos(vtab4)), "Cup Density Test", "CupDensityTestMon");

            DrawSummaryChargingTable(gr, NewRectangleF(drawRect, htab1, vtab7, htab2, vtab8));
            // This caption is nudged one unit down, unlike the others.
            DrawCompositeText(gr, new PointF(hPos(htab1) + 1, vPos(vtab6) + 1), "Charging", "ChargingMon");

            DrawSummaryCommentTable(gr, NewRectangleF(drawRect, htab1, vtab9, htab2, vtab10));
            // Side bar 1 runs from the top of the tables to vtab11, its "Comment" caption sits at
            // its lower edge, and side bar 2 fills the space from vtab12 down to the end of the
            // tables.
            DrawSummarySideBar1(gr, NewRectangleF(drawRect, htab3, vtab1, htab4, vtab11));
            DrawCompositeText(gr, new PointF(hPos(htab3), vPos(vtab11)), "Comment", "CommentMon");
            DrawSummarySideBar2(gr, NewRectangleF(drawRect, htab3, vtab12, htab4, vtab10));

            // Add a new page to the document
            _PrintingSystem.InsertPageBreak((float)drawRect.Bottom);
        }

        #region Summary drawing methods

        /// <summary>
        /// Draws a 4×4 grid of quarters. The first three columns hold six entries, each two rows
        /// tall, and the last column holds four single-row unit entries. Each entry is a label with
        /// a blank box to its right.
        /// </summary>
        private void DrawSummaryTimesTable(BrickGraphics gr, RectangleF rect)
        {
            // Puts the English label in the upper-left quarter of the cell, the second-language
            // label below it, and a blank box in the right half of the upper row.
            void DrawElement(string english, string mongolian, RectangleF r)
            {
                gr.DrawString(english, Color.Black, NewRectangleF(r, 0.10f, 0.10f, 0.50f, 0.50f), BorderSide.None);
                gr.DrawString(mongolian, Color.Black, NewRectangleF(r, 0.10f, 0.50f, 0.50f, 0.90f), BorderSide.None);
                gr.DrawRect(NewRectangleF(r, 0.55f, 0.10f, 0.95f, 0.50f), BorderSide.All, Color.White, Color.Black);
            }
            // Draws a single label with a narrow box in the cell's right quarter.
            void DrawElement2(string s, RectangleF r)
            {
                gr.DrawString(s, Color.Black, NewRectangleF(r, 0.20f, 0.10f, 0.60f, 0.70f), BorderSide.None);
                gr.DrawRect(NewRectangleF(r, 0.75f, 0.10f, 0.95f, 0.90f), BorderSide.All, Color.White, Color.Black);
            }

            var htab = new float[] { 0.00f, 0.25f, 0.50f, 0.75f, 1.00f };
            var vtab = new float[] { 0.00f, 0.25f, 0.50f, 0.75f, 1.00f };

            // Bricks drawn between BeginUnionRect and EndUnionRect are grouped into one unit, and
            // each summary table follows this pattern.
            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            DrawElement("Arrival to face", "TimesMongolian0", NewRectangleF(rect, htab[0], vtab[0], htab[1], vtab[2]));
            DrawElement("Start charging", "TimesMongolian1", NewRectangleF(rect, htab[1], vtab[0], htab[2], vtab[2]));
            DrawElement("Del. docket #1", "TimesMongolian2", NewRectangleF(rect, htab[2], vtab[0], htab[3], vtab[2]));
            DrawElement("Start priming", "TimesMongolian3", NewRectangleF(rect, htab[0], vtab[2], htab[1], vtab[4]));
            DrawElement("Finish charging", "TimesMongolian4", NewRectangleF(rect, htab[1], vtab[2], htab[2], vtab[4]));
            DrawElement("Del. docket #2", "TimesMongolian5", NewRectangleF(rect, htab[2], vtab[2], htab[3], vtab[4]));

            DrawElement2("Unit UG 3116", NewRectangleF(rect, htab[3], vtab[0], htab[4], vtab[1]));
            DrawElement2("Unit UG 3117", NewRectangleF(rect, htab[3], vtab[1], htab[4], vtab[2]));
            DrawElement2("Unit UG 3118", NewRectangleF(rect, htab[3], vtab[2], htab[4], vtab[3]));
            DrawElement2("Unit UG 3134", NewRectangleF(rect, htab[3], vtab[3], htab[4], vtab[4]));

            gr.EndUnionRect();
        }

        /// <summary>
        /// The profile image fills the left 36.5% of the table, the cut image fills the middle from
        /// about 39% down, and the right part holds the Y/N answers, the choice boxes and the
        /// length grids for holes, reamers and extras. The htab entries are used by index, not by
        /// position in the array.
        /// </summary>
        private void DrawSummaryPreInspectionTable(BrickGraphics gr, RectangleF rect)
        {
            var htab = new float[] { 0.000f, 0.42307693f, 0.53846157f, 0.5576923f, 0.5769231f, 0.59615386f, 0.625f, 0.6442308f,
                0.61538464f, 0.6730769f, 0.7019231f, 0.7692308f, 0.7980769f, 0.86538464f, 0.8942308f };

            var vtab = new float[] { 0.03125f, 0.078125f, 0.125f, 0.171875f, 0.21875f, 0.265625f, 0.31250f };

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            // Each question label gets a full border and centred text, with its second-language
            // line drawn beneath it in small italic.
            TextBrick tb = gr.DrawString("FLAT FACE", Color.Black, NewRectangleF(rect, htab[1], vtab[0], htab[2], vtab[1]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;

            tb = gr.DrawString("CUT POSITION", Color.Black, NewRectangleF(rect, htab[1], vtab[2], htab[3], vtab[3]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;

            tb = gr.DrawString("WATER IN FACE", Color.Black, NewRectangleF(rect, htab[1], vtab[4], htab[3], vtab[5]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;

            // Small italic is used only for the second-language lines, and the default font is
            // restored straight afterwards so the boxes and choices that follow keep the normal
            // size.
            gr.Font = _SmallItalicFont;
            gr.DrawString("FLAT FACE (mong)", Color.Black, NewRectangleF(rect, htab[1], vtab[1], htab[3], vtab[2]), BorderSide.None);
            gr.DrawString("CUT POSITION (mong)", Color.Black, NewRectangleF(rect, htab[1], vtab[3], htab[3], vtab[4]), BorderSide.None);
            gr.DrawString("WATER IN FACE (mong)", Color.Black, NewRectangleF(rect, htab[1], vtab[5], htab[3], vtab[6]), BorderSide.None);
            gr.Font = _DefaultFont;

            // Each answer is a right-aligned letter with a blank box beside it. Labels after the
            // first draw only a left border, so neighbouring answers appear separated.
            tb = gr.DrawString("Y", Color.Black, NewRectangleF(rect, htab[3], vtab[0], htab[4], vtab[1]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[4], vtab[0], htab[5], vtab[1]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("N", Color.Black, NewRectangleF(rect, htab[5], vtab[0], htab[6], vtab[1]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[6], vtab[0], htab[7], vtab[1]), BorderSide.All, Color.White, Color.Black);

            tb = gr.DrawString("T", Color.Black, NewRectangleF(rect, htab[4], vtab[1], htab[5], vtab[2]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("Y", Color.Black, NewRectangleF(rect, htab[6], vtab[1], htab[7], vtab[2]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;

            tb = gr.DrawString("Right", Color.Black, NewRectangleF(rect, htab[8], vtab[2], htab[9], vtab[3]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[9], vtab[2], htab[10], vtab[3]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("Left", Color.Black, NewRectangleF(rect, htab[10], vtab[2], htab[11], vtab[3]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[11], vtab[2], htab[12], vtab[3]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("Center", Color.Black, NewRectangleF(rect, htab[12], vtab[2], htab[13], vtab[3]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[13], vtab[2], htab[14], vtab[3]), BorderSide.All, Color.White, Color.Black);

            tb = gr.DrawString("Dry", Color.Black, NewRectangleF(rect, htab[8], vtab[4], htab[9], vtab[5]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[9], vtab[4], htab[10], vtab[5]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("Wet", Color.Black, NewRectangleF(rect, htab[10], vtab[4], htab[11], vtab[5]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[11], vtab[4], htab[12], vtab[5]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("A lot", Color.Black, NewRectangleF(rect, htab[12], vtab[4], htab[13], vtab[5]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[13], vtab[4], htab[14], vtab[5]), BorderSide.All, Color.White, Color.Black);

            gr.Font = _SmallItalicFont;

            tb = gr.DrawString("R(mong)", Color.Black, NewRectangleF(rect, htab[8], vtab[3], htab[9], vtab[4]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            tb = gr.DrawString("L(mong)", Color.Black, NewRectangleF(rect, htab[10], vtab[3], htab[11], vtab[4]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            tb = gr.DrawString("C(mong)", Color.Black, NewRectangleF(rect, htab[12], vtab[3], htab[13], vtab[4]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            tb = gr.DrawString("D(mong)", Color.Black, NewRectangleF(rect, htab[8], vtab[5], htab[9], vtab[6]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            tb = gr.DrawString("W(mong)", Color.Black, NewRectangleF(rect, htab[10], vtab[5], htab[11], vtab[6]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            tb = gr.DrawString("A(mong)", Color.Black, NewRectangleF(rect, htab[12], vtab[5], htab[13], vtab[6]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Far;
            gr.Font = _DefaultFont;

            // The second grid's rows are evenly spaced 0.05625 apart from 0.359375, so vtab2[0] is
            // the header row and vtab2[1] through vtab2[11] are data rows.
            var htab2 = new float[] { 0.6442308f, 0.7019231f, 0.7980769f, 0.8076923f, 0.88461536f, 0.9807692f };
            var vtab2 = new float[] { 0.359375f, 0.415625f, 0.471875f, 0.528125f, 0.584375f, 0.640625f, 0.696875f, 0.753125f, 0.809375f, 0.865625f, 0.921875f, 0.978125f };
            tb = gr.DrawString("Hole #", Color.Black, NewRectangleF(rect, htab2[0], vtab2[0], htab2[1], vtab2[1]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("Length (m)", Color.Black, NewRectangleF(rect, htab2[1], vtab2[0], htab2[2], vtab2[1]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            // Holes 1 to 5 take rows 1 to 5, each a numbered cell with a blank length box.
            for (int i = 1; i < 6; ++i)
            {
                tb = gr.DrawString(i.ToString(), Color.Black, NewRectangleF(rect, htab2[0], vtab2[i], htab2[1], vtab2[i + 1]), BorderSide.All);
                tb.HorzAlignment = HorzAlignment.Center;
                gr.DrawRect(NewRectangleF(rect, htab2[1], vtab2[i], htab2[2], vtab2[i + 1]), BorderSide.All, Color.White, Color.Black);
            }

            tb = gr.DrawString("Reamer #", Color.Black, NewRectangleF(rect, htab2[3], vtab2[0], htab2[4], vtab2[1]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("Length (m)", Color.Black, NewRectangleF(rect, htab2[4], vtab2[0], htab2[5], vtab2[1]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            for (int i = 1; i < 5; ++i)
            {
                // Adding 0x40 turns 1..4 into the letters A..D, which label the four reamer rows.
                tb = gr.DrawString(((char)(i + 0x40)).ToString(), Color.Black, NewRectangleF(rect, htab2[3], vtab2[i], htab2[4], vtab2[i + 1]), BorderSide.All);
                tb.HorzAlignment = HorzAlignment.Center;
                gr.DrawRect(NewRectangleF(rect, htab2[4], vtab2[i], htab2[5], vtab2[i + 1]), BorderSide.All, Color.White, Color.Black);
            }

            tb = gr.DrawString("Extra", Color.Black, NewRectangleF(rect, htab2[3], vtab2[6], htab2[4], vtab2[7]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("Length (m)", Color.Black, NewRectangleF(rect, htab2[4], vtab2[6], htab2[5], vtab2[7]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            for (int i = 1; i < 5; ++i)
            {
                // The extra-hole rows start below the extra header at row 6: i = 1 uses vtab2[7]
                // to vtab2[8], and i = 4 ends at vtab2[11], the last tab.
                tb = gr.DrawString(i.ToString(), Color.Black, NewRectangleF(rect, htab2[3], vtab2[6 + i], htab2[4], vtab2[i + 7]), BorderSide.All);
                tb.HorzAlignment = HorzAlignment.Center;
                gr.DrawRect(NewRectangleF(rect, htab2[4], vtab2[6 + i], htab2[5], vtab2[i + 7]), BorderSide.All, Color.White, Color.Black);
            }

            // These four lines sit under the hole grid in rows 7 to 10, across the hole-number and
            // length columns.
            tb = gr.DrawString("mong 1", Color.Black, NewRectangleF(rect, htab2[0], vtab2[7], htab2[2], vtab2[8]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("mong 2", Color.Black, NewRectangleF(rect, htab2[0], vtab2[8], htab2[2], vtab2[9]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("mong 3", Color.Black, NewRectangleF(rect, htab2[0], vtab2[9], htab2[2], vtab2[10]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;
            tb = gr.DrawString("mong 4", Color.Black, NewRectangleF(rect, htab2[0], vtab2[10], htab2[2], vtab2[11]), BorderSide.None);
            tb.HorzAlignment = HorzAlignment.Center;


            // The profile is drawn into a bitmap with the brick's size truncated to whole units,
            // so one bitmap pixel covers one document unit. The bitmap is then placed as an image
            // brick over the left part of the table.
            if (_Blast.Profile != null)
            {
                RectangleF profileRect = NewRectangleF(rect, 0, 0, 0.3653846f, 1);
                Image profileImage = new Bitmap((int)profileRect.Width, (int)profileRect.Height);
                Graphics g = Graphics.FromImage(profileImage);
                _Blast.Profile.DrawToImage(g,
                    new Rectangle(new Point(0, 0), Size.Truncate(profileRect.Size)));
                ImageBrick img = gr.DrawImage(profileImage, profileRect, BorderSide.None, Color.White);
            }

            // The blast's own cut is preferred. If it has none, the template cut is used, and when
            // both are null no cut image is drawn.
            SPTCutObject cutObject = _Blast.GetCut() ?? _Blast.GetCutFromTemplate();
            if (cutObject != null)
            {
                RectangleF cutRect = NewRectangleF(rect, 0.3653846f, 0.38709676f, 0.625f, 1);
                Image cutImage = new Bitmap((int)cutRect.Width, (int)cutRect.Height);
                Graphics g = Graphics.FromImage(cutImage);
                cutObject.DrawToImage(g,
                    new Rectangle(new Point(0, 0), Size.Truncate(cutRect.Size)));
                ImageBrick img = gr.DrawImage(cutImage, cutRect, BorderSide.None, Color.White);
            }

            gr.EndUnionRect();
        }

        private void DrawSummaryCupDensityTable(BrickGraphics gr, RectangleF rect)
        {
            // The height of "AA" in the current font sets the height of each sub-table's title
            // strip.
            var textSize = gr.MeasureString("AA");

            // Each sub-table has a bordered title strip one text line tall and four rows below it.
            // The rows are 0.2 of the remaining height each and start at 0.1, 0.3, 0.5 and 0.7, so
            // the last one ends at 0.9. The columns hold the heading, a value box, a unit label,
            // "Time" and a time box.
            void DrawSubTable(RectangleF tableRect, string title)
            {
                var tab = new float[] { 0.0f, 0.0f, 0.27272728f, 0.4848485f, 0.6363636f, 0.8181818f, 1f };

                var tableDetailRect = new RectangleF(tableRect.Left, tableRect.Top + textSize.Height, tableRect.Width, tableRect.Height - textSize.Height);

                gr.DrawRect(tableRect, BorderSide.All, Color.White, Color.Black);
                var tb = gr.DrawString(title, Color.Black, new RectangleF(tableRect.Location, new SizeF(tableRect.Width, textSize.Height)), BorderSide.All);

                // Assigns to the captured tb each time, so after the rows are drawn tb refers to
                // the last "Time" label.
                void DrawSubTableRow(string heading, float top)
                {
                    tb = gr.DrawString(heading, Color.Black, NewRectangleF(tableDetailRect, tab[1], top, tab[2], top + 0.2f), BorderSide.Left);
                    tb.BorderWidth = 1;
                    tb.BorderColor = Color.Black;

                    gr.DrawRect(NewRectangleF(tableDetailRect, tab[2], top, tab[3], top + 0.2f), BorderSide.All, Color.White, Color.Black);
                    tb = gr.DrawString("g/cm", Color.Black, NewRectangleF(tableDetailRect, tab[3], top, tab[4], top + 0.2f), BorderSide.Left);
                    tb.BorderWidth = 1;
                    tb.BorderColor = Color.Black;
                    tb = gr.DrawString("Time", Color.Black, NewRectangleF(tableDetailRect, tab[4], top, tab[5], top + 0.2f), BorderSide.Right);
                    tb.BorderWidth = 1;
                    tb.BorderColor = Color.Black;
                    gr.DrawRect(NewRectangleF(tableDetailRect, tab[5], top, tab[6], top + 0.2f), BorderSide.All, Color.White, Color.Black);
                }
                // At this point tb still refers to the title brick, so these lines style the
                // title's border.
                tb.BorderWidth = 1;
                tb.BorderColor = Color.Black;
                DrawSubTableRow("Initial", 0.1f);
                DrawSubTableRow("Second", 0.3f);
                DrawSubTableRow("Third", 0.5f);
                DrawSubTableRow("Final", 0.7f);
            }

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            // The three sub-tables split the table's width into 0.32-wide thirds inside a 2% side
            // margin and a 5% top and bottom margin.
            DrawSubTable(NewRectangleF(rect, 0.02f, 0.05f, 0.34f, 0.95f), "High density");
            DrawSubTable(NewRectangleF(rect, 0.34f, 0.05f, 0.66f, 0.95f), "Low density");
            DrawSubTable(NewRectangleF(rect, 0.66f, 0.05f, 0.98f, 0.95f), "Low density");

            gr.EndUnionRect();
        }

        /// <summary>
        /// Entries 0 to 17 of htab are columns for the main area, and entries 18 to 23 are a
        /// separate set for the spillage and pictures answers. Entries 10 to 14 of vtab are rows
        /// for the hole counts and weights, and the rest serve the other blocks.
        /// </summary>
        private void DrawSummaryChargingTable(BrickGraphics gr, RectangleF rect)
        {
            // These helpers turn fractions into absolute points for the connector lines, which
            // need points instead of rectangles.
            float hPos(float frac) { return rect.Left + (frac * rect.Width); }
            float vPos(float frac) { return rect.Top + (frac * rect.Height); }

            var htab = new float[] {
                0.0f,
                0.048076924f,
                0.29807693f,
                0.3653846f,
                0.43269232f,
                0.5f,
                0.5673077f,
                0.61538464f,
                0.6442308f,
                0.66346157f,
                0.6826923f,
                0.7019231f,
                0.72115386f,
                0.7307692f,
                0.77884614f,
                0.90384614f,
                0.9326923f,
                0.9807692f,
                0.048076924f,
                0.26923078f,
                0.28846154f,
                0.30769232f,
                0.33653846f,
                0.35576922f,
            };

            var vtab = new float[] {
                0.0f,
                0.05f,
                0.3f,
                0.2f,
                0.35f,
                0.5f,
                0.6f,
                0.75f,
                0.85f,
                0.975f,
                0.05f,
                0.15f,
                0.25f,
                0.35f,
                0.45f,
            };

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            // Each count has its label drawn twice over two stacked rows, with a blank box beside
            // the first row only.
            gr.DrawString("Number of holes charged", Color.Black, NewRectangleF(rect, htab[1], vtab[10], htab[2], vtab[11]), BorderSide.None);
            gr.DrawString("Number of holes charged", Color.Black, NewRectangleF(rect, htab[1], vtab[11], htab[2], vtab[12]), BorderSide.None);
            gr.DrawRect(NewRectangleF(rect, htab[2], vtab[10], htab[3], vtab[11]), BorderSide.All, Color.White, Color.Black);
            gr.DrawString("Number of extra holes", Color.Black, NewRectangleF(rect, htab[1], vtab[12], htab[2], vtab[13]), BorderSide.None);
            gr.DrawString("Number of extra holes", Color.Black, NewRectangleF(rect, htab[1], vtab[13], htab[2], vtab[14]), BorderSide.None);
            gr.DrawRect(NewRectangleF(rect, htab[2], vtab[12], htab[3], vtab[13]), BorderSide.All, Color.White, Color.Black);

            gr.DrawString("kg", Color.Black, NewRectangleF(rect, htab[4], vtab[10], htab[5], vtab[11]), BorderSide.None);
            gr.DrawRect(NewRectangleF(rect, htab[5], vtab[10], htab[6], vtab[11]), BorderSide.All, Color.White, Color.Black);
            gr.DrawString("kg", Color.Black, NewRectangleF(rect, htab[4], vtab[12], htab[5], vtab[13]), BorderSide.None);
            gr.DrawRect(NewRectangleF(rect, htab[5], vtab[12], htab[6], vtab[13]), BorderSide.All, Color.White, Color.Black);

            TextBrick tb = gr.DrawString("Perimeter", Color.Black,
                NewRectangleF(rect, htab[7], vtab[1], htab[11], vtab[3]), BorderSide.All);
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[11], vtab[1], htab[14], vtab[3]), BorderSide.All, Color.White, Color.Black);

            tb = gr.DrawString("Center", Color.Black,
                NewRectangleF(rect, htab[7], vtab[3], htab[11], vtab[4]), BorderSide.All);
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[11], vtab[3], htab[14], vtab[4]), BorderSide.All, Color.White, Color.Black);

            tb = gr.DrawString("Total pumped\r\nkg/hr", Color.Black,
                NewRectangleF(rect, htab[14], vtab[1], htab[15], vtab[4]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[15], vtab[1], htab[17], vtab[4]), BorderSide.All, Color.White, Color.Black);

            gr.DrawString("Spillage", Color.Black,
                NewRectangleF(rect, htab[18], vtab[5], htab[19], vtab[6]), BorderSide.None);
            // HorzAlignment is set on the returned brick inline, which right-aligns the "Y"
            // against the box that follows it.
            gr.DrawString("Y", Color.Black, NewRectangleF(rect, htab[19], vtab[5], htab[20], vtab[6]), BorderSide.None).HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[20], vtab[5], htab[21], vtab[6]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("N", Color.Black, NewRectangleF(rect, htab[21], vtab[5], htab[22], vtab[6]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[22], vtab[5], htab[23], vtab[6]), BorderSide.All, Color.White, Color.Black);

            gr.DrawString("Pictures", Color.Black,
                NewRectangleF(rect, htab[18], vtab[7], htab[19], vtab[8]), BorderSide.None);
            gr.DrawString("Y", Color.Black, NewRectangleF(rect, htab[19], vtab[7], htab[20], vtab[8]), BorderSide.None).HorzAlignment = HorzAlignment.Far;
            gr.DrawRect(NewRectangleF(rect, htab[20], vtab[7], htab[21], vtab[8]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("N", Color.Black,
                NewRectangleF(rect, htab[21], vtab[7], htab[22], vtab[8]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[22], vtab[7], htab[23], vtab[8]), BorderSide.All, Color.White, Color.Black);

            // The three long multi-line questions use the small font, and the default font is
            // restored afterwards.
            gr.Font = _SmallFont;
            tb = gr.DrawString("Unit calibrated in last 7 days?\r\n<mongolian text>\r\n<more text>?", Color.Black,
                NewRectangleF(rect, htab[3], vtab[5], htab[7], vtab[7]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;

            tb = gr.DrawString("Date of last calibration?\r\n<mongolian text>", Color.Black,
                NewRectangleF(rect, htab[3], vtab[8], htab[7], vtab[9]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;

            tb = gr.DrawString("Calibration result kg for 10 cycles?\r\n<mongolian text>\r\n<mongolian text>",
                Color.Black, NewRectangleF(rect, htab[13], vtab[5], htab[15], vtab[8]), BorderSide.All);
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;

            gr.Font = _DefaultFont;

            tb = gr.DrawString("Y", Color.Black,
                NewRectangleF(rect, htab[7], vtab[5], htab[8], vtab[6]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[8], vtab[5], htab[9], vtab[6]), BorderSide.All, Color.White, Color.Black);
            tb = gr.DrawString("N", Color.Black,
                NewRectangleF(rect, htab[9], vtab[5], htab[10], vtab[6]), BorderSide.Left);
            tb.HorzAlignment = HorzAlignment.Far;
            tb.BorderWidth = 1;
            tb.BorderColor = Color.Black;
            gr.DrawRect(NewRectangleF(rect, htab[10], vtab[5], htab[11], vtab[6]), BorderSide.All, Color.White, Color.Black);

            gr.DrawRect(NewRectangleF(rect, htab[8], vtab[8], htab[12], vtab[09]), BorderSide.All, Color.White, Color.Black);

            gr.DrawRect(NewRectangleF(rect, htab[16], vtab[5], htab[17], vtab[8]), BorderSide.All, Color.White, Color.Black);

            // A connector runs at the mid-height of the calibration Y/N row, from the N box to the
            // calibration-result block and from that block to the final box on the right.
            float ycentre = (vtab[5] + vtab[6]) / 2;

            LineBrick lb = gr.DrawLine(new PointF(hPos(htab[11]), vPos(ycentre)),
                new PointF(hPos(htab[13]), vPos(ycentre)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            lb = gr.DrawLine(new PointF(hPos(htab[15]), vPos(ycentre)),
                new PointF(hPos(htab[16]), vPos(ycentre)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            ycentre = (vtab[8] + vtab[9]) / 2;

            // A grey arrow shape rotated 90 degrees fills the cell left of the calibration-date
            // box. ShapeBrick is constructed directly and added with DrawBrick because
            // BrickGraphics has no shape-drawing helper used here.
            ShapeBrick shape = new ShapeBrick();
            shape.Shape = new ShapeArrow();
            shape.Angle = 90;
            shape.Sides = 0;
            shape.FillColor = Color.Gray;
            shape.Rect = NewRectangleF(rect, htab[7], vtab[8], htab[8], vtab[9]);
            gr.DrawBrick(shape);

            // A vertical line drops through the centre of the "Y" box column, from the bottom of
            // the Y/N row to the top of the date row, linking the two blocks.
            var xcentre = (htab[8] + htab[9]) / 2;
            lb = gr.DrawLine(new PointF(hPos(xcentre), vPos(vtab[6])),
                new PointF(hPos(xcentre), vPos(vtab[8])), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;


            gr.EndUnionRect();
        }

        /// <summary>
        /// Draws two caption lines, each followed by a write-in rule. Each rule starts at the right
        /// edge of the second-language text that DrawCompositeText returns, so the rule begins
        /// wherever the text ends, whatever the string lengths.
        /// </summary>
        private void DrawSummaryCommentTable(BrickGraphics gr, RectangleF rect)
        {
            float hPos(float frac) { return rect.Left + (frac * rect.Width); }
            float vPos(float frac) { return rect.Top + (frac * rect.Height); }

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            RectangleF tr = DrawCompositeText(gr, new PointF(hPos(0.01f), vPos(0.1f)),
                "Comment1English", "Comment1Mongolian");

            LineBrick lb = gr.DrawLine(new PointF(tr.Right, vPos(0.45f)),
                new PointF(hPos(0.99f), vPos(0.45f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            tr = DrawCompositeText(gr, new PointF(hPos(0.01f), vPos(0.6f)),
                "Comment2English", "Comment2Mongolian");

            lb = gr.DrawLine(new PointF(tr.Right, vPos(0.95f)),
                new PointF(hPos(0.99f), vPos(0.95f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.EndUnionRect();
        }

        /// <summary>
        /// Draws nine captions in the left half, each in a band 0.08 tall. Most have a rule in the
        /// right half near the bottom of their band, for example at 0.37 for the 0.31–0.39 band,
        /// while Side2 has a second text there instead.
        /// </summary>
        private void DrawSummarySideBar1(BrickGraphics gr, RectangleF rect)
        {
            float hPos(float frac) { return rect.Left + (frac * rect.Width); }
            float vPos(float frac) { return rect.Top + (frac * rect.Height); }

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            gr.DrawString("Side1", Color.Black, NewRectangleF(rect, 0.01f, 0.04f, 0.46f, 0.12f), BorderSide.None);
            LineBrick lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.1f)),
                new PointF(hPos(0.99f), vPos(0.1f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side2", Color.Black, NewRectangleF(rect, 0.01f, 0.13f, 0.46f, 0.21f), BorderSide.None);
            gr.DrawString("Side2a", Color.Black, NewRectangleF(rect, 0.51f, 0.13f, 0.96f, 0.21f), BorderSide.None);

            gr.DrawString("Side3", Color.Black, NewRectangleF(rect, 0.01f, 0.31f, 0.46f, 0.39f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.37f)),
                new PointF(hPos(0.99f), vPos(0.37f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side4", Color.Black, NewRectangleF(rect, 0.01f, 0.40f, 0.46f, 0.48f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.46f)),
                new PointF(hPos(0.99f), vPos(0.46f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side5", Color.Black, NewRectangleF(rect, 0.01f, 0.49f, 0.46f, 0.57f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.55f)),
                new PointF(hPos(0.99f), vPos(0.55f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side6", Color.Black, NewRectangleF(rect, 0.01f, 0.58f, 0.46f, 0.66f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.64f)),
                new PointF(hPos(0.99f), vPos(0.64f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side7", Color.Black, NewRectangleF(rect, 0.01f, 0.67f, 0.46f, 0.75f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.73f)),
                new PointF(hPos(0.99f), vPos(0.73f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side8", Color.Black, NewRectangleF(rect, 0.01f, 0.76f, 0.46f, 0.84f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.82f)),
                new PointF(hPos(0.99f), vPos(0.82f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.DrawString("Side9", Color.Black, NewRectangleF(rect, 0.01f, 0.85f, 0.41f, 0.93f), BorderSide.None);
            lb = gr.DrawLine(new PointF(hPos(0.5f), vPos(0.91f)),
                new PointF(hPos(0.99f), vPos(0.91f)), Color.Black, 1);
            lb.LineWidth = 1;
            lb.BorderWidth = 0;

            gr.EndUnionRect();
        }

        /// <summary>
        /// Draws dotted vertical guide lines from 2% to 98% of the height at 0.05, 0.19, 0.33,
        /// 0.47, 0.61, 0.75 and 0.89 of the width. The next step would be 1.03, which ends the
        /// loop, so there are seven lines.
        /// </summary>
        private void DrawSummarySideBar2(BrickGraphics gr, RectangleF rect)
        {
            float hPos(float frac) { return rect.Left + (frac * rect.Width); }
            float vPos(float frac) { return rect.Top + (frac * rect.Height); }

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            for (float xpos = 0.05f; xpos < 1; xpos += 0.14f)
            {
                LineBrick lb = gr.DrawLine(new PointF(hPos(xpos), vPos(0.02f)),
                    new PointF(hPos(xpos), vPos(0.98f)), Color.Black, 1);
                lb.LineStyle = DevExpress.Drawing.DXDashStyle.Dot;
                lb.LineWidth = 1;
                lb.BorderWidth = 0;

            }

            gr.EndUnionRect();
        }

        #endregion

        #endregion

        #endregion

        #region Second page - main blast report

        /// <summary>
        /// The main window takes the top-left 70.7% by 52%. The side bar spans the right-hand strip
        /// down to 88.4%, the charging diagrams fill the space below the main window, and the
        /// signature block runs full width along the bottom.
        /// </summary>
        private void CreateDetail_Detail(BrickGraphics gr, Rectangle pageRect, Rectangle drawRect)
        {
            // Horizontal fractions
            var htab0 = 0.000f;
            var htab1 = 0.70714283f; // left of details panel
            var htab2 = 1.000f;

            // Vertical fractions
            var vtab0 = 0.0f; // top of Top Panel
            var vtab1 = 0.52020204f;
            var vtab2 = 0.6969697f;
            var vtab3 = 0.88383836f;
            var vtab4 = 1.0f;

            DrawMainWindow(gr, NewRectangleF(drawRect, htab0, vtab0, htab1, vtab1));
            DrawDetailSideBar(gr, NewRectangleF(drawRect, htab1, vtab0, htab2, vtab3));
            DrawChargingDiagrams(gr, NewRectangleF(drawRect, htab0, vtab1, htab1, vtab3));
            DrawSignatureBlock(gr, NewRectangleF(drawRect, htab0, vtab3, htab2, vtab4));
        }

        #region Standalone methods

        /// <summary>
        /// Draws only the bordered frame of the main area. The charging-diagram and signature-block
        /// methods below do the same for their areas.
        /// </summary>
        private void DrawMainWindow(BrickGraphics gr, RectangleF rect)
        {
            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);
            gr.EndUnionRect();
        }

        /// <summary>
        /// The side bar's header row holds the logo in its right third, zoomed to fit, above a
        /// light-blue title banner. Below come label cells on the left and blank answer boxes on
        /// the right, with the engineer row split into NAME and SIGNATURE in the small font, then a
        /// second banner.
        /// </summary>
        private void DrawDetailSideBar(BrickGraphics gr, RectangleF rect)
        {
            float[] htab = new float[] { 0f, 0.4512195f, 0.5609756f, 0.6707317f, 1f };
            float[] vtab = new float[] { 0f, 0.05172414f, 0.09195402f, 0.109195404f, 0.12873563f, 0.15517241f, 0.1724138f, 0.19310343f, 0.22413793f, 0.25287357f, 0.291954f};

            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);

            gr.DrawRect(NewRectangleF(rect, htab[0], vtab[0], htab[4], vtab[1]), BorderSide.All, Color.White, Color.Black);

            ImageBrick ib = gr.DrawImage(GetGalmevoLogo(), NewRectangleF(rect, htab[3], vtab[0], htab[4], vtab[1]), BorderSide.All, Color.White);
            ib.SizeMode = ImageSizeMode.ZoomImage;

            TextBrick tb = gr.DrawString("BLASTING INFORMATION\r\n<MONGOLIAN EQUIVALENT",
                Color.Black, NewRectangleF(rect, htab[0], vtab[1], htab[4], vtab[2]), BorderSide.All);
            tb.BackColor = Color.LightBlue;
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;

            gr.DrawString("DATE / ??", Color.Black, NewRectangleF(rect, htab[0], vtab[2], htab[2], vtab[3]), BorderSide.All);

            gr.DrawString("TIME / ??", Color.Black, NewRectangleF(rect, htab[0], vtab[3], htab[2], vtab[4]), BorderSide.All);
            tb = gr.DrawString("BLASTING LOCATION\r\n ???", Color.Black, NewRectangleF(rect, htab[0], vtab[4], htab[2], vtab[5]), BorderSide.All);
            tb.VertAlignment = VertAlignment.Center;

            tb = gr.DrawString("DRILL & BLAST ENGINEER\r\n ???", Color.Black, NewRectangleF(rect, htab[0], vtab[5], htab[2], vtab[7]), BorderSide.All);
            tb.VertAlignment = VertAlignment.Center;

            // The small font is used only for the NAME and SIGNATURE cells, and the default font
            // is restored before the answer boxes.
            gr.Font = _SmallFont;
            gr.DrawString("NAME", Color.Black, NewRectangleF(rect, htab[2], vtab[5], htab[4], vtab[6]), BorderSide.All);
            gr.DrawString("SIGNATURE", Color.Black, NewRectangleF(rect, htab[2], vtab[6], htab[4], vtab[7]), BorderSide.All);
            gr.Font = _DefaultFont;
            gr.DrawRect(NewRectangleF(rect, htab[2], vtab[2], htab[4], vtab[3]), BorderSide.All, Color.White, Color.Black);
            gr.DrawRect(NewRectangleF(rect, htab[2], vtab[3], htab[4], vtab[4]), BorderSide.All, Color.White, Color.Black);
            gr.DrawRect(NewRectangleF(rect, htab[2], vtab[4], htab[4], vtab[5]), BorderSide.All, Color.White, Color.Black);


            tb = gr.DrawString("OVERBREAK CLASSIFICATION\r\n<MONGOLIAN EQUIVALENT", Color.Black, NewRectangleF(rect, htab[0], vtab[7], htab[4], vtab[8]), BorderSide.All);
            tb.BackColor = Color.LightBlue;
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;

            gr.EndUnionRect();
        }

        private void DrawChargingDiagrams(BrickGraphics gr, RectangleF rect)
        {
            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);
            gr.EndUnionRect();
        }

        private void DrawSignatureBlock(BrickGraphics gr, RectangleF rect)
        {
            gr.BeginUnionRect();
            gr.DrawRect(rect, BorderSide.All, Color.White, Color.Black);
            gr.EndUnionRect();
        }

        #endregion

        #endregion

        #region Supporting methods

        /// <summary>
        /// Measures the English text with a " / " separator in the current graph font and draws it
        /// at its natural size. It then draws the second string immediately to its right on the
        /// same top line and returns that second area so callers can continue from its right edge.
        /// </summary>
        private RectangleF DrawCompositeText(BrickGraphics gr, PointF location, string english, string mongolian)
        {
            var englishString = english + " / ";
            var brickArea = new RectangleF(location, gr.MeasureString(englishString));
            gr.DrawString(englishString, Color.Black, brickArea, BorderSide.None);

            var mongolianString = mongolian;
            var mongolianArea = new RectangleF(new PointF(brickArea.Right, brickArea.Top), gr.MeasureString(mongolianString));
            gr.DrawString(mongolianString, Color.Black, mongolianArea, BorderSide.None);
            return mongolianArea;
        }

        /// <summary>
        /// Maps two fractional corners onto rect. For rect (100, 50, 400×200) with fractions 0.25,
        /// 0.1, 0.75, 0.6 it returns x 200, y 70, width 200, height 100. Fractions outside 0..1
        /// place the result outside rect.
        /// </summary>
        private RectangleF NewRectangleF(RectangleF rect, float htab1, float vtab1, float htab2, float vtab2)
        {
            float hPos(float frac) { return rect.Left + (frac * rect.Width); }
            float vPos(float frac) { return rect.Top + (frac * rect.Height); }
            return new RectangleF(hPos(htab1), vPos(vtab1), (htab2-htab1) * rect.Width, (vtab2-vtab1) * rect.Height);
        }

        /// <summary>
        /// Converts millimetres to document units. 25.4 mm is one inch, which is 300 units.
        /// </summary>
        private float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// Loads the image from the configured print-option path when it is non-empty and the file
        /// exists, and ignores any load failure there. Otherwise it loads the fixed file in the
        /// Reports folder beside the executable.
        /// </summary>
        private Bitmap GetGalmevoLogo()
        {
            if (Galmevo.SPCommon.PrintOptions.Image1Location != "" && File.Exists(Galmevo.SPCommon.PrintOptions.Image1Location))
            {
                try
                {
                    return new Bitmap(Galmevo.SPCommon.PrintOptions.Image1Location);
                }
                catch
                {
                    // ignored
                }
            }
            // Fallback to local file
            return new Bitmap(Path.GetDirectoryName(Application.ExecutablePath) + @"\Reports\Oricalogo.jpg");

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// A margin change alters ClientPageSize, so the whole document is rebuilt and every
        /// fractional layout is re-applied to the new area.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            SettingsChanged();
            CreateDocument();
        }

        /// <summary>
        /// Paper size or orientation changes are handled the same way as margin changes, with a
        /// full rebuild.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged();
            CreateDocument();
        }

        /// <summary>
        /// Draws a black frame one unit inside the brick's truncated bounds. For bounds (10.7,
        /// 20.2, 50.9×30.5), truncation gives (10, 20, 50×30) and the inset gives (11, 21, 48×28).
        /// </summary>
        private void AfterBrickPaint(Graphics gr, RectangleF rect)
        {
            // Explicitly render brick frames on the document pages.
            Rectangle rectangle = Rectangle.Truncate(rect);
            rectangle.Inflate(-1, -1);
            gr.DrawRectangle(Pens.Black, rectangle);
        }

        private void BeforeBrickPaint(Graphics gr, RectangleF rect)
        {
        }

        #region Dispose

        /// <summary>
        /// Detaches both handlers so later page-setting changes on the shared printing system no
        /// longer rebuild this instance's document.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _PrintingSystem.AfterMarginsChange -= printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged -= printingSystem1_PageSettingsChanged;
        }

        /// <summary>
        /// Runs the same handler cleanup through the IDisposable entry point.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #endregion
        #endregion
    }
}
