/*
 * Renders the first report page as a DevExpress printable component. A zoomed plan image fills the
 * left two thirds of the page, and a table on the right lists five fixed layers with a point count
 * for each. A marginal header shows the title, data file name and a logo, and a marginal footer
 * shows a logo and the page number. The printing system calls Initialize and then CreateArea for
 * each area name, which dispatches to the matching drawing method; the other interface members do
 * nothing or return fixed answers. All drawing is in document units, and header and footer heights
 * come from the printing system's margins.
 */
using DevExpress.XtraPrinting;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Reporting
{
    public class SurveyPage1ComponentLink : IPrintable
    {
        /// <summary>
        /// Set by Initialize and kept out of designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IPrintingSystem     _PrintingSystem;

        readonly SPBlast    _Blast;
        readonly Image      _Image;
        readonly PageSettings   _PageSettings;

        public SurveyPage1ComponentLink(SPBlast blast, Image image, PageSettings pageSettings)
	    {
            _Blast          = blast;
            _Image          = image;
            _PageSettings   = pageSettings;
        }

        public UserControl PropertyEditorControl => new UserControl();
        public bool CreatesIntersectedBricks     => false;

        public void AcceptChanges()
        {
        }

        /// <summary>
        /// Only the Detail, MarginalHeader and MarginalFooter areas draw anything; any other area
        /// name leaves its area empty, and the match is exact and case-sensitive.
        /// </summary>
        public void CreateArea(string areaName, BrickGraphics graph)
        {
            if (areaName.Equals("Detail"))
                CreateDetail(graph);
            else if (areaName.Equals("MarginalHeader"))
                CreatePageHeader(graph);
            else if (areaName.Equals("MarginalFooter"))
                CreatePageFooter(graph);
        }

        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {
            _PrintingSystem = ps;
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

        public bool SupportsHelp() { return false; }

        /// <summary>
        /// Font for every table cell; its measured height also sets the row height in CreateDetail.
        /// </summary>
        public static readonly Font _TableFont = new Font(SurveyAssessmentReportManager.FONT_NAME, 10, FontStyle.Regular);

        private void CreateDetail(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            gr.BorderColor  = SurveyAssessmentReportManager.COLOR_SUB_HEADING;

            // The client page size is the printable area inside the margins; the image gets two
            // thirds of its width and all of its height.
            var totalPageRectangle  = new RectangleF(new PointF(), gr.ClientPageSize);
            var imageWidth          = totalPageRectangle.Width * 2 / 3f;
            
            var imageBrick = gr.DrawImage(_Image,
                new RectangleF(totalPageRectangle.Left, 
                    totalPageRectangle.Top, 
                    imageWidth, 
                    totalPageRectangle.Height),
                BorderSide.All, Color.White);
            imageBrick.SizeMode = ImageSizeMode.ZoomImage;
            imageBrick.Padding  = new PaddingInfo(5, 5, 5, 5);

            // Layer IDs in table row order; these rows plus one heading row make up the grid
            // height.
            int[] layerIDs = new int[] { 23, 22, 16, 18, 17 };

            // The 10 mm gap between image and grid is about 118 document units. With a client
            // width of 3000, the image takes 2000, the grid about 882 and each of the three
            // columns about 294.
            float cellGapWidth  = GraphicsUnitConverter.Convert(10,
                                                        System.Drawing.GraphicsUnit.Millimeter,
                                                        System.Drawing.GraphicsUnit.Document);
            float gridWidth = totalPageRectangle.Width - imageWidth - cellGapWidth;
            float colWidth = gridWidth / 3;

            var cellHeight = gr.MeasureString("X", _TableFont).Height * 1.5f; // 1.5 because MeasureString() actually measures the line height
            var gridLeft    = totalPageRectangle.Left + imageWidth + cellGapWidth;
            var gridHeight  = (layerIDs.Length + 1) * cellHeight;
            // With a cell height of 60, the six rows make a grid 360 tall, so on a page 2000 tall
            // the grid starts at 820, centred vertically.
            var gridTop     = totalPageRectangle.Top + (totalPageRectangle.Height - gridHeight) / 2;

            // Heading row: three light blue cells with white centred text and a border matching
            // the fill.
            var box = gr.DrawString(StrResources.stSurveyAssessmentReportDataType,
                                    new RectangleF(gridLeft + (0 * colWidth), gridTop, colWidth, cellHeight));
            box.Font                = _TableFont;
            box.BackColor           = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            box.ForeColor           = Color.White;
            box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
            box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;
            box.BorderColor         = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            
            box = gr.DrawString(StrResources.stSurveyAssessmentReportStation,
                                new RectangleF(gridLeft + (1 * colWidth), gridTop, colWidth, cellHeight));
            box.Font                = _TableFont;
            box.BackColor           = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            box.ForeColor           = Color.White;
            box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
            box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;
            box.BorderColor         = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            box = gr.DrawString(StrResources.stSurveyAssessmentReportNumPoints,
                                new RectangleF(gridLeft + (2 * colWidth), gridTop, colWidth, cellHeight));
            box.Font                = _TableFont;
            box.BackColor           = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;
            box.ForeColor           = Color.White;
            box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
            box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;
            box.BorderColor         = SurveyAssessmentReportManager.COLOR_GALMEVO_LIGHT_BLUE;

            float cellTop = gridTop + cellHeight;
            foreach (var layerId in layerIDs)
            {
                // Each data row shows the layer name, a fixed placeholder in the station column
                // and the point count.
                box = gr.DrawString(_Blast.LayerManager.LayerByID(layerId).Name,
                                Color.Black, new RectangleF(gridLeft + (0 * colWidth), cellTop, colWidth, cellHeight), BorderSide.All);
                box.Font                = _TableFont;
                box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
                box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;

                box = gr.DrawString("--",
                                Color.Black, new RectangleF(gridLeft + (1 * colWidth), cellTop, colWidth, cellHeight), BorderSide.All);
                box.Font                = _TableFont;
                box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
                box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;

                // The count sums the coordinate list lengths of every entity on the layer that
                // implements ICoordinateList; other entities add nothing. N0 uses the culture's
                // group separators and no decimals, so 12345 prints as 12,345 in an English
                // culture.
                box = gr.DrawString((_Blast.LayerManager.LayerByID(layerId) as BaseLayer).Entities()
                                            .OfType<ICoordinateList>()
                                            .Sum(x => x.CoordsList.Count).ToString("N0"),
                                Color.Black, new RectangleF(gridLeft + (2 * colWidth), cellTop, colWidth, cellHeight), BorderSide.All);
                box.Font                = _TableFont;
                box.HorzAlignment       = DevExpress.Utils.HorzAlignment.Center;
                box.VertAlignment       = DevExpress.Utils.VertAlignment.Center;

                // Moving down one cell height stacks the five data rows directly below the
                // heading.
                cellTop += cellHeight;
            }
        }

        private void CreatePageHeader(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            SizeF size = gr.ClientPageSize;
            Image image = Resources.Shot_Plus_LOGO;
            // Header height is the top margin minus the minimum top margin, in hundredths of an
            // inch, converted to document units; margins of 100 and 25 give 0.75 inch, or 225
            // units.
            float headerHeight = GraphicsUnitConverter.Convert(
            (gr.PrintingSystem.PageSettings.Margins.Top - gr.PrintingSystem.PageSettings.MinMargins.Top) / 100f,
            System.Drawing.GraphicsUnit.Inch, System.Drawing.GraphicsUnit.Document);
            // The logo keeps its aspect ratio at the header height, so a 400 by 100 image becomes
            // 900 units wide at 225 units high.
            float imageWidth = image.Width * headerHeight / image.Height;
            // The title fills the width left of the logo less a 10-unit gap and is bottom-aligned
            // 5 units above the header's lower edge.
            TextBrick brick = gr.DrawString(StrResources.stSurveyAssessmentReportHeader +
                " - " + Path.GetFileName(_Blast.DataFileMgr.Filename),
                SurveyAssessmentReportManager.COLOR_GALMEVO_NAVY,
                new RectangleF(0, 0, size.Width - imageWidth - 10, headerHeight - 5), BorderSide.None);
            brick.Font = SurveyAssessmentReportManager.MarginalHeaderFont;
            brick.VertAlignment = DevExpress.Utils.VertAlignment.Bottom;
            brick.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
            ImageBrick ibrick = gr.DrawImage(image, new Rectangle((int)(size.Width - imageWidth), 0, (int)imageWidth, (int)headerHeight),
                BorderSide.None, Color.White);
            ibrick.SizeMode = ImageSizeMode.ZoomImage;
        }

        private void CreatePageFooter(BrickGraphics gr)
        {
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;
            Font footerFont = SurveyAssessmentReportManager.MarginalFooterFont;
            Image image = Resources.Oricalogo;
            // Footer height comes from the bottom margins in the same way the header height comes
            // from the top margins.
            float footerHeight = GraphicsUnitConverter.Convert(
            (gr.PrintingSystem.PageSettings.Margins.Bottom - gr.PrintingSystem.PageSettings.MinMargins.Bottom) / 100f,
            System.Drawing.GraphicsUnit.Inch, System.Drawing.GraphicsUnit.Document);
            float imageWidth = image.Width * footerHeight / image.Height;
            // The logo is right-aligned and inset 2 units at the top and bottom of the footer
            // band.
            ImageBrick ibrick = gr.DrawImage(image,
            new Rectangle((int)(gr.ClientPageSize.Width - imageWidth), 2, (int)imageWidth, (int)footerHeight - 4),
            BorderSide.None, Color.White);
            ibrick.SizeMode = ImageSizeMode.ZoomImage;
            // The width of the sample text sets the page number brick's starting width, and
            // AutoWidth lets it grow for longer text.
            SizeF size = gr.MeasureString("Page 99", footerFont);
            // The localized page label is followed by the page number, in a brick placed 4 units
            // down and 8 units shorter than the footer.
            PageInfoBrick pageBrick = gr.DrawPageInfo(PageInfo.NumberOfTotal, StrResources.stPage + " {0}",
                Color.Black, new RectangleF(0, 4, size.Width, footerHeight - 8), BorderSide.None);
            pageBrick.Alignment = BrickAlignment.Center;
            pageBrick.AutoWidth = true;
            pageBrick.VertAlignment = DevExpress.Utils.VertAlignment.Center;
            pageBrick.Font = footerFont;
        }
    }
}
