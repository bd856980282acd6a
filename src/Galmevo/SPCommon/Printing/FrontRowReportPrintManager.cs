/*
 * Builds a DevExpress print document that shows a front-row report, either for each selected row
 * or for one set of selected holes. For each group it clones the holes and spacing lines into a
 * separate model and renders a side view and a top view into bitmaps, one in each half of the
 * page. A summary block goes at the bottom right of that page, and a hole-to-hole distance table
 * flows over the pages that follow. `_DrawRect` is shared by every drawing method:
 * `CreateDocument` resets it to the first page and moves it down one client page height at each
 * page break. `SetPrintScale` must run before the views are drawn, and `BuildBaselineModel` before
 * the side view, because each sets a field the later step reads. The constructor builds the
 * document once, margin or page-setting changes rebuild it through the event handlers, and
 * `Dispose` detaches those handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;

namespace Galmevo.SPCommon.Printing
{
    /// <summary>
    /// Owns no document state beyond the fields below; every rebuild starts again from the
    /// constructor's inputs.
    /// </summary>
    internal class FrontRowReportPrintManager : IDisposable
    {
        /// <summary>
        /// Outer size of the summary block drawn at the bottom right of each view page, in
        /// millimetres, converted with MMToDocument wherever it is used.
        /// </summary>
        private const float SUMMARY_HEIGHT = 25; //mm
        private const float SUMMARY_WIDTH = 130; //mm
        /// <summary>
        /// The summary block is a grid of 2 columns by 5 rows, so each cell is 130 / 2 = 65 mm wide
        /// and 25 / 5 = 5 mm high.
        /// </summary>
        private const int SUMMARY_WIDTH_CELLS = 2;
        private const int SUMMARY_HEIGHT_CELLS = 5;
        /// <summary>
        /// Width of the bold heading part at the left of each summary cell; the value text fills
        /// the rest of the cell.
        /// </summary>
        private const float SUMMARY_TEXT_INDENT = 18;  //mm
        /// <summary>
        /// Values longer than this many characters are cut to this length and get "..." appended.
        /// </summary>
        private const int SUMMARY_MAX_LENGTH = 30;
        /// <summary>
        /// Width of one column of the distance table, split into three equal cells of about 21.7 mm
        /// each.
        /// </summary>
        private const float DISTANCE_WIDTH = 65; //mm
        private const float CELL_HEIGHT = 6.5f; //mm

        private readonly PrintingSystem _PrintingSystem;
        private readonly EVOpenGLControl _Viewport;
        private readonly SPBlast _Blast;
        private readonly List<SPRow> _Rows;
        /// <summary>
        /// Drawing area of the current page in document units, reset in CreateDocument and moved
        /// down one client page height after each page break.
        /// </summary>
        private Rectangle _DrawRect;
        private readonly double _UserPrintScale;
        /// <summary>
        /// Pixels of bitmap per metre of model, set by SetPrintScale and passed to each view's
        /// viewport; zero makes the summary show the no-scale text.
        /// </summary>
        private double _PrintScale = 0.0F;
        private readonly double _TextSize;
        /// <summary>
        /// Written by BuildBaselineModel and read by DrawBaselineFromSide, so the model must be
        /// built before the side view is drawn.
        /// </summary>
        private double _AverageHoleDepth;
        private readonly bool _BlackAndWhite;
        private readonly bool _AllSteps;
        private readonly double _StepSize;
        private readonly bool _DesignTrack;
        private readonly bool _UseHoleTypeTolerances;
        private readonly double _MinTolerance;
        private readonly double _MaxTolerance;
        private readonly List<SPHole> _Holes;
        /// <summary>
        /// Vector from the first to the last sorted hole; set only when holes rather than rows are
        /// printed, and used for the view rotation.
        /// </summary>
        private T3DVector _BestRow;
        private bool _ShowGrid = false;
        private bool _IncludeStemming = false;

        #region Constructors

        /// <summary>
        /// Stores the options, switches the graph to document units, subscribes to margin and
        /// page-setting changes, applies the default margins and landscape, and builds the whole
        /// document at once.
        /// </summary>
        public FrontRowReportPrintManager(PrintingSystem ps, EVOpenGLControl viewport, SPBlast blast, IEnumerable<SPRow> rows, List<SPHole> holes, double printScale, double textSize, bool blackAndWhite, bool allSteps, double step, bool designTrack, bool useHoleTypeTolerances, double minTolerance, double maxTolerance, bool showGrid, bool includeStemming)
        {
            _PrintingSystem = ps;
            _Viewport = viewport;
            _Blast = blast;
            // Only the first element is checked; if the sequence is empty or starts with null,
            // _Rows stays null and CreateDocument takes the selected-holes path instead.
            if (rows.Any() && rows.First() != null) _Rows = rows.ToList(); //If Rows are null we're not drawing rows we're drawing Holes
            _Holes = holes;
            _UserPrintScale = printScale;
            _TextSize = textSize;
            _BlackAndWhite = blackAndWhite;
            _AllSteps = allSteps;
            _StepSize = step;
            _DesignTrack = designTrack;
            _UseHoleTypeTolerances = useHoleTypeTolerances;
            _MinTolerance = minTolerance;
            _MaxTolerance = maxTolerance;
            _IncludeStemming = includeStemming;
            _ShowGrid = showGrid;
            // All rectangles below, from ClientPageSize and from MMToDocument, are laid out in
            // this graph unit.
            ps.Graph.PageUnit = DXGraphicsUnit.Document;
            _PrintingSystem.AfterMarginsChange += printingSystem1_AfterMarginsChange;
            _PrintingSystem.PageSettingsChanged += printingSystem1_PageSettingsChanged;
            // Margins and landscape are applied before CreateDocument reads ClientPageSize, so the
            // first layout already uses the final page area.
            DefaultSettings();
            CreateDocument();
        }

        #endregion

        #region Public Virtuals / Methods

        /// <summary>
        /// The show method only displays the dialog when it's required to do so.
        /// </summary>
        /// <param name="owner">IWin32Window</param>
        public void Show(IWin32Window owner)
        {
            // ShowDialog is modal, so the check keeps a second dialog from being opened while the
            // preview is already on screen.
            if (!_PrintingSystem.PreviewFormEx.Visible)
            {
                _PrintingSystem.PreviewFormEx.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Sets _PrintScale from either the user's print scale or, when that is zero, a fit of the
        /// on-screen viewport to the given paper size.
        /// </summary>
        public void SetPrintScale(Size paperSize)
        {
            //Must do what the user has set as print scale in settings.
            //Otherwise we're gonna revert to Screen scale.
            if (_UserPrintScale == 0)
            {
                // The two aspect ratios decide which dimension limits the fit. For example, paper
                // 3000 x 1000 (ratio 3) against a viewport 1200 x 800 (ratio 1.5) takes the height
                // branch, giving the screen pixels per metre times 1000 / 800.
                var paperRatio = (double)paperSize.Width / paperSize.Height;
                var viewportRatio = (double)_Viewport.Width / _Viewport.Height;
                    _PrintScale = paperRatio < viewportRatio
                    ? _Viewport.PixelsPerMetre() * paperSize.Width / _Viewport.Width  //Screen PPM * Page Width/Screen Width
                    : _Viewport.PixelsPerMetre() * paperSize.Height / _Viewport.Height;  //Screen PPM * Page Height/Screen Height
            }
            else
                _PrintScale = GraphicsUnitConverter.Convert(1000, GraphicsUnit.Millimeter, GraphicsUnit.Pixel) / _UserPrintScale;
        }

        /// <summary>
        /// Forces landscape; this runs after the defaults are applied and again after every margin
        /// or page-setting change.
        /// </summary>
        public void SettingsChanged()
        {
            if (_PrintingSystem == null) return;
            // Assigning only when the page is not already landscape leaves unchanged settings
            // untouched.
            if (_PrintingSystem.PageSettings.Landscape != true)
            {
                _PrintingSystem.PageSettings.Landscape = true;
            }
        }

        #endregion

        #region Protected Virtual Methods

        /// <summary>
        /// Applies fixed margins of 40 on every side, then forces landscape through
        /// SettingsChanged.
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
            }
            SettingsChanged();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the full document between Begin and End, with two paths: one page group per
        /// non-empty selected row, or a single group for the selected holes.
        /// </summary>
        private void CreateDocument()
        {
            _PrintingSystem.Begin();

            // PDF export metadata: the current Windows user as author, the application name, and
            // resource strings for subject and title.
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Author = Environment.UserName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Application = Application.ProductName;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Subject = StrResources.stPdfPropertiesSubject;
            _PrintingSystem.ExportOptions.Pdf.DocumentOptions.Title = StrResources.stFrontRowView;

            var bg = _PrintingSystem.Graph;
            var StrFormatLeftMiddle = new BrickStringFormat(StringAlignment.Near, StringAlignment.Center);
            bg.StringFormat = StrFormatLeftMiddle;
            bg.BorderColor = SystemColors.ControlDark;
            bg.Font = new Font(@"Tahoma", 10, FontStyle.Regular);
            bg.Modifier = BrickModifier.Detail;
            // The draw rectangle is reset to the first page's client area on every rebuild,
            // because earlier builds left it offset by their page breaks.
            Rectangle rect = new Rectangle(0, 0, (int)_PrintingSystem.Graph.ClientPageSize.Width, (int)_PrintingSystem.Graph.ClientPageSize.Height);
            _DrawRect = new Rectangle(rect.Location, rect.Size);

            // The scale is fitted to half the page height, because the side and top views each get
            // one half.
            SetPrintScale(Size.Round(new SizeF(_DrawRect.Width, _DrawRect.Height/2)));

            if (_Rows == null)  //Draw Selected Holes
            {
                T3DVector normal, centroid;
                // Fits a plane through all collar and toe points; the resulting normal and
                // centroid are used by the local sort functions below.
                EVGeometricAlgor.OrthogonalPlaneFit(_Holes.Select(x => x.Coords).Concat(_Holes.Select(x => x.ToePt)).ToList(), out normal, out centroid);

                // Sort the holes along the direction of the fitted row.
                _Holes.Sort(CompareAlongRow);

                // Because the list is now sorted along the row, this first-to-last collar vector
                // gives the row direction whose horizontal angle turns both views.
                _BestRow = _Holes.Last().Coords - _Holes.First().Coords;

                FrontRowViewEntityOwner model = BuildBaselineModel(_Holes);
                // Side view in the top half, top view in the bottom half; the model is built first
                // so _AverageHoleDepth is set for the side view.
                DrawBaselineFromSide(bg, Rectangle.Round(new RectangleF(_DrawRect.Left, _DrawRect.Top, _DrawRect.Width, _DrawRect.Height / 2)), model, _Holes);
                DrawBaselineFromTop(bg, Rectangle.Round(new RectangleF(_DrawRect.Left, _DrawRect.Top + _DrawRect.Height/2, _DrawRect.Width, _DrawRect.Height / 2)), model, _Holes);
                // The summary is anchored to the bottom right of the page, so it sits over the
                // lower corner of the top view.
                DrawSummaryBlock(bg);
                // The distance table starts on a fresh page, at the top of the moved draw
                // rectangle.
                _PrintingSystem.InsertPageBreak(_DrawRect.Bottom);
                _DrawRect.Offset(0, (int)_PrintingSystem.Graph.ClientPageSize.Height);

                DrawDistanceTable(bg, _Holes);

                // Orders holes by how far their collars lie along the fitted row.
                int CompareAlongRow(SPHole x, SPHole y)
                {
                    return DistanceAlongRow(x.Coords).CompareTo(DistanceAlongRow(y.Coords));
                }

                double DistanceAlongRow(T3DVector p)
                {
                    // The cross product of the vertical axis and the plane normal is a horizontal
                    // direction lying in the plane. For a normal of (1,0,0) it is (0,1,0), so
                    // holes are ordered by Y. If the normal were vertical, every projection would
                    // be zero.
                    T3DVector perp = T3DVector.ZUnitVector.CrossProduct(normal);
                    return T3DVector.DotProduct(p - centroid, perp);
                }
            }
            else //Draw selected Rows
            {
                // Rows without holes are skipped; each remaining row gets one page of views and
                // summary, followed by its distance table pages.
                foreach (var skeletalRow in _Rows.Where(x => x.Holes.Count > 0))
                {
                    var model = BuildBaselineModel(skeletalRow);
                    DrawBaselineFromSide(bg, Rectangle.Round(new RectangleF(_DrawRect.Left, _DrawRect.Top, _DrawRect.Width, _DrawRect.Height / 2)), model, skeletalRow);
                    DrawBaselineFromTop(bg, Rectangle.Round(new RectangleF(_DrawRect.Left, _DrawRect.Top + _DrawRect.Height / 2, _DrawRect.Width, _DrawRect.Height / 2)), model, skeletalRow);
                    DrawSummaryBlock(bg);
                    _PrintingSystem.InsertPageBreak(_DrawRect.Bottom);
                    _DrawRect.Offset(0, (int)_PrintingSystem.Graph.ClientPageSize.Height);

                    DrawDistanceTable(bg, skeletalRow);
                    // A break after each table makes the next row's views start on a new page.
                    _PrintingSystem.InsertPageBreak(_DrawRect.Bottom);
                    _DrawRect.Offset(0, (int)_PrintingSystem.Graph.ClientPageSize.Height);
                }
            }
            _PrintingSystem.End();
        }

        /// <summary>
        /// Builds a separate model for one row: clones of its holes on the hole-track layer, a
        /// labelled, coloured line for each computed distance, and a clone of the row. The average
        /// collar-to-toe depth is stored in _AverageHoleDepth as a side effect.
        /// </summary>
        private FrontRowViewEntityOwner BuildBaselineModel(SPRow row)
        {
            FrontRowViewEntityOwner model = new FrontRowViewEntityOwner(_DesignTrack);

            double depth = 0;
            foreach (SPHole thisHole in row.Holes)
            {
                // Holes are cloned so that changing their layer and owner for the report model
                // leaves the blast's own holes unchanged.
                SPHole copyHole = (SPHole)thisHole.Clone();
                copyHole.Layer = null;
                copyHole.Layer = model.LayerManager.LayerByID(FrontRowViewEntityOwner.LAYER_HOLETRACK_DATA); ;
                copyHole.Owner = _Blast;
                model.AddEntity(copyHole, false);
                // Depth is the vertical drop from collar to toe only; horizontal offset of an
                // angled hole is ignored.
                depth += Math.Abs(copyHole.Coords.Z - copyHole.ToePt.Z);
            }
            // CreateDocument filters out rows with no holes, so the count here is not zero.
            _AverageHoleDepth = depth / row.Holes.Count;

            // The same calculator arguments are used again in DrawDistanceTable, so the drawn
            // lines and the table list the same distances.
            var dc = new DistanceCalculator(row.Holes.OfType<SPHole>().ToList(), _AllSteps, _StepSize, _DesignTrack, true, _IncludeStemming);
            foreach (DistanceDetail dist in dc.Distances)
            {
                TaggedLineClass line = new TaggedLineClass(dist.From, dist.To, model.LayerManager.LayerByID(FrontRowViewEntityOwner.LAYER_LINES_DATA))
                {
                    DisplayText = string.Format("{0:0.0}@{1:0.0}", UnitsMgr.Convert(dist.Distance, UnitType.Length), UnitsMgr.Convert(dist.Depth, UnitType.Length)),
                    DrawColor = ColorFromDistance(dist.FromHole, dist.ToHole, dist.Distance)
                };
                model.AddEntity(line, false);
            }

            SPRow copyRow = (SPRow)row.Clone();
            model.AddEntity(copyRow, false);

            return model;
        }

        /// <summary>
        /// Same model as the row overload, but built from a list of selected holes and without a
        /// row entity.
        /// </summary>
        private FrontRowViewEntityOwner BuildBaselineModel(List<SPHole> holes)
        {
            FrontRowViewEntityOwner model = new FrontRowViewEntityOwner(_DesignTrack);

            double depth = 0;
            foreach (SPHole thisHole in holes)
            {
                SPHole copyHole = (SPHole)thisHole.Clone();
                copyHole.Layer = null;
                copyHole.Layer = model.LayerManager.LayerByID(FrontRowViewEntityOwner.LAYER_HOLETRACK_DATA); ;
                copyHole.Owner = _Blast;
                model.AddEntity(copyHole, false);
                depth += Math.Abs(copyHole.Coords.Z - copyHole.ToePt.Z);
            }
            _AverageHoleDepth = depth / holes.Count;

            var dc = new DistanceCalculator(holes, _AllSteps, _StepSize, _DesignTrack, true, _IncludeStemming);
            foreach (DistanceDetail dist in dc.Distances)
            {
                TaggedLineClass line = new TaggedLineClass(dist.From, dist.To, model.LayerManager.LayerByID(FrontRowViewEntityOwner.LAYER_LINES_DATA))
                {
                    DisplayText = string.Format("{0:0.0}@{1:0.0}", UnitsMgr.Convert(dist.Distance, UnitType.Length), UnitsMgr.Convert(dist.Depth, UnitType.Length)),
                    DrawColor = ColorFromDistance(dist.FromHole, dist.ToHole, dist.Distance)
                };
                model.AddEntity(line, false);
            }
            return model;
        }

        /// <summary>
        /// Picks the line colour by spacing tolerance: red below the minimum, black from the
        /// minimum up to just under the maximum, blue at or above the maximum.
        /// </summary>
        private Color ColorFromDistance(SPHole from, SPHole to, double distance)
        {
            double min, max;
            if (_UseHoleTypeTolerances)
            {
                // With per-type tolerances, both limits take the smaller of the two holes' values.
                // The maximum therefore also uses Math.Min, which makes it the stricter of the
                // two.
                min = Math.Min(_Blast.SPDesignData.HoleDefaults[from.HoleType].MinSpacing, _Blast.SPDesignData.HoleDefaults[to.HoleType].MinSpacing);
                max = Math.Min(_Blast.SPDesignData.HoleDefaults[from.HoleType].MaxSpacing, _Blast.SPDesignData.HoleDefaults[to.HoleType].MaxSpacing);
            }
            else
            {
                min = _MinTolerance;
                max = _MaxTolerance;
            }

            // For example, with min 3 and max 4, a distance of 2.9 is red, 3.5 is black and 4.0 is
            // blue.
            if (distance < min)
                return Color.Red;
            if (distance < max)
                return Color.Black;
            return Color.Blue;
        }

        /// <summary>
        /// Uses the same limits as ColorFromDistance, but a distance exactly equal to the maximum
        /// counts as inside here, while ColorFromDistance draws it blue.
        /// </summary>
        private bool OutsideTolerance(SPHole from, SPHole to, double distance)
        {
            double min, max;
            if (_UseHoleTypeTolerances)
            {
                min = Math.Min(_Blast.SPDesignData.HoleDefaults[from.HoleType].MinSpacing, _Blast.SPDesignData.HoleDefaults[to.HoleType].MinSpacing);
                max = Math.Min(_Blast.SPDesignData.HoleDefaults[from.HoleType].MaxSpacing, _Blast.SPDesignData.HoleDefaults[to.HoleType].MaxSpacing);
            }
            else
            {
                min = _MinTolerance;
                max = _MaxTolerance;
            }

            return (distance < min || distance > max);
        }

        /// <summary>
        /// Renders the side view of the row model into a bitmap the size of rect, then places it as
        /// an image brick.
        /// </summary>
        private void DrawBaselineFromSide(BrickGraphics brick, Rectangle rect, FrontRowViewEntityOwner model, SPRow row)
        {
            T3DTransform transform = new T3DTransform();
            T3DVector midpt = T3DVector.FindIntermediate(row.StartCoords, row.EndCoords, 0.5);
            // Moves the row's midpoint to the origin and turns the row by its horizontal angle, so
            // the view is centred on the row and aligned with it.
            transform.Translate(-midpt.X, -midpt.Y, -midpt.Z);
            transform.RotateAboutZ(row.HorizontalAngle);
            //make the row eye centre so draw blast mid depth
            transform.Translate(0, 0, _AverageHoleDepth / 2.0);
            // ReadyToUse comes after all translate and rotate steps; steps added after it would
            // not be part of the prepared transform.
            transform.ReadyToUse();

            var viewport = new DefaultReportViewport(rect.Width, rect.Height, transform, _PrintScale, _TextSize, _BlackAndWhite);
            // The bitmap's pixels stand for document units on the page, so the text is sized in pixels.
            viewport.TextPrintFont = new Font("Tahoma", DefaultReportViewport.MMToDocument((float)_TextSize), GraphicsUnit.Pixel);

            var bitmap = new Bitmap(rect.Width, rect.Height);
            Graphics gr = Graphics.FromImage(bitmap);
            // Renders with the bitmap's origin at zero because rect's offset on the page is
            // applied only when the image brick is placed.
            model.PrintRender(gr, new Rectangle(new Point(0, 0), rect.Size), viewport, 0);
            gr.Dispose();

            // The side view omits its bottom border and the top view omits its top border, so the
            // two halves form one framed area.
            brick.DrawImage(bitmap, rect, BorderSide.Left | BorderSide.Top | BorderSide.Right, Color.White);
        }

        /// <summary>
        /// Same as the side view, except there is no depth offset and an extra quarter turn about Y
        /// gives the view from above.
        /// </summary>
        private void DrawBaselineFromTop(BrickGraphics brick, Rectangle rect, FrontRowViewEntityOwner model, SPRow row)
        {
            T3DTransform transform = new T3DTransform();
            T3DVector midpt = T3DVector.FindIntermediate(row.StartCoords, row.EndCoords, 0.5);
            transform.Translate(-midpt.X, -midpt.Y, -midpt.Z);
            transform.RotateAboutZ(row.HorizontalAngle);
            transform.RotateAboutY(Math.PI/2);
            transform.ReadyToUse();

            var viewport = new DefaultReportViewport(rect.Width, rect.Height, transform, _PrintScale, _TextSize, _BlackAndWhite);
            // The bitmap's pixels stand for document units on the page, so the text is sized in pixels.
            viewport.TextPrintFont = new Font("Tahoma", DefaultReportViewport.MMToDocument((float)_TextSize), GraphicsUnit.Pixel);

            var bitmap = new Bitmap(rect.Width, rect.Height);
            Graphics gr = Graphics.FromImage(bitmap);
            model.PrintRender(gr, new Rectangle(new Point(0, 0), rect.Size), viewport, 0);
            gr.Dispose();

            brick.DrawImage(bitmap, rect, BorderSide.Left | BorderSide.Right | BorderSide.Bottom, Color.White);
        }

        /// <summary>
        /// Side view for selected holes: the rotation comes from _BestRow, so CreateDocument must
        /// have sorted the holes and set that field first.
        /// </summary>
        private void DrawBaselineFromSide(BrickGraphics brick, Rectangle rect, FrontRowViewEntityOwner model, List<SPHole> holes)
        {
            T3DTransform transform = new T3DTransform();
            // After sorting, the first and last holes are the ends of the fitted row, so this
            // midpoint centres the view.
            T3DVector midpt = T3DVector.FindIntermediate(holes.Last().Coords, holes.First().Coords, 0.5);
            transform.Translate(-midpt.X, -midpt.Y, -midpt.Z);
            transform.RotateAboutZ(_BestRow.HorzAngle());
            transform.Translate(0, 0, _AverageHoleDepth / 2);
            transform.ReadyToUse();

            var viewport = new DefaultReportViewport(rect.Width, rect.Height, transform, _PrintScale, _TextSize, _BlackAndWhite);
            // The bitmap's pixels stand for document units on the page, so the text is sized in pixels.
            viewport.TextPrintFont = new Font("Tahoma", DefaultReportViewport.MMToDocument((float)_TextSize), GraphicsUnit.Pixel);

            var bitmap = new Bitmap(rect.Width, rect.Height);
            Graphics gr = Graphics.FromImage(bitmap);
            model.PrintRender(gr, new Rectangle(new Point(0, 0), rect.Size), viewport, 0);
            gr.Dispose();

            brick.DrawImage(bitmap, rect, BorderSide.Left | BorderSide.Top | BorderSide.Right, Color.White);
        }

        /// <summary>
        /// Top view for selected holes, with the same centring and rotation as the side view plus
        /// the quarter turn about Y.
        /// </summary>
        private void DrawBaselineFromTop(BrickGraphics brick, Rectangle rect, FrontRowViewEntityOwner model, List<SPHole> holes)
        {
            T3DTransform transform = new T3DTransform();
            T3DVector midpt = T3DVector.FindIntermediate(holes.Last().Coords, holes.First().Coords, 0.5);
            transform.Translate(-midpt.X, -midpt.Y, -midpt.Z);
            transform.RotateAboutZ(_BestRow.HorzAngle());
            transform.RotateAboutY(Math.PI / 2);
            transform.ReadyToUse();

            var viewport = new DefaultReportViewport(rect.Width, rect.Height, transform, _PrintScale, _TextSize, _BlackAndWhite);
            // The bitmap's pixels stand for document units on the page, so the text is sized in pixels.
            viewport.TextPrintFont = new Font("Tahoma", DefaultReportViewport.MMToDocument((float)_TextSize), GraphicsUnit.Pixel);

            var bitmap = new Bitmap(rect.Width, rect.Height);
            Graphics gr = Graphics.FromImage(bitmap);
            model.PrintRender(gr, new Rectangle(new Point(0, 0), rect.Size), viewport, 0);
            gr.Dispose();

            brick.DrawImage(bitmap, rect, BorderSide.Left | BorderSide.Right | BorderSide.Bottom, Color.White);
        }
        
        /// <summary>
        /// Draws one summary cell at column x and row y of the grid. The bold heading goes in the
        /// first 18 mm and the value in the rest, and span gives the height in rows. The heading
        /// brick is returned.
        /// </summary>
        private TextBrick DrawSummaryBlockCell(BrickGraphics g, Rectangle r, string heading, string value, int x, int y, int span)
        {
            float cellWidth = DefaultReportViewport.MMToDocument(SUMMARY_WIDTH) / SUMMARY_WIDTH_CELLS;
            float cellHeight = DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT) / SUMMARY_HEIGHT_CELLS;
            float height = cellHeight * span;
            // The bottom row is one unit shorter so its border does not overlap the block's outer
            // edge.
            if (y == 4) height -= 1; //Just leave the bottom little bit off (dont wanna overlap the border)

            // The graph's font is replaced on each call, so fonts set by the caller do not carry
            // over between the value and the heading.
            g.Font = new Font((Font)g.Font, FontStyle.Regular);
            if (value.Length > SUMMARY_MAX_LENGTH)
                value = value.Substring(0, SUMMARY_MAX_LENGTH) + @"...";
            g.DrawString(value, Color.Black, new RectangleF(r.Left + x * cellWidth + DefaultReportViewport.MMToDocument(SUMMARY_TEXT_INDENT), r.Top + y * cellHeight, cellWidth - DefaultReportViewport.MMToDocument(SUMMARY_TEXT_INDENT), height), BorderSide.All);

            g.Font = new Font((Font)g.Font, FontStyle.Bold);
            TextBrick brick = g.DrawString(heading, Color.Black, new RectangleF(r.Left + x * cellWidth, r.Top + y * cellHeight, DefaultReportViewport.MMToDocument(SUMMARY_TEXT_INDENT), height), BorderSide.All);


            return brick;
        }

        private void DrawSummaryBlock(BrickGraphics g)
        {
            // The block sits flush with the bottom-right corner of the current draw rectangle, 130
            // x 25 mm in size.
            Rectangle r = Rectangle.Round(new RectangleF(_DrawRect.Right - DefaultReportViewport.MMToDocument(SUMMARY_WIDTH), _DrawRect.Bottom - DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT), DefaultReportViewport.MMToDocument(SUMMARY_WIDTH), DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT)));

            g.Font = new Font(@"Tahoma", 8, FontStyle.Bold);
            // The union rectangle groups the cell bricks drawn until EndUnionRect.
            g.BeginUnionRect();
            g.BorderColor = Color.Black;

            //Get VIPER Version Information
            Version version = new Version(Application.ProductVersion);

            // The scale text also carries the feature variant and the two-part version number,
            // such as 3.2 for version 3.2.1.0.
            string scale;
            if (_PrintScale == 0)
                scale = string.Format(StrResources.stProfilePrintNoScale, SPFeatures.Variant.ToString(), version.ToString(2));
            else
                scale = string.Format(StrResources.stProfilePrintScale, _PrintScale, SPFeatures.Variant.ToString(), version.ToString(2));

            // An empty two-row cell at the top of the left column leaves room for the logo drawn
            // below.
            DrawSummaryBlockCell(g, r, @"", @"", 0, 0, 2);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading1, scale, 0, 2, 1);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading2, BlastContext.Context.BlastHeader.Mine, 0, 3, 1);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading3, BlastContext.Context.BlastHeader.Location, 0, 4, 1);

            // The right column fills rows 0 to 3; its bottom row is left empty.
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading4, BlastContext.Context.FileHeader.Title, 1, 0, 1);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading5, BlastContext.Context.FileHeader.Author, 1, 1, 1);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading6, System.IO.Path.GetFileName(BlastContext.Context.FileName), 1, 2, 1);
            DrawSummaryBlockCell(g, r, StrResources.stProfilePrintHeading7, BlastContext.Context.BlastHeader.ProfileComment, 1, 3, 1);

            Bitmap logo = PrintOptions.Image1();
            if (logo != null)
            {
                if (_BlackAndWhite)
                    logo = BaseScalePrintManager.ConvertToGreyScale(logo);

                float cellWidth = DefaultReportViewport.MMToDocument(SUMMARY_WIDTH) / SUMMARY_WIDTH_CELLS;
                // The logo area is two summary rows high, the height of the empty cell at the top
                // of the left column.
                float height = DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT) / SUMMARY_HEIGHT_CELLS * 2;

                // A 25 mm wide box at the right end of the left column, inset by one unit from the
                // borders, into which the logo is fitted with its aspect ratio kept.
                Rectangle logoRect = Utilities.FitRectWithAspect(
                    Rectangle.Round(new RectangleF(r.Left + cellWidth - DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT) - 1, r.Top + 1, DefaultReportViewport.MMToDocument(SUMMARY_HEIGHT), height - 2)),
                    new Rectangle(0, 0, logo.Width, logo.Height));

                g.DrawImage(logo, logoRect, BorderSide.None, Color.White);
            }
            
            g.EndUnionRect();
        }

        /// <summary>
        /// Draws one table line as three equal cells across one DISTANCE_WIDTH column; the last
        /// cell is one unit narrower.
        /// </summary>
        private void DrawDistanceRow(BrickGraphics g, float x, float y, string holes, string distance, string depth)
        {
            var width = DefaultReportViewport.MMToDocument(DISTANCE_WIDTH) / 3;
            var height = DefaultReportViewport.MMToDocument(CELL_HEIGHT);

            var cell = Rectangle.Round(new RectangleF(x, y, width, height));
            g.DrawString(holes, Color.Black, cell, BorderSide.All);

            cell = Rectangle.Round(new RectangleF(x + DefaultReportViewport.MMToDocument(DISTANCE_WIDTH) / 3, y, width, height));
            g.DrawString(distance, Color.Black, cell, BorderSide.All);

            cell = Rectangle.Round(new RectangleF(x + (2 * DefaultReportViewport.MMToDocument(DISTANCE_WIDTH) / 3), y, width - 1, height));
            g.DrawString(depth, Color.Black, cell, BorderSide.All);
        }

        /// <summary>
        /// Lists the row's distances in up to four columns across the page. Each column starts with
        /// a heading row and a column-name row. When the next line would pass the bottom of the
        /// page, the list moves to the next column; after the fourth column it moves to a new page.
        /// </summary>
        private void DrawDistanceTable(BrickGraphics g, SPRow row)
        {
            g.BeginUnionRect();
            g.BorderColor = Color.Black;

            using (var textFont = new Font(@"Tahoma", 8, FontStyle.Bold))
            using (var colHeaderFont = new Font(@"Tahoma", 8, FontStyle.Regular))
            {
                var dc = new DistanceCalculator(row.Holes.OfType<SPHole>().ToList(), _AllSteps, _StepSize, _DesignTrack, true, _IncludeStemming);

                var rowCount = 0;
                // Row and column positions are read through x() and y(), so every change to these
                // counters immediately moves the next cell.
                var colCount = -1; // will be incremented to 0 on the first iteration
                float x() => _DrawRect.Left + (DefaultReportViewport.MMToDocument(DISTANCE_WIDTH) * colCount);
                // The rowCount + 1 term leaves one empty cell at the top: the heading goes at one
                // cell down, the column names at two, and the first entry at three cell heights.
                float y() => _DrawRect.Top + (DefaultReportViewport.MMToDocument(CELL_HEIGHT) * (rowCount + 1));

                for (var i = 0; i < dc.Distances.Count; i++)
                {
                    // The first entry always draws the headings; an empty distance list draws
                    // nothing, not even the headings.
                    if (colCount < 0 || y() + DefaultReportViewport.MMToDocument(CELL_HEIGHT) > _DrawRect.Bottom)
                    {
                        // Columns 0 to 3 fit on one page (4 x 65 mm); a fifth column triggers a
                        // page break and a return to column 0.
                        if (++colCount > 3)
                        {
                            _PrintingSystem.InsertPageBreak(_DrawRect.Bottom);
                            _DrawRect.Offset(0, (int)_PrintingSystem.Graph.ClientPageSize.Height);
                            colCount = 0;
                        }
                        rowCount = 0;

                        // Headings use the bold font and data lines use the regular one.
                        g.Font = textFont;
                        var cell = Rectangle.Round(new RectangleF(x(), y(), DefaultReportViewport.MMToDocument(DISTANCE_WIDTH), DefaultReportViewport.MMToDocument(CELL_HEIGHT)));
                        g.DrawString(string.Format(StrResources.stFrontRowReportDistanceHeading, UnitsMgr.UnitStr(UnitType.Length)), Color.Black, cell, BorderSide.All);
                        rowCount++;
                        DrawDistanceRow(g, x(), y(), StrResources.stFrontRowReportDistanceHoles, StrResources.stFrontRowReportDistanceDistance, StrResources.stFrontRowReportDistanceDepth);
                        rowCount++;
                    }

                    var distance = dc.Distances[i];
                    g.Font = colHeaderFont;
                    // Each data line shows the from-to hole IDs plus distance and depth in display
                    // length units with two decimals.
                    DrawDistanceRow(g, x(), y(), string.Format(@"{0}-{1}", distance.FromHole.HoleID, distance.ToHole.HoleID), string.Format(@"{0:0.00}", UnitsMgr.Convert(distance.Distance, UnitType.Length)), string.Format(@"{0:0.00}", UnitsMgr.Convert(distance.Depth, UnitType.Length)));
                    rowCount++;
                }
            }
            g.EndUnionRect();
        }

        /// <summary>
        /// Same layout as the row overload, with distances computed from the selected holes as
        /// passed in.
        /// </summary>
        private void DrawDistanceTable(BrickGraphics g, List<SPHole> holes)
        {
            g.BeginUnionRect();
            g.BorderColor = Color.Black;

            using (var textFont = new Font(@"Tahoma", 8, FontStyle.Bold))
            using (var colHeaderFont = new Font(@"Tahoma", 8, FontStyle.Regular))
            {
                var dc = new DistanceCalculator(holes, _AllSteps, _StepSize, _DesignTrack, true, _IncludeStemming);

                var rowCount = 0;
                var colCount = -1; // will be incremented to 0 on the first iteration
                float x() => _DrawRect.Left + (DefaultReportViewport.MMToDocument(DISTANCE_WIDTH) * colCount);
                float y() => _DrawRect.Top + (DefaultReportViewport.MMToDocument(CELL_HEIGHT) * (rowCount + 1));

                for (var i = 0; i < dc.Distances.Count; i++)
                {
                    if (colCount < 0 || y() + DefaultReportViewport.MMToDocument(CELL_HEIGHT) > _DrawRect.Bottom)
                    {
                        if (++colCount > 3)
                        {
                            _PrintingSystem.InsertPageBreak(_DrawRect.Bottom);
                            _DrawRect.Offset(0, (int)_PrintingSystem.Graph.ClientPageSize.Height);
                            colCount = 0;
                        }
                        rowCount = 0;

                        g.Font = textFont;
                        var cell = Rectangle.Round(new RectangleF(x(), y(), DefaultReportViewport.MMToDocument(DISTANCE_WIDTH), DefaultReportViewport.MMToDocument(CELL_HEIGHT)));
                        g.DrawString(string.Format(StrResources.stFrontRowReportDistanceHeading, UnitsMgr.UnitStr(UnitType.Length)), Color.Black, cell, BorderSide.All);
                        rowCount++;
                        DrawDistanceRow(g, x(), y(), StrResources.stFrontRowReportDistanceHoles, StrResources.stFrontRowReportDistanceDistance, StrResources.stFrontRowReportDistanceDepth);
                        rowCount++;
                    }

                    var distance = dc.Distances[i];
                    g.Font = colHeaderFont;
                    DrawDistanceRow(g, x(), y(), string.Format(@"{0}-{1}", distance.FromHole.HoleID, distance.ToHole.HoleID), string.Format(@"{0:0.00}", UnitsMgr.Convert(distance.Distance, UnitType.Length)), string.Format(@"{0:0.00}", UnitsMgr.Convert(distance.Depth, UnitType.Length)));
                    rowCount++;
                }
            }
            g.EndUnionRect();
        }

        #endregion

        #region Print Events (Private)

        /// <summary>
        /// Any margin change forces landscape again and rebuilds the whole document from the stored
        /// inputs.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e)
        {
            SettingsChanged();
            CreateDocument();
        }


        /// <summary>
        /// Page-setting changes, such as paper size, rebuild the document the same way.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged();
            CreateDocument();
        }

        #endregion 

        #region IDisposable Members

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            //Detach events from here!
            _PrintingSystem.AfterMarginsChange -= printingSystem1_AfterMarginsChange;
            // Both handlers are detached, so later setting changes on the printing system no
            // longer rebuild this report.
            _PrintingSystem.PageSettingsChanged -= printingSystem1_PageSettingsChanged;
        }

        // Clean up all managed resources.
        public void Dispose()
        {
            // Calls the disposing overload, which only detaches the event handlers.
            Dispose(true);
        }

        #endregion
    }
}
