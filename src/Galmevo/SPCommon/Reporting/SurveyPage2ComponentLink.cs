/*
 * Lays out one report page through the DevExpress IPrintable interface. The marginal header holds
 * a title, the data file name and a logo, the marginal footer holds a page counter and a second
 * logo, and the detail area holds an image above a grid of boxes and a hole table. The constructor
 * calls MaxDistanceBetweenPoints once. That method assigns each point of the drill-bench
 * triangulation to its nearest hole and records a largest spacing and a depth per hole, and the
 * result is read later by both GetString5 and the table cells in CreateDetail. The other summary
 * strings query the same triangulation through GetDelaunay each time they are built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using Galmevo.EVLibrary;
using QuateLio;
using Application = System.Windows.Forms.Application;
using StringAlignment = System.Drawing.StringAlignment;
using StrResources = Galmevo.SPCommon.Properties.StrResources;

namespace Galmevo.SPCommon.Reporting
{
    public class SurveyPage2ComponentLink : IPrintable
    {
        /// <summary>
        /// Fonts shared by all instances: 9 point for the blue header cells, 8 point for box text
        /// and table values, 7 point for the titles above the right-hand boxes.
        /// </summary>
        public static readonly Font _TableFont = new Font(SurveyAssessmentReportManager.FONT_NAME, 9, FontStyle.Regular);
        public static readonly Font _VerySmallFont = new Font(SurveyAssessmentReportManager.FONT_NAME, 7, FontStyle.Regular);
        public static readonly Font _SmallFont = new Font(SurveyAssessmentReportManager.FONT_NAME, 8, FontStyle.Regular);
        public static readonly Font _SmallFontBold = new Font(SurveyAssessmentReportManager.FONT_NAME, 8, FontStyle.Bold);

        private readonly SPBlast _Blast;
        private readonly Image _Image;
        /// <summary>
        /// Maps a hole Guid to (largest point spacing, depth). It is null when there is no
        /// drill-bench triangulation or it has no points. Holes with fewer than three nearest
        /// points, or with a zero spacing, have no entry.
        /// </summary>
        private readonly Dictionary<Guid, Tuple<double, double>> _MaxDistanceBetweenPoints;

        public SurveyPage2ComponentLink(SPBlast blast, Image image)
        {
            _Blast = blast;
            _Image = image;
            // Built once here because it tests every surface point against every hole, and its
            // result is needed by both the heading text and each row of the table.
            _MaxDistanceBetweenPoints = MaxDistanceBetweenPoints();
        }
        #region IPrintable members

        /// <summary>
        /// Each read creates a new empty control, and HasPropertyEditor returns false.
        /// </summary>
        public System.Windows.Forms.UserControl PropertyEditorControl { get { return new System.Windows.Forms.UserControl(); } }

        public bool CreatesIntersectedBricks { get { return false; } }

        public void AcceptChanges()
        {
        }

        /// <summary>
        /// Area names other than the three handled here draw nothing.
        /// </summary>
        public void CreateArea(String areaName, BrickGraphics graph)
        {
            if (areaName.Equals("Detail"))
            {
                CreateDetail(graph);
            }
            else
            {
                if (areaName.Equals("MarginalHeader"))
                {
                    CreatePageHeader(graph);
                }
                else
                {
                    if (areaName.Equals("MarginalFooter"))
                    {
                        CreatePageFooter(graph);
                    }
                }
            }
        }

        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {

        }

        public void Finalize(PrintingSystemBase ps, LinkBase link)
        {

        }

        public bool HasPropertyEditor()
        {
            return false;
        }

        public void RejectChanges()
        {

        }

        public void ShowHelp()
        {

        }

        public bool SupportsHelp()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Everything is placed in document units from the client page origin. The image takes the
        /// top 60% of the height, and a running y coordinate moves down each column group, going
        /// back up below the image before the second and third groups.
        /// </summary>
        private void CreateDetail(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            gr.BorderColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;

            SizeF pageSize = gr.ClientPageSize;
            RectangleF r = new RectangleF(new PointF(), pageSize);
            float imgHeight = r.Height * 0.6F;
            ImageBrick imgBrick = gr.DrawImage(_Image, new RectangleF(r.Left, r.Top, r.Width, imgHeight), BorderSide.All, Color.White);
            imgBrick.SizeMode = ImageSizeMode.ZoomImage;
            imgBrick.Padding = new PaddingInfo(5, 5, 5, 5);

            // Column stops are fractions of the page width. For a width of 1000: gutter 10, tab1
            // 200, tab2a 347.5, tab2b 500, tab2c 647.5, tab3 800 and tab4 1000. That gives a 20%
            // left box column, two 30% hole/value column pairs and a 20% right column.
            float gutter = 0.01F * r.Width;

            float tab0 = r.Left;
            float tab1 = tab0 + 0.2F * r.Width;
            float tab2a = tab1 + 0.15F * r.Width - gutter / 4;
            float tab2b = tab1 + 0.3F * r.Width;
            float tab2c = tab2b + 0.15F * r.Width - gutter / 4;
            float tab3 = tab1 + 0.3F * r.Width + 0.3F * r.Width;
            float tab4 = r.Right;

            Font smallFont = _SmallFont;
            Font smallFontBold = _SmallFontBold;

            //The height of a body
            float bodyHeight = gr.MeasureString("X", smallFont).Height;
            // The row pitch is 1.2 times the measured height of one letter in the 8 point font,
            // and every row and box height below is a multiple of it.
            float strSizeSmall = bodyHeight * 1.2F;
            // The tables start 15 document units below the image; the right column later uses 5
            // instead.
            float y = r.Top + imgHeight + 15;

            //Draw table headings
            TextBrick tb = gr.DrawString(StrResources.stSurveyAssessmentReport1, new RectangleF(tab0, y, tab1 - tab0 - gutter, 2 * strSizeSmall));
            tb.Font = _TableFont;
            tb.BackColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            tb.ForeColor = Color.White;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            y += 2 * strSizeSmall;

            // Counts the rows that fit below the two-row heading, less one for the column header
            // row under the second heading. Example: 200 units left with a pitch of 12 gives
            // floor(16.67) - 1 = 15 rows, so the table ends at most 8 units above the page bottom.
            var NUM_ROWS = (int)Math.Floor((r.Bottom - y) / strSizeSmall) - 1;

            //Leftmost: all on one row
            float boxHeight = strSizeSmall * (NUM_ROWS + 1) / 4;
            // The four boxes evenly split the height of the column header plus NUM_ROWS table
            // rows, so the left column ends level with the table. With 15 rows and a pitch of 12,
            // each box is 48 units high: 28.8 for the title and 19.2 for the value.
            PrintDoubleBox(StrResources.stSurveyAssessmentReport2, GetString1());
            PrintDoubleBox(StrResources.stSurveyAssessmentReport3, GetString2());
            PrintDoubleBox(StrResources.stSurveyAssessmentReport4, GetString3());
            PrintDoubleBox(StrResources.stSurveyAssessmentReport5, GetString4());

            //Second part of heading
            y = r.Top + imgHeight + 15;
            // Two bordered two-row titles sit over the two hole/value column pairs. The lower line
            // of the second title is the text from GetString5.
            tb = gr.DrawString(StrResources.stSurveyAssessmentReport6, Color.Black, new RectangleF(tab1, y, tab2b - tab1 - gutter / 2, 2 * strSizeSmall), BorderSide.All);
            tb.Font = smallFontBold;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
            tb = gr.DrawString(StrResources.stSurveyAssessmentReport7, Color.Black, new RectangleF(tab2b + gutter / 2, y, tab3 - tab2b - gutter / 2, strSizeSmall), BorderSide.Left | BorderSide.Top | BorderSide.Right);
            tb.Font = smallFontBold;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
            tb = gr.DrawString(GetString5(), Color.Black, new RectangleF(tab2b + gutter / 2, y + strSizeSmall, tab3 - tab2b - gutter / 2, strSizeSmall), BorderSide.Left | BorderSide.Right | BorderSide.Bottom);
            tb.Font = smallFont;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Top;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;

            y += 2 * strSizeSmall;

            //Header: far left
            tb = gr.DrawString(StrResources.stSurveyAssessmentReport8, new RectangleF(tab1, y, tab2a - tab1, strSizeSmall));
            tb.Font = _TableFont;
            tb.BackColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            tb.ForeColor = Color.White;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            tb = gr.DrawString(StrResources.stSurveyAssessmentReport9, new RectangleF(tab2a, y, tab2b - tab2a - gutter / 2, strSizeSmall));
            tb.Font = _TableFont;
            tb.BackColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            tb.ForeColor = Color.White;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            tb = gr.DrawString(StrResources.stSurveyAssessmentReport8, new RectangleF(tab2b + gutter / 2, y, tab2c - tab2b - gutter / 2, strSizeSmall));
            tb.Font = _TableFont;
            tb.BackColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            tb.ForeColor = Color.White;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            tb = gr.DrawString(StrResources.stSurveyAssessmentReport9, new RectangleF(tab2c, y, tab3 - tab2c, strSizeSmall));
            tb.Font = _TableFont;
            tb.BackColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            tb.ForeColor = Color.White;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            tb.BorderColor = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            // The same two labels repeat over each pair, so each pair reads as its own two-column
            // table.
            y += strSizeSmall;

            //The table itself
            List<SPHole> holes = _Blast.Nodes.OfType<SPHole>().Where(x => x.HoleType == BlastHoleType.Production).ToList();

            // Cells are filled column-major with the flat index iRow + iCol * NUM_ROWS. With 15
            // rows, the hole at index 17 appears in row 2 of the second pair, and only the first 2
            // * NUM_ROWS sorted holes get a cell. An index past the list gives an empty cell. A
            // hole missing from the dictionary, or a null dictionary, shows ??. Values are printed
            // with two decimals and no unit text.
            string DistString(int iRow, int iCol)
            {
                if (iRow + iCol * NUM_ROWS > holes.Count - 1)
                {
                    return "";
                }

                if (_MaxDistanceBetweenPoints != null && _MaxDistanceBetweenPoints.ContainsKey(holes[iRow + iCol * NUM_ROWS].Guid))
                {
                    var dist = _MaxDistanceBetweenPoints[holes[iRow + iCol * NUM_ROWS].Guid];
                    return dist.Item1.ToString("F2");
                }

                return "??";
            }

            // Uses the same column-major index as DistString, so a hole's ID and its value share a
            // row.
            string HoleId(int iRow, int iCol)
            {
                if (iRow + iCol * NUM_ROWS > holes.Count - 1)
                {
                    return "";
                }

                return holes[iRow + iCol * NUM_ROWS].HoleID;
            }


            // Draws a title line in the right column and, one row below it, an empty two-row
            // bordered box. Each call moves y down three rows.
            void PrintPairedValues(string title)
            {
                tb = gr.DrawString(title, Color.Black, new RectangleF(tab3 + gutter, y, tab4 - tab3 - gutter, strSizeSmall), BorderSide.None);
                tb.Font = _VerySmallFont;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Bottom;

                y += strSizeSmall;

                tb = gr.DrawString("", Color.Black, new RectangleF(tab3 + gutter, y, tab4 - tab3 - gutter, 2 * strSizeSmall), BorderSide.All);
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                tb.Font = _SmallFont;

                y += 2 * strSizeSmall;
            }

            // Draws one left-column box as a bordered title part (60% of boxHeight) above a
            // bordered value part (40%). It then leaves y at the box bottom, so the next call
            // starts there.
            void PrintDoubleBox(string title, string body)
            {
                var yBegin = y;

                tb = gr.DrawString(title, Color.Black, new RectangleF(tab0, y, tab1 - tab0 - gutter, boxHeight * 0.6F), BorderSide.Left | BorderSide.Top | BorderSide.Right);
                tb.Font = smallFontBold;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Bottom;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                y = yBegin + boxHeight * 0.6F;
                tb = gr.DrawString(body, Color.Black, new RectangleF(tab0, y, tab1 - tab0 - gutter, boxHeight * 0.4F), BorderSide.Left | BorderSide.Right | BorderSide.Bottom);
                tb.Font = smallFont;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Top;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                y = yBegin + boxHeight;
            }

            // The sort must run before the loop below, because HoleId and DistString read holes by
            // position and both capture this same list.
            holes.Sort(SPHole.HoleIDComparison);

            // Draws NUM_ROWS rows of four cells each: the ID and value for the first pair, then
            // for the second. If NUM_ROWS is zero or negative, no rows are drawn.
            for (int iRow = 0; iRow < NUM_ROWS; iRow++)
            {
                tb = gr.DrawString(HoleId(iRow, 0), new RectangleF(tab1, y, tab2a - tab1, strSizeSmall));
                tb.Font = smallFont;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
                tb = gr.DrawString(DistString(iRow, 0), new RectangleF(tab2a, y, tab2b - tab2a - gutter / 2, strSizeSmall));
                tb.Font = smallFont;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
                tb = gr.DrawString(HoleId(iRow, 1), new RectangleF(tab2b + gutter / 2, y, tab2c - tab2b - gutter / 2, strSizeSmall));
                tb.Font = smallFont;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;
                tb = gr.DrawString(DistString(iRow, 1), new RectangleF(tab2c, y, tab3 - tab2c, strSizeSmall));
                tb.Font = smallFont;
                tb.BorderColor = SurveyAssessmentReportManager.COLOR_LIGHT_GRAY;
                tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
                tb.VertAlignment = DevExpress.Utils.VertAlignment.Center;

                y += strSizeSmall;
            }

            // The right column restarts 5 units below the image instead of 15, and three
            // title-plus-box pairs are stacked there with 5 units between them.
            y = r.Top + imgHeight + 5;

            PrintPairedValues(StrResources.stSurveyAssessmentReport10);
            y += 5;
            PrintPairedValues(StrResources.stSurveyAssessmentReport11);
            y += 5;
            PrintPairedValues(StrResources.stSurveyAssessmentReport12);

        }

        /// <summary>
        /// The logo height is the top margin beyond the printer minimum. The margins are treated as
        /// hundredths of an inch, hence the division by 100 before converting inches to document
        /// units.
        /// </summary>
        private void CreatePageHeader(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;

            SizeF pageSize = gr.ClientPageSize;
            RectangleF r = new RectangleF(new PointF(), pageSize);

            Image logo = Properties.Resources.Shot_Plus_LOGO;
            float logoHeight =
                    GraphicsUnitConverter.Convert(((float)gr.PrintingSystem.PageSettings.Margins.Top -
                                                  gr.PrintingSystem.PageSettings.MinMargins.Top) / 100,
                        GraphicsUnit.Inch, GraphicsUnit.Document);
            // The logo width keeps the image's aspect ratio, so the title can take the rest of the
            // width.
            float logoWidth = logo.Width * logoHeight / logo.Height;

            // The title is followed by the file name of the blast's data file. It is
            // bottom-aligned in the space left of the logo and ends 5 units above the logo's
            // bottom.
            TextBrick tb = gr.DrawString(StrResources.stSurveyAssessmentReportHeader + " - " + System.IO.Path.GetFileName(_Blast.DataFileMgr.Filename), SurveyAssessmentReportManager.COLOR_GALMEVO_NAVY, new RectangleF(r.Left, r.Top, r.Width - logoWidth - 1, logoHeight - 5), BorderSide.None);
            tb.Font = SurveyAssessmentReportManager.MarginalHeaderFont;
            tb.VertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            tb.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;

            // Since r starts at the origin, r.Width - logoWidth puts the logo against the right
            // edge. The rectangle is truncated to whole units.
            ImageBrick img = gr.DrawImage(logo, new Rectangle((int)(r.Width - logoWidth), 0, (int)logoWidth, (int)logoHeight), BorderSide.None, Color.White);
            img.SizeMode = ImageSizeMode.ZoomImage;
        }

        private void CreatePageFooter(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;

            Font footerFont = SurveyAssessmentReportManager.MarginalFooterFont;
            Image img = Properties.Resources.Oricalogo;
            // The footer logo is sized like the header logo, from the bottom margin beyond the
            // printer minimum, and is inset 2 units at its top and bottom.
            float maxHeight = GraphicsUnitConverter.Convert(((float)gr.PrintingSystem.PageSettings.Margins.Bottom - gr.PrintingSystem.PageSettings.MinMargins.Bottom) / 100, GraphicsUnit.Inch, GraphicsUnit.Document);
            float maxWidth = img.Width * maxHeight / img.Height;

            ImageBrick imgBrick = gr.DrawImage(img, new Rectangle((int)(gr.ClientPageSize.Width - maxWidth), 2, (int)maxWidth, (int)maxHeight - 4), BorderSide.None, Color.White);
            imgBrick.SizeMode = ImageSizeMode.ZoomImage;

            // The width of the sample text only sets the starting width of the page counter;
            // AutoWidth is also set on it below.
            SizeF size = gr.MeasureString("Page 99", footerFont);

            PageInfoBrick info = gr.DrawPageInfo(PageInfo.NumberOfTotal, StrResources.stPage + " {0}",
                Color.Black, new RectangleF(0, 4, size.Width, maxHeight - 8), BorderSide.None);

            info.Alignment = BrickAlignment.Center;
            info.AutoWidth = true;
            info.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            info.Font = footerFont;
        }

        //-----------------------------------------------------------------
        //  Private implementation
        //-----------------------------------------------------------------

        private EVDelaunay GetDelaunay()
        {
            // Returns null when there is no drill-bench surface or it is not an SPSurfaceClass.
            // Each caller supplies its own fallback for that case.
            var surf = _Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench) as SPSurfaceClass;
            return surf?.Delaunay;
        }


        // Values for the table

        private string GetString1()
        {
            // Gives the point count with thousands separators, or 0 when no triangulation exists.
            return GetDelaunay()?.NumPoints.ToString("N0") ?? "0";
        }

        /// <summary>
        /// Without a triangulation the density is 0, so the text reads 0 points per area unit.
        /// </summary>
        private string GetString2()
        {
            // Divides the density by the area unit conversion factor so the number matches the
            // area unit printed after it.
            var dens = GetDelaunay()?.PointDensity() ?? 0;
            return string.Format("{0:F0} points/{1}", dens / UnitsMgr.Convert(1.0, UnitType.Area),
                    UnitsMgr.UnitStr(UnitType.Area));
        }

        /// <summary>
        /// The distance is 0 when no triangulation exists. It is shown with two decimals and the
        /// current length unit.
        /// </summary>
        private string GetString3()
        {
            var dist = GetDelaunay()?.MinDistanceBetweenPoints() ?? 0;
            return UnitsMgr.DisplayStrWithUnits(dist, UnitType.Length, "F2");
        }

        private string GetString4()
        {
            EVDelaunay dn = GetDelaunay();
            // The point where the maximum occurs is discarded; only the distance is shown.
            var dist = dn?.MaxDistanceBetweenPoints(out _) ?? 0;
            return UnitsMgr.DisplayStrWithUnits(dist, UnitType.Length, "F2");
        }

        /// <summary>
        /// Finds the hole with the largest stored spacing and reports its spacing, depth and hole
        /// ID. The result is empty when the dictionary is null or empty, and the ID reads unknown
        /// when the Guid does not resolve to a hole.
        /// </summary>
        private string GetString5()
        {
            if (_MaxDistanceBetweenPoints == null || _MaxDistanceBetweenPoints.Count == 0)
            {
                return "";
            }

            // Starting at double.MinValue lets the first entry win the first comparison. The
            // strict greater-than keeps the first of equal spacings in dictionary enumeration
            // order.
            double distance = double.MinValue;
            double depth = 0;
            Guid maxAtHole = Guid.Empty;

            foreach (var item in _MaxDistanceBetweenPoints)
            {
                if (item.Value.Item1 > distance)
                {
                    distance = item.Value.Item1;
                    depth = item.Value.Item2;
                    maxAtHole = item.Key;
                }
            }

            // Guid.Empty here means no entry was selected in the scan.
            if (maxAtHole != Guid.Empty)
            {
                return UnitsMgr.DisplayStrWithUnits(distance, UnitType.Length, "F2") + " at depth " +
                       UnitsMgr.DisplayStrWithUnits(depth, UnitType.Length, "F2") + " on hole " +
                       (_Blast.FindHoleByGUID(maxAtHole)?.HoleID ?? "unknown");
            }

            return "";
        }

        /// <summary>
        /// Works in two passes. First, each world point of the drill-bench triangulation is
        /// assigned to the hole whose segment from Coords to ToePt comes closest in 3D. Then each
        /// hole with at least three assigned points gets its own triangulation, and that
        /// triangulation's largest point spacing is recorded. All holes from Holes() take part in
        /// the assignment, not only production holes.
        /// </summary>
        private Dictionary<Guid, Tuple<double, double>> MaxDistanceBetweenPoints()
        {
            EVDelaunay dn = GetDelaunay();
            if (dn == null)
            {
                return null;
            }

            if (dn.NumPoints == 0)
            {
                return null;
            }

            // A single vector is handed to every FindClosestApproach3D call; the second pass reads
            // its Z after the call as the stored depth.
            T3DVector fromPt = new T3DVector();

            List<Tagged3DVectorPayload> p = new List<Tagged3DVectorPayload>();
            var bestHoleToPointDict = new Dictionary<Guid, List<T3DVector>>();

            int i = 0;

            //Find closest hole to each design point

            foreach (var vec in dn.WorldPoints())
            {
                // Ties keep the earlier hole because the comparison is strict. A point stays
                // unassigned when no hole is found, as when the blast has no holes.
                var minDoDistance = double.MaxValue;
                SPHole theBestMatchHole = null;

                foreach (SPHole hl in _Blast.Holes().OfType<SPHole>())
                {
                    var doDistance = EVGeometricAlgor.FindClosestApproach3D(vec, hl.Coords, hl.ToePt, fromPt, out _);
                    if (doDistance < minDoDistance)
                    {
                        minDoDistance = doDistance;
                        theBestMatchHole = hl;
                    }
                }

                if (theBestMatchHole != null)
                {
                    p.Add(new Tagged3DVectorPayload(vec, theBestMatchHole) { FieldID = DelPointID.Original });

                    if (bestHoleToPointDict.ContainsKey(theBestMatchHole.Guid))
                    {
                        bestHoleToPointDict[theBestMatchHole.Guid].Add(vec);
                    }
                    else
                    {
                        bestHoleToPointDict.Add(theBestMatchHole.Guid, new List<T3DVector>() { vec });
                    }
                }

                i++;
                // Each point is compared with every hole, so this loop can be long; every 100
                // points, Application.DoEvents processes pending window messages.
                if (i % 100 == 0)
                {
                    Application.DoEvents();
                }
            }

            //Run through all holes
            var res = new Dictionary<Guid, Tuple<double, double>>();
            foreach (var hl in _Blast.Holes().OfType<SPHole>())
            {
                if (bestHoleToPointDict.ContainsKey(hl.Guid))
                {
                    var closestPoints = bestHoleToPointDict[hl.Guid];

                    // A triangulation needs at least three points, so holes with fewer get no
                    // entry and show ?? in the table.
                    if (closestPoints.Count >= 3)
                    {
                        EVDelaunay deln;
                        // A rotated source triangulation passes its transformer on, so the
                        // per-hole triangulation uses the same rotation.
                        if (dn is EVRotatedDelaunay rotatedDelaunay)
                        {
                            deln = new EVRotatedDelaunay(rotatedDelaunay.Transformer, closestPoints);
                        }
                        else
                        {
                            deln = new EVDelaunay(closestPoints);
                        }

                        // fromPnt receives the point where the largest spacing occurs.
                        double dist = deln.MaxDistanceBetweenPoints(out T3DVector fromPnt);

                        // Only positive spacings are stored; a zero result leaves the hole without
                        // an entry.
                        if (dist > 0)
                        {
                            // The depth stored is fromPt.Z after finding the closest approach from
                            // fromPnt to the hole's segment.
                            var doDist = EVGeometricAlgor.FindClosestApproach3D(fromPnt, hl.Coords, hl.ToePt, fromPt, out _);
                            res.Add(hl.Guid, new Tuple<double, double>(dist, fromPt.Z));
                        }
                    }
                }

            }

            return res;
        }

    }
}
