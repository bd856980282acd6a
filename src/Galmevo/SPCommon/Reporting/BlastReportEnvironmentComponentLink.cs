/*
 * Draws the blast report's environment page into a DevExpress printing system. It shows a centred
 * title, then a navy heading row whose units come from UnitsMgr, then one row per monitor point
 * with its limits and predictions converted to those units. The printing system must call
 * Initialize first, which stores the printing system that page breaks need. It then calls
 * CreateArea, which draws only for the "Detail" area. Data rows alternate white and light gray,
 * and CheckIncrementY moves a page-sized window down the document whenever the next row would
 * cross the current page's bottom.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using QuateLio;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// The environment page of the blast report: one row per monitor point with its vibration and
    /// airblast limits and the predictions last made for it, in the current units.
    /// </summary>
    public class BlastReportEnvironmentComponentLink : IPrintable
    {
        /// <summary>
        /// Set only in Initialize, so it stays null until the printing system calls that;
        /// CheckIncrementY needs it to insert page breaks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private IPrintingSystem _PrintingSystem;

        private readonly SPBlast _Blast;

        public BlastReportEnvironmentComponentLink(SPBlast blast)
        {
            _Blast = blast;
        }

        public UserControl PropertyEditorControl => new UserControl();

        public bool CreatesIntersectedBricks => false;

        public void AcceptChanges() { }

        public void CreateArea(string areaName, BrickGraphics graph)
        {
            // Any other area name draws nothing, so the whole table lives in the detail band.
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
            // All positions below are in document units, which is why the pixel sizes are
            // converted before use.
            gr.PageUnit = DXGraphicsUnit.Document;
            SizeF pageSize = gr.ClientPageSize;
            // Tracks the current page's band in the continuous document: it starts at the origin
            // with one page's size and is shifted down a page at each break.
            var drawRect = new RectangleF(new PointF(), pageSize);
            // Every heading and data row is 25 pixels tall, expressed in document units.
            float rowHeight = GraphicsUnitConverter.Convert(25f, GraphicsUnit.Pixel, GraphicsUnit.Document);
            var padding = new PaddingInfo(5, 3, 0, 0);

            SizeF titleSize = gr.MeasureString(Properties.StrResources.stBlastReportEnvironmentReport, BlastReportManager._MidHeadingFont);
            // Centred by hand: for example, a page 1900 wide and a title 700 wide give x = (1900 -
            // 700) / 2 = 600.
            TextBrick tb = gr.DrawString(Properties.StrResources.stBlastReportEnvironmentReport, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY,
                new RectangleF((pageSize.Width - titleSize.Width) / 2f, 0, titleSize.Width, titleSize.Height), BorderSide.None);
            tb.Font = BlastReportManager._MidHeadingFont;
            // Leaves one title height of blank space between the title and the table.
            float y = titleSize.Height * 2;

            string ppvUnit = UnitsMgr.UnitStr(UnitType.PPV);
            string abUnit = UnitsMgr.UnitStr(UnitType.Airblast);
            string[] headings =
            {
                Properties.StrResources.stBlastReportEnvironmentReport1,
                $"{Properties.StrResources.stBlastReportEnvironmentReport2} ({ppvUnit})",
                $"{Properties.StrResources.stBlastReportEnvironmentReport3} ({ppvUnit})",
                $"{Properties.StrResources.stBlastReportEnvironmentReport4} ({abUnit})",
                $"{Properties.StrResources.stBlastReportEnvironmentReport5} ({abUnit})",
                Properties.StrResources.stBlastReportEnvironmentReport6
            };
            // Six equal columns across the page, for example 1900 / 6 ≈ 316.7 each; values below
            // use the same index so they line up under their headings.
            float colWidth = pageSize.Width / headings.Length;

            gr.Font = BlastReportManager._FrontPageTableHeadingFont;
            for (int i = 0; i < headings.Length; i++)
            {
                tb = gr.DrawString(headings[i], Color.White, new RectangleF(i * colWidth, y, colWidth, rowHeight), BorderSide.None);
                tb.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
                tb.Padding = padding;
                tb.VertAlignment = VertAlignment.Center;
            }
            y += rowHeight;

            gr.Font = BlastReportManager._FrontPageTableFont;
            // Materialised once so the count check and the row loop see the same points.
            var monitorPoints = _Blast.MonitorPoints.ToList();
            // With no monitor points, a single full-width message row replaces the data rows and
            // the method ends.
            if (monitorPoints.Count == 0)
            {
                tb = gr.DrawString(Properties.StrResources.stBlastReportEnvironmentReport7, Color.Black, new RectangleF(0, y, pageSize.Width, rowHeight), BorderSide.None);
                tb.Padding = padding;
                return;
            }

            bool shade = false;
            foreach (SPMonitorPointClass mp in monitorPoints)
            {
                // Checked before each row is drawn, so a row that would straddle the page bottom
                // starts the next page instead; the title and heading rows are not checked.
                CheckIncrementY(ref y, rowHeight, pageSize, ref drawRect);
                // Same order as the headings. PPV values get two decimals and airblast one; limits
                // are always shown, but a missing prediction shows the not-available text.
                string[] values =
                {
                    mp.ID,
                    UnitsMgr.Convert(mp.PPVLimit, UnitType.PPV).ToString("f2"),
                    mp.PredictedVibration.HasValue ? UnitsMgr.Convert(mp.PredictedVibration.Value, UnitType.PPV).ToString("f2") : Properties.StrResources.stNotAvailable,
                    UnitsMgr.Convert(mp.ABLimit, UnitType.Airblast).ToString("f1"),
                    mp.PredictedAirblast.HasValue ? UnitsMgr.Convert(mp.PredictedAirblast.Value, UnitType.Airblast).ToString("f1") : Properties.StrResources.stNotAvailable,
                    mp.Notes
                };
                for (int i = 0; i < values.Length; i++)
                {
                    // A null ID or note is drawn as an empty cell.
                    tb = gr.DrawString(values[i] ?? "", Color.Black, new RectangleF(i * colWidth, y, colWidth, rowHeight), BorderSide.None);
                    // The first data row is white, the second gray, and so on, because shade flips
                    // after each row.
                    tb.BackColor = shade ? BlastIqBlastReportManager.COLOR_VERY_LIGHT_GRAY : Color.White;
                    tb.Padding = padding;
                    tb.VertAlignment = VertAlignment.Center;
                }
                shade = !shade;
                y += rowHeight;
            }
        }

        /// <summary>Starts a new page before a row that would cross the bottom of this one.</summary>
        private void CheckIncrementY(ref float y, float inc, SizeF pageSize, ref RectangleF drawRect)
        {
            // Example: on the first page drawRect spans 0 to H. If y + inc > H, a break goes in at
            // H, the window moves to H..2H, and y becomes H, so the row is drawn at the top of the
            // new page.
            if (y + inc > drawRect.Bottom)
            {
                _PrintingSystem.InsertPageBreak(drawRect.Bottom);
                drawRect.Offset(0f, pageSize.Height);
                y = drawRect.Top;
            }
        }
    }
}
