/*
 * Draws the blast report's first page: the logo at top left, the title on the left half, and the
 * date on the right half, vertically centred against the title. The ReportElements flags given at
 * construction decide how far drawing goes. The blast header section needs its flag, and the notes
 * need the header flag, their own flag and a non-empty comment; each section returns early
 * otherwise. DrawDoubleHeading draws a label and value pair on one line and advances a shared y by
 * the label height, so successive calls stack down the page. Each column of header details runs
 * from its own x while sharing that y.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// The first page of the blast report: the logo, the report title and date, and, when the
    /// blast header is chosen, the blast's header details and notes.
    /// </summary>
    public class BlastReportFrontPageViewComponentLink : IPrintable
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private IPrintingSystem _PrintingSystem;

        private readonly SPBlast _Blast;
        private readonly BlastReportManager.ReportElements _ReportElements;

        public BlastReportFrontPageViewComponentLink(SPBlast blast, BlastReportManager.ReportElements reportElements)
        {
            _Blast = blast;
            _ReportElements = reportElements;
        }

        public UserControl PropertyEditorControl => new UserControl();

        public bool CreatesIntersectedBricks => false;

        public void AcceptChanges() { }

        public void CreateArea(string areaName, BrickGraphics graph)
        {
            if (areaName.Equals("Detail"))
                CreateDetail(graph);
        }

        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {
            _PrintingSystem = ps;
        }

        public void Finalize(PrintingSystemBase ps, LinkBase link) { }

        public bool HasPropertyEditor() => false;

        public void RejectChanges() { }

        public void ShowHelp() { }

        public bool SupportsHelp() => false;

        private void CreateDetail(BrickGraphics gr)
        {
            gr.PageUnit = DXGraphicsUnit.Document;
            SizeF pageSize = gr.ClientPageSize;
            // Floored so the right column starts at a whole-unit position, halfWidth + indent.
            float halfWidth = (float)Math.Floor(pageSize.Width / 2f);
            float gap = GraphicsUnitConverter.Convert(35f, GraphicsUnit.Pixel, GraphicsUnit.Document);
            float indent = GraphicsUnitConverter.Convert(10f, GraphicsUnit.Pixel, GraphicsUnit.Document);

            // Logo
            float logoWidth = GraphicsUnitConverter.Convert(60, GraphicsUnit.Millimeter, GraphicsUnit.Document);
            // Keeps the logo's aspect ratio at 60 mm wide; for example, an image 400 by 100 gives
            // a height of a quarter of that width.
            float logoHeight = logoWidth * Properties.Resources.Shot_Plus_LOGO.Height / Properties.Resources.Shot_Plus_LOGO.Width;
            gr.BorderColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            ImageBrick ib = gr.DrawImage(Properties.Resources.Shot_Plus_LOGO, new RectangleF(0, 0, logoWidth, logoHeight), BorderSide.None, Color.Transparent);
            ib.SizeMode = ImageSizeMode.ZoomImage;

            // Title and today's date
            float y = logoHeight + gap;
            SizeF titleSize = gr.MeasureString(Properties.StrResources.stBlastReportTitle, BlastReportManager._LargeHeadingFont);
            TextBrick tb = gr.DrawString(Properties.StrResources.stBlastReportTitle, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY, new RectangleF(indent, y, halfWidth, titleSize.Height), BorderSide.None);
            tb.Font = BlastReportManager._LargeHeadingFont;
            tb.VertAlignment = VertAlignment.Center;
            // Offsets the date line to sit centred on the title: a title 100 tall and a small
            // heading 40 tall give dateY = y + 30.
            float dateY = y + (titleSize.Height - gr.MeasureString("X", BlastReportManager._SmallHeadingFont).Height) / 2f;
            // The date advances its own copy, dateY, so y is unaffected and still marks the top of
            // the title row.
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportSiteName4}:", DateTime.Now.ToString("d MMMM yyyy"), halfWidth + indent, ref dateY);
            y += titleSize.Height + gap;

            // Returning here also skips the notes, since they are drawn further down this method.
            if (!_ReportElements.HasFlag(BlastReportManager.ReportElements.BlastHeader))
                return;

            // Blast header: left column the blast and where it is, right column who works on it.
            var header = _Blast.BlastHeader;
            // Saved so the right column starts level with the left one.
            float topY = y;
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName1}:", header.BlastId, indent, ref y);
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName2}:", header.Mine, indent, ref y);
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName3}:", header.Location, indent, ref y);
            // Only the file name without its folder is shown; a null file name gives null, which
            // DrawDoubleHeading draws as empty.
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName4}:", Path.GetFileName(_Blast.FileName), indent, ref y);
            float leftY = y;
            y = topY;
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName5}:", header.Customer, halfWidth + indent, ref y);
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName6}:", header.Engineer, halfWidth + indent, ref y);
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName7}:", header.ShotFirer, halfWidth + indent, ref y);
            DrawDoubleHeading(gr, $"{Properties.StrResources.stBlastReportHeaderName8}:", header.Surveyer, halfWidth + indent, ref y);
            // Continues below whichever column ended lower: for example, left ending at 500 and
            // right at 480 gives 500 + gap.
            y = Math.Max(leftY, y) + gap;

            // Notes need both the notes flag and a non-empty comment.
            if (!_ReportElements.HasFlag(BlastReportManager.ReportElements.BlastNotes) || string.IsNullOrEmpty(header.Comment))
                return;

            // Notes: the blast's comment under a heading bar, as tall as its wrapped text.
            float headingHeight = GraphicsUnitConverter.Convert(25f, GraphicsUnit.Pixel, GraphicsUnit.Document);
            tb = gr.DrawString(Properties.StrResources.stBlastReportHeading3, new RectangleF(0, y, pageSize.Width, headingHeight));
            tb.Font = BlastReportManager._FrontPageTableHeadingFont;
            tb.ForeColor = Color.White;
            tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
            tb.HorzAlignment = HorzAlignment.Center;
            tb.VertAlignment = VertAlignment.Center;
            y += headingHeight;
            gr.Font = BlastReportManager._FrontPageTableFont;
            // Measures the comment wrapped to the page width, truncated to whole units, so the box
            // below is tall enough for every wrapped line.
            SizeF noteSize = gr.MeasureString(header.Comment, (int)pageSize.Width);
            // The box gets an extra half heading height beneath the measured text.
            tb = gr.DrawString(header.Comment, Color.Black, new RectangleF(0, y, pageSize.Width, noteSize.Height + headingHeight / 2f), BorderSide.None);
            tb.Padding = new PaddingInfo(10, 3, 0, 0);
        }

        /// <summary>
        /// Puts the label at x, sized to its own text, and the value immediately to its right. Both
        /// share the label's height, and y advances by that height. A null value is drawn as empty.
        /// </summary>
        private static void DrawDoubleHeading(BrickGraphics gr, string heading, string value, float x, ref float y)
        {
            SizeF size = gr.MeasureString(heading, BlastReportManager._SmallHeadingFont);
            TextBrick tb = gr.DrawString(heading, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY, new RectangleF(x, y, size.Width, size.Height), BorderSide.None);
            tb.Font = BlastReportManager._SmallHeadingFont;
            tb.VertAlignment = VertAlignment.Center;

            SizeF size2 = gr.MeasureString(value ?? "", BlastReportManager._SmallHeadingFont);
            tb = gr.DrawString(value ?? "", Color.Black, new RectangleF(x + size.Width, y, size2.Width, size.Height), BorderSide.None);
            tb.Font = BlastReportManager._SmallHeadingValueFont;
            tb.VertAlignment = VertAlignment.Center;
            y += size.Height;
        }
    }
}
