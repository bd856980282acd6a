/*
 * Draws a blast report section into a DevExpress printing system: a resource quantities table
 * followed by a hole summary table. The printing system calls Initialize first, which keeps the
 * printing system for later page breaks, and then CreateArea, which draws content only for the
 * "Detail" area. Resource rows come from the blast's outcome resources when there are any.
 * Otherwise they are built from the consumption of the current blast context and fill only the
 * first two columns. All layout is in document units, on a grid of quarter-page-width columns.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Drawing;
using Galmevo.CommonDesign;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using Galmevo.SPCommon.Classes;
using QuateLio;
using DevExpress.Utils;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Supplies the report section as an IPrintable. It has no property editor, no help and no
    /// change tracking, so those members are empty or return false.
    /// </summary>
    public class BlastReportQuantitiesViewComponentLink : IPrintable
    {
        /// <summary>
        /// Set in Initialize and used by CheckIncrementY to insert page breaks. CreateArea must
        /// therefore run after Initialize, or a page break would dereference null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IPrintingSystem _PrintingSystem;
        /// <summary>
        /// Source of the outcome resources and the hole counts. It is read directly with no null
        /// check.
        /// </summary>
        readonly SPBlast _Blast;

        public BlastReportQuantitiesViewComponentLink(SPBlast blast)
        {
            _Blast = blast;
        }

        /// <summary>
        /// Returns a new empty control on each access. HasPropertyEditor returns false, so no
        /// editor is offered.
        /// </summary>
        public UserControl PropertyEditorControl => new UserControl();

        public bool CreatesIntersectedBricks => false;

        public void AcceptChanges()
        {
        }

        public void CreateArea(string areaName, BrickGraphics graph)
        {
            // The area name is compared with exact, case-sensitive equality, and any other area
            // draws nothing.
            if (areaName.Equals("Detail"))
                CreateDetail(graph);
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

        public bool SupportsHelp()
        {
            return false;
        }




        /// <summary>
        /// Draws the whole detail area top to bottom, moving a running y coordinate down by a row
        /// height or a gap after each row. It restores the caller's string format at the end.
        /// </summary>
        private void CreateDetail(BrickGraphics gr)
        {
            // Document units make MM and the pixel row-height conversion share one coordinate
            // system with the page size.
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;

            SizeF page = gr.ClientPageSize;
            RectangleF drawRect = new RectangleF(new PointF(), page);

            gr.Font = BlastIqBlastReportManager._FrontPageTableFont;

            PaddingInfo pd = new PaddingInfo(5, 3, 0, 0);

            float columnDrilledWidth = MM(30);
            // For a client width of 2003 units, each column is 500 wide. Labels span 0–1000, the
            // second column starts at 1000, and the third starts at 1503, so the floor remainder
            // falls between the second and third columns.
            float columnDesignWidth = (float) Math.Floor(drawRect.Width / 4);
            float columnLabelLeft = drawRect.Left;
            float columnDrilledLeft = columnLabelLeft + 2 * columnDesignWidth;
            // The third column is aligned flush with the right edge rather than placed at three
            // quarter widths.
            float columnDesignLeft = drawRect.Right - columnDesignWidth;
            float centerX = (drawRect.Left + drawRect.Right) / 2;

            // A fixed row height of 25 pixels, expressed in document units.
            float rowHeight = GraphicsUnitConverter.Convert(25, GraphicsUnit.Pixel, GraphicsUnit.Document);

            float y = drawRect.Top;

            // Keeps the incoming format so it can be put back after drawing; the centered format
            // applies to every string drawn here.
            BrickStringFormat origFormat = gr.StringFormat;
            BrickStringFormat stringFormat = new BrickStringFormat(StringAlignment.Center, StringAlignment.Center);
            gr.StringFormat = stringFormat;
            // The heading is measured with the mid heading font so its rectangle, centered on
            // centerX, matches the font assigned to the brick afterwards.
            SizeF headingSize = gr.MeasureString(StrResources.stBlastReportHeading4, BlastReportManager._MidHeadingFont);
            TextBrick b = gr.DrawString(StrResources.stBlastReportHeading4, BlastIqBlastReportManager.COLOR_GALMEVO_NAVY,
                new RectangleF(centerX - headingSize.Width / 2, y, headingSize.Width, headingSize.Height),
                BorderSide.None);
            b.Font = BlastReportManager._MidHeadingFont;
            // Leaves blank space equal to one heading height below the heading.
            y += headingSize.Height * 2;

            b = gr.DrawString(StrResources.stBlastIqReportHeadingName,
                new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            b.VertAlignment = VertAlignment.Center;

            b = gr.DrawString(StrResources.stBlastIqReportHeading4, new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b.ForeColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
            b.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            b.HorzAlignment = HorzAlignment.Center;
            b.VertAlignment = VertAlignment.Center;

            // The third header cell is drawn only for outcome resources, because the fallback rows
            // below leave that column empty.
            if (_Blast.BlastOutcomes.Resources.Count > 0)
            {
                b = gr.DrawString(StrResources.stBlastIqReportHeading6, new RectangleF(columnDesignLeft, y, drawRect.Right - columnDesignLeft, rowHeight));
                b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                b.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                b.HorzAlignment = HorzAlignment.Center;
                b.VertAlignment = VertAlignment.Center;
            }

            y += rowHeight;

            if (_Blast.BlastOutcomes.Resources.Count > 0)
            {
                foreach (ResourceUsage ru in _Blast.BlastOutcomes.Resources)
                {
                    b = gr.DrawString(ru.ResourceString,
                        new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
                    b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    b.HorzAlignment = HorzAlignment.Near;
                    b.Padding = pd;

                    // The "f1" format rounds to one decimal place, for example 12.345 becomes
                    // "12.3".
                    b = gr.DrawString(ru.DesignQuantity.ToString("f1"),
                        new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
                    b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    b.HorzAlignment = HorzAlignment.Center;
                    b.Padding = pd;

                    b = gr.DrawString(ru.Quantity.ToString("f1"),
                        new RectangleF(columnDesignLeft, y, columnDesignWidth, rowHeight));
                    b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    b.HorzAlignment = HorzAlignment.Center;
                    b.Padding = pd;

                    y += rowHeight;
                }
            }
            else
            {
                // This fallback reads the shared BlastContext.Context and relies on it being an
                // SPBlast for its Consumption.
                var consump = (BlastContext.Context as SPBlast).Consumption;
                var resources = new List<ResourceUsage>();

                foreach (var res in BlastContext.Context.Resources)
                {
                    var resConsumption = consump.GetConsumption(res);
                    // Resources with zero consumption get no row.
                    if (resConsumption != 0)
                    {
                        // ISResource entries are always kept, ExplResource entries only when
                        // Stemming is false, and other types are dropped. Both quantities are set
                        // to the same consumption value.
                        if (res is RMLibrary.ISResource)
                            resources.Add(new ResourceUsage(res, resConsumption, resConsumption));
                        else if (res is RMLibrary.ExplResource &&
                                 !(((RMLibrary.ExplResource)res).Stemming))
                            resources.Add(new ResourceUsage(res, resConsumption, resConsumption));
                    }
                }

                foreach (var ru in resources)
                {
                    b = gr.DrawString(ru.ResourceString,
                        new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
                    b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    b.HorzAlignment = HorzAlignment.Near;
                    b.Padding = pd;

                    // Only the design quantity is drawn, so fallback rows have no third-column
                    // cell.
                    b = gr.DrawString(ru.DesignQuantity.ToString("f1"),
                        new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
                    b.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    b.HorzAlignment = HorzAlignment.Center;
                    b.Padding = pd;
                    y += rowHeight;
                }
            }
            // A 13 mm gap separates the quantities table from the hole summary.
            y += MM(13);

            gr.BeginUnionRect();
            // Only the hole summary heading is checked for room. If it would cross the page
            // bottom, a page break is inserted and y moves to the top of the next page.
            CheckIncrementY(ref y, rowHeight, page, ref drawRect);

            // The heading bar spans three quarter-width columns, the same width as the label and
            // count columns together.
            b = gr.DrawString(StrResources.stBlastIqReportHeadingHoleSummary,
                new RectangleF(columnLabelLeft, y, 3 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableHeadingFont;
            b.ForeColor = Color.White;
            b.BackColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
            b.BorderColor = BlastIqBlastReportManager.COLOR_GALMEVO_NAVY;
            b.HorzAlignment = HorzAlignment.Center;
            b.VertAlignment = VertAlignment.Center;

            // Five extra document units of space below the heading bar.
            y += rowHeight + 5;
            // The result is indexed by CountHoleTypes, and each following row pairs a label with
            // one count.
            var counts = _Blast.CountHoles();

            b = gr.DrawString(StrResources.stEBSFullTitle, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nBlast].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stOther, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            // The other row shows nOther minus nBlast. For example, counts of 120 and 100 display
            // as 20.
            b = gr.DrawString((counts[CountHoleTypes.nOther]
                               - counts[CountHoleTypes.nBlast]).ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stDummy, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nDummy].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stMisfire, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nPotentialMisfire].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stNotConnected, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nNotConn].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stRedrillOf, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nRedrillOf].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stAbandoned, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nAbandoned].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stNotDrilled, new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nNotDrilled].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;
            b = gr.DrawString(StrResources.stTotalHoles,
                new RectangleF(columnLabelLeft, y, 2 * columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            b = gr.DrawString(counts[CountHoleTypes.nHoles].ToString(),
                new RectangleF(columnDrilledLeft, y, columnDesignWidth, rowHeight));
            b.Font = BlastIqBlastReportManager._FrontPageTableFont;
            y += rowHeight;

            gr.EndUnionRect();
            // Puts the caller's string format back so later drawing is not centered by this
            // method.
            gr.StringFormat = origFormat;
        }

        /// <summary>
        /// Converts millimetres to document units, which are 1/300 inch. For example, MM(25.4)
        /// returns 300.
        /// </summary>
        public static float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// Returns true when a page break was inserted. Moving drawRect down by one page height
        /// keeps later bottom checks tied to the new page. For a page height of 3000, drawRect
        /// 0–3000, y 2990 and inc 25, a break is inserted at 3000, drawRect becomes 3000–6000, and
        /// y becomes 3000.
        /// </summary>
        bool CheckIncrementY(ref float y, float inc, SizeF pageSize, ref RectangleF drawRect)
        {
            if (y + inc > drawRect.Bottom)
            {
                _PrintingSystem.InsertPageBreak(drawRect.Bottom);
                drawRect.Offset(0, pageSize.Height);
                y = drawRect.Top;
                return true;
            }
            return false;
        }
    }
}
