/*
 * Draws one quantities table for a blast into a DevExpress printed report, as a printable object
 * that the printing system drives. The constructor fixes the blast and view type, Initialize
 * stores the printing system, and CreateArea draws only for the "Detail" area. CreateDetail draws
 * the heading, runs Calculate to fill the shared consumption, summary and colour collections, then
 * draws a header row, one row per summary record, a totals row and an optional blast-level note.
 * Column indices 0 to 16 tie ColumnHeadings, DisplayString, GetTotal, GetTotalString,
 * GetColumnVisibility and GetTotalsVisibility together, so all six must keep the same order.
 */
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Printable quantities table whose columns and heading depend on the view type chosen at
    /// construction.
    /// </summary>
    public class QuantitiesTabComponentLink : IPrintable
    {
        /// <summary>
        /// Set in Initialize and used by CheckIncrementY to insert page breaks; hidden from
        /// designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private IPrintingSystem _PrintingSystem;

        /// <summary>
        /// Picks the heading, the resource type, the visible columns and which detail calculator
        /// Calculate uses.
        /// </summary>
        private readonly QuantitiesTabViewType _QuantitiesTabViewType;
        /// <summary>
        /// May be null; the blast-level lookups then fall back to false.
        /// </summary>
        private readonly SPBlast _Blast;
        /// <summary>
        /// Design, updated and actual consumption are passed to the calculators in Calculate and
        /// read by DrawCharts.
        /// </summary>
        private readonly RMConsumption _DesignConsumption = new();
        private readonly RMConsumption _UpdatedConsumption = new();
        private readonly RMConsumption _ActualConsumption = new();
        /// <summary>
        /// One record per table row; filled by Calculate and read by the row, totals, legend and
        /// chart code.
        /// </summary>
        private readonly System.Collections.Generic.List<QuantitiesViewGridClass> _Summary = new();
        /// <summary>
        /// Colour map keyed by string, handed to the calculators, swatch builder and chart
        /// builders.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, Color> _Colors = new();
        /// <summary>
        /// Holds the legend swatch images; each summary record's SwatchIndex indexes into it.
        /// </summary>
        private readonly ImageCollection _ImageCollection = new();

        /// <summary>
        /// Stores the blast and view type only; no calculation runs until CreateDetail.
        /// </summary>
        public QuantitiesTabComponentLink(SPBlast blast, QuantitiesTabViewType quantitiesTabViewType)
        {
            _Blast = blast;
            _QuantitiesTabViewType = quantitiesTabViewType;
        }

        public UserControl PropertyEditorControl
        {
            get
            {
                return new UserControl();
            }
        }

        public bool CreatesIntersectedBricks
        {
            get
            {
                return false;
            }
        }

        public void AcceptChanges()
        {
        }

        /// <summary>
        /// Ignores every area except "Detail", so page headers and footers stay empty.
        /// </summary>
        public void CreateArea(string areaName, BrickGraphics graph)
        {
            if (areaName.Equals("Detail"))
                CreateDetail(graph);
        }

        /// <summary>
        /// Must run before any path that calls CheckIncrementY, since that method uses the stored
        /// printing system.
        /// </summary>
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
        /// Lays out the whole table top to bottom, advancing y in document units after each band;
        /// it does not split onto new pages.
        /// </summary>
        private void CreateDetail(BrickGraphics gr)
        {
            // Document units are 1/300 inch, and MM and the other converted values below are all
            // in this unit.
            gr.PageUnit = DevExpress.Drawing.DXGraphicsUnit.Document;

            SizeF pageSize = gr.ClientPageSize;
            var drawRect = new RectangleF(new PointF(0, 0), pageSize);

            gr.Font = BlastIqBlastReportManager._FrontPageTableFont;

            var defaultPadding = new PaddingInfo(5, 3, 0, 0);

            // Built fresh on each call, so the unit labels follow the current unit settings.
            string[] columnHeadings = ColumnHeadings;

            // visibleColumns are the columns which will actually be displayed
            var visibleColumns = Enumerable.Range(0, columnHeadings.Length).Where(x => GetColumnVisibility(x)).ToArray();
            // Same filter as visibleColumns, so headings[i] is the heading for column
            // visibleColumns[i].
            var headings = Enumerable.Range(0, columnHeadings.Length).Where(x => GetColumnVisibility(x)).Select(x => columnHeadings[x]).ToArray();
            var columns = visibleColumns.Length;

            // Divides the width into columns + 1 equal cells because column 0 takes two. For bulk
            // explosives five columns show (0, 1, 6, 8, 10); on a 1900-wide page the cell is
            // floor(1900/6) = 316, column 0 spans 0 to 632, and the last column starts at 1580
            // with width 1900 - 5*316 = 320, taking up the rounding remainder.
            float cellWidth = (float)Math.Floor(drawRect.Width / (columns + 1)); // +1 as the first column is double width
            float firstPageSectionWidth = (float)Math.Floor(drawRect.Width / 3.0f);

            float tab0 = drawRect.Left;
            float tab1 = tab0 + firstPageSectionWidth;

            // Every data and totals row is 25 pixels high once converted; the header row is twice
            // that.
            float lineHeightDoc = GraphicsUnitConverter.Convert(25f, GraphicsUnit.Pixel, GraphicsUnit.Document);

            float y = drawRect.Top;

            BrickStringFormat format = gr.StringFormat;
            var format1 = new BrickStringFormat(StringAlignment.Center, StringAlignment.Center);

            gr.StringFormat = format1;
            // Title band 13 mm high across the full width, drawn in navy with the view-type
            // heading.
            var heading = gr.DrawString(TabHeading(), BlastIqBlastReportManager.COLOR_GALMEVO_NAVY, new RectangleF(tab0, y, drawRect.Width, MM(13)), BorderSide.None);
            heading.Font = BlastIqBlastReportManager._ViewHeadingFont;
            heading.HorzAlignment = HorzAlignment.Center;
            heading.VertAlignment = VertAlignment.Center;

            y += MM(13);

            // Must run before the rows are drawn, since the rows, totals and colours all come from
            // what it fills.
            Calculate();

            for (int iCol = 0; iCol < visibleColumns.Length; iCol++)
            {
                // Column 0 starts at tab0; column i > 0 starts at (i + 1) cells because column 0
                // is two cells wide.
                var rectangleF = new RectangleF(iCol == 0 ? tab0 : (tab0 + (iCol + 1) * cellWidth), y,
                    iCol == 0 ? cellWidth * 2 : (iCol == visibleColumns.Length - 1 ? drawRect.Width - (visibleColumns.Length * cellWidth) : cellWidth),
                    2 * lineHeightDoc);

                var text = gr.DrawString(headings[iCol], rectangleF);
                text.Font = BlastIqBlastReportManager._FrontPageTableFont;

                text.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                text.VertAlignment = VertAlignment.Center;
            }

            // Header row is two line heights tall so that long headings with units can wrap.
            y += 2 * lineHeightDoc;

            // Left plus right padding, 5 + 3 points, converted to document units and reserved when
            // fitting text in a cell.
            float inc = GraphicsUnitConverter.Convert(defaultPadding.Left + defaultPadding.Right, GraphicsUnit.Point, GraphicsUnit.Document);

            foreach (var sumRec in _Summary)
            {
                for (int iCol = 0; iCol < visibleColumns.Length; iCol++)
                {
                    string strText = DisplayString(sumRec, visibleColumns[iCol]);
                    var rectangleF = new RectangleF(iCol == 0 ? tab0 : (tab0 + (iCol + 1) * cellWidth), y,
                        iCol == 0 ? cellWidth * 2 : (iCol == visibleColumns.Length - 1 ? drawRect.Width - (visibleColumns.Length * cellWidth) : cellWidth),
                        lineHeightDoc);

                    // Shrinking starts from the table font size for every cell, so one long cell
                    // does not shrink the others.
                    var fontSize = BlastIqBlastReportManager._FrontPageTableFont.Size;

                    // Lowers the size by 1 until the text fits the cell width less padding,
                    // stopping once the size drops below 5, so a size under 5 is used even if the
                    // text still overflows.
                    while (true)
                    {
                        using (var font = new Font(BlastIqBlastReportManager._FrontPageTableFont.FontFamily, fontSize, FontStyle.Regular))
                            if (gr.MeasureString(strText, font).Width < rectangleF.Width - inc || (fontSize < 5))
                                break;
                        fontSize--;
                    }

                    var text = gr.DrawString(strText, rectangleF);
                    // The chosen size is set on a new font, since the measuring font is disposed
                    // when the loop ends.
                    text.Font = new Font(BlastIqBlastReportManager._FrontPageTableFont.FontFamily, fontSize, FontStyle.Regular);

                    // Only the product-name column is left-aligned and padded; the other cells
                    // keep the centred format set earlier.
                    if (iCol == 0)
                    {
                        text.HorzAlignment = HorzAlignment.Near;
                        text.Padding = defaultPadding;
                    }
                }

                y += lineHeightDoc;
            }

            // Totals row uses the same geometry as the data rows and the sub-heading background in
            // every cell.
            for (int iCol = 0; iCol < visibleColumns.Length; iCol++)
            {
                var rectangleF = new RectangleF(iCol == 0 ? tab0 : (tab0 + (iCol + 1) * cellWidth), y,
                    iCol == 0 ? cellWidth * 2 : (iCol == visibleColumns.Length - 1 ? drawRect.Width - (visibleColumns.Length * cellWidth) : cellWidth),
                    lineHeightDoc);

                // Column 0 holds the total label in place of a value, because names cannot be
                // summed.
                if (iCol == 0)
                {
                    var text = gr.DrawString(StrResources.stTotal, rectangleF);
                    text.Font = BlastIqBlastReportManager._FrontPageTableFont;
                    text.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                    text.HorzAlignment = HorzAlignment.Near;
                    text.Padding = defaultPadding;
                }
                else if (GetTotalsVisibility(visibleColumns[iCol]))
                {
                    // GetTotalString returns an empty string when the total is zero, so a column
                    // summing to zero shows a blank cell.
                    var text = gr.DrawString(GetTotalString(visibleColumns[iCol]), rectangleF);
                    text.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                    text.HorzAlignment = HorzAlignment.Center;
                }
                else
                {
                    // Empty cell drawn so that the sub-heading background still covers columns
                    // without a total.
                    var text = gr.DrawString("", rectangleF);
                    text.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                }
            }

            y += lineHeightDoc;

            // False when there is no blast; the resource type is passed to the defaults lookup as
            // an int.
            bool quantitiesIncludeBlastLevel = _Blast?.SPDefaultValues.GetQuantitiesIncludeBlastLevel((int)ResourceType()) ?? false;

            // Adds a full-width note row only when the blast defaults include blast-level items in
            // these quantities.
            if (quantitiesIncludeBlastLevel)
            {
                var blastLevelTotalText = gr.DrawString(StrResources.stBlastIqReportBlastLevelIncluded, new RectangleF(tab0, y, drawRect.Width, lineHeightDoc));
                blastLevelTotalText.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
                y += lineHeightDoc;
            }
        }

        /// <summary>
        /// Draws a legend box in a column chartSize.Width wide: a centred title row, then one row
        /// per summary record with its colour swatch and product name.
        /// </summary>
        private void DrawLegend(BrickGraphics gr, SizeF chartSize, PaddingInfo defaultPadding, float tab0, float lineHeightDoc, float y)
        {
            // Builds the swatch images from the summary and colour map; the SwatchIndex lookups
            // below depend on this call running first.
            ucQuantitiesExplDetail.SetColorSwatches(_ImageCollection, _Summary, _Colors);

            var swatchSize = lineHeightDoc;

            var legendText = gr.DrawString(StrResources.stLegend, new RectangleF(tab0, y, chartSize.Width, lineHeightDoc));
            legendText.Font = BlastIqBlastReportManager._FrontPageTableFont;
            legendText.BackColor = BlastIqBlastReportManager.COLOR_SUB_HEADING;
            legendText.HorzAlignment = HorzAlignment.Center;
            legendText.VertAlignment = VertAlignment.Center;

            y += lineHeightDoc;

            for (int iProd = 0; iProd < _Summary.Count; iProd++)
            {
                var item = _Summary[iProd];

                var swatchBrick = new ImageBrick()
                {
                    Rect = new RectangleF(tab0, y, swatchSize, swatchSize),
                    Image = _ImageCollection.Images[item.SwatchIndex],
                    SizeMode = ImageSizeMode.StretchImage
                };

                gr.DrawBrick(swatchBrick);

                // Only the last row gets a bottom border, closing the box formed by the left and
                // right borders of each row.
                var border = iProd == (_Summary.Count - 1) ? BorderSide.Left | BorderSide.Right | BorderSide.Bottom : BorderSide.Left | BorderSide.Right;

                legendText = gr.DrawString(item.ProductName, Color.Black, new RectangleF(tab0 + swatchSize, y, chartSize.Width - swatchSize, lineHeightDoc), border);
                legendText.HorzAlignment = HorzAlignment.Near;
                legendText.VertAlignment = VertAlignment.Center;
                legendText.Padding = defaultPadding;

                y += lineHeightDoc;
            }
        }

        /// <summary>
        /// Lays out a two-row grid of chart images starting one chart width right of tab0: pie
        /// charts for design, updated and actual on the top row, and the matching bar charts one
        /// chart height below.
        /// </summary>
        private void DrawCharts(BrickGraphics gr, SizeF chartSize, float tab0, float y0)
        {
            var chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakePieChart(_DesignConsumption, ResourceType(), _Summary, _Colors, StrResources.stDesign))
            };

            gr.DrawBrick(chartBrick);

            chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + 2 * chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakePieChart(_UpdatedConsumption, ResourceType(), _Summary, _Colors, StrResources.stUpdatedDesign)),
                SizeMode = ImageSizeMode.StretchImage
            };

            gr.DrawBrick(chartBrick);

            chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + 3 * chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakePieChart(_ActualConsumption, ResourceType(), _Summary, _Colors, StrResources.stActual))
            };

            gr.DrawBrick(chartBrick);

            // Moves down one chart height so the bar charts sit under the pie charts for the same
            // consumption.
            y0 += chartSize.Height;

            chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakeBarChart(_DesignConsumption, ResourceType(), _Summary, _Colors))
            };

            gr.DrawBrick(chartBrick);

            chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + 2 * chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakeBarChart(_UpdatedConsumption, ResourceType(), _Summary, _Colors))
            };

            gr.DrawBrick(chartBrick);

            chartBrick = new ImageBrick
            {
                Rect = new RectangleF(tab0 + 3 * chartSize.Width, y0, chartSize.Width, chartSize.Height),
                Image = ucQuantitiesExplDetail.GetMetafile(ucQuantitiesExplDetail.MakeBarChart(_ActualConsumption, ResourceType(), _Summary, _Colors))
            };

            gr.DrawBrick(chartBrick);
        }

        /// <summary>
        /// Sums the numeric field for a column over all summary rows; the descriptive columns 0 to
        /// 4 and unknown indices give 0.
        /// </summary>
        private double GetTotal(int iCol)
        {
            switch (iCol)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4: return 0;
                case 5: return _Summary.Sum(x => x.DesignCountQuant);
                case 6: return _Summary.Sum(x => x.DesignChargeWeightQuant);
                case 7: return _Summary.Sum(x => x.UpdatedCountQuant);
                case 8: return _Summary.Sum(x => x.UpdatedChargeWeightQuant);
                case 9: return _Summary.Sum(x => x.ActualCountQuant);
                case 10: return _Summary.Sum(x => x.ActualChargeWeightQuant);
                case 11: return _Summary.Sum(x => x.DesignLengthQuant);
                case 12: return _Summary.Sum(x => x.UpdatedLengthQuant);
                case 13: return _Summary.Sum(x => x.ActualLengthQuant);
                case 14: return _Summary.Sum(x => x.DesignVolumeQuant);
                case 15: return _Summary.Sum(x => x.UpdatedVolumeQuant);
                case 16: return _Summary.Sum(x => x.ActualVolumeQuant);
                default: return 0;
            }
        }

        /// <summary>
        /// Formats a column total, with counts as whole numbers and weights, lengths and volumes
        /// converted to display units with one decimal place.
        /// </summary>
        private string GetTotalString(int iCol)
        {
            var tot = GetTotal(iCol);

            // A zero total, including every descriptive column, yields an empty string, so totals
            // rows never print 0.
            if (tot == 0)
                return "";

            switch (iCol)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4: return "";
                case 5:
                case 7:
                case 9: return tot.ToString("N0");
                case 6:
                case 8:
                case 10: return UnitsMgr.DisplayStr(tot, UnitType.DeckWeight, "N1");
                case 11:
                case 12:
                case 13: return UnitsMgr.DisplayStr(tot, UnitType.Length, "N1");
                case 14:
                case 15:
                case 16: return UnitsMgr.DisplayStr(tot, UnitType.Volume, "N1");
                default: return "";
            }
        }

        /// <summary>
        /// Returns the preformatted text for one cell, using the same column numbering as
        /// ColumnHeadings.
        /// </summary>
        private string DisplayString(QuantitiesViewGridClass rec, int iCol)
        {
            switch (iCol)
            {
                case 0: return rec.ProductName;
                case 1: return rec.Density;
                case 2: return rec.Dimensions;
                case 3: return rec.Delay;
                case 4: return rec.ProductLength;
                case 5: return rec.DesignCount;
                case 6: return rec.DesignChargeWeight;
                case 7: return rec.UpdatedCount;
                case 8: return rec.UpdatedChargeWeight;
                case 9: return rec.ActualCount;
                case 10: return rec.ActualChargeWeight;
                case 11: return rec.DesignLength;
                case 12: return rec.UpdatedLength;
                case 13: return rec.ActualLength;
                case 14: return rec.DesignVolume;
                case 15: return rec.UpdatedVolume;
                case 16: return rec.ActualVolume;
                default: return "";
            }
        }

        /// <summary>
        /// Throws ArgumentException for a view type outside the enum's named values.
        /// </summary>
        private string TabHeading()
        {
            switch (_QuantitiesTabViewType)
            {
                case QuantitiesTabViewType.BulkExplosives: return StrResources.stBlastIqReportBulkExplosivesQuantities;
                case QuantitiesTabViewType.PackagedExplosives: return StrResources.stBlastIqReportPackagedExplosivesQuantities;
                case QuantitiesTabViewType.InertProducts: return StrResources.stBlastIqReportInertQuantities;
                case QuantitiesTabViewType.Initiating: return StrResources.stBlastIqReportInitiatingQuantities;
                case QuantitiesTabViewType.Accessories: return StrResources.stBlastIqReportAccessoriesQuantities;
                case QuantitiesTabViewType.WebGen: return StrResources.stBlastIqReportWebGenQuantities;
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Maps the view type to the calculators' resource type; InertProducts becomes
        /// NonExplosives and Initiating becomes Initiators.
        /// </summary>
        private QuantitiesResourceType ResourceType()
        {
            switch (_QuantitiesTabViewType)
            {
                case QuantitiesTabViewType.BulkExplosives: return QuantitiesResourceType.BulkExplosives;
                case QuantitiesTabViewType.PackagedExplosives: return QuantitiesResourceType.PackagedExplosives;
                case QuantitiesTabViewType.InertProducts: return QuantitiesResourceType.NonExplosives;
                case QuantitiesTabViewType.Initiating: return QuantitiesResourceType.Initiators;
                case QuantitiesTabViewType.Accessories: return QuantitiesResourceType.Accessories;
                case QuantitiesTabViewType.WebGen: return QuantitiesResourceType.WebGen;
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Nested in the class, so callers name it through QuantitiesTabComponentLink.
        /// </summary>
        public enum QuantitiesTabViewType { BulkExplosives, PackagedExplosives, InertProducts, Initiating, Accessories, WebGen }

        /// <summary>
        /// Seventeen headings in column-index order; unit-bearing columns append the current unit
        /// in brackets.
        /// </summary>
        private string[] ColumnHeadings
        {
            get
            {
                return new string[]
                {
                    StrResources.stQuantitiesProductName,
                    StrResources.stQuantitiesProductDensity,
                    StrResources.stQuantitiesPackDimensions,
                    StrResources.stQuantitiesDelay,
                    StrResources.stQuantitiesLeadLength + " (" + UnitsMgr.UnitStr(UnitType.Length) + ")",
                    StrResources.stQuantitesPackDesignCount,
                    StrResources.stQuantitiesDesignChargeWeight + " (" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")",
                    StrResources.stQuantitesPackUpdatedCount,
                    StrResources.stQuantitiesUpdatedChargeWeight + " (" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")",
                    StrResources.stQuantitesPackActualCount,
                    StrResources.stQuantitiesActualChargeWeight + " (" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")",
                    StrResources.stQuantitiesDesignLength + " (" + UnitsMgr.UnitStr(UnitType.Length) + ")",
                    StrResources.stQuantitiesUpdatedLength + " (" + UnitsMgr.UnitStr(UnitType.Length) + ")",
                    StrResources.stQuantitiesActualLength + " (" + UnitsMgr.UnitStr(UnitType.Length) + ")",
                    StrResources.stQuantitiesDesignVolume + " (" + UnitsMgr.UnitStr(UnitType.Volume) + ")",
                    StrResources.stQuantitiesUpdatedVolume + " (" + UnitsMgr.UnitStr(UnitType.Volume) + ")",
                    StrResources.stQuantitiesActualVolume + " (" + UnitsMgr.UnitStr(UnitType.Volume) + ")"
                };
            }
        }

        /// <summary>
        /// Decides which of the 17 columns each resource type shows. Bulk shows 0, 1, 6, 8, 10;
        /// packaged shows 0, 2, 5 to 10; initiators show 0, 3, 4, 5, 7, 9, 11 to 13; accessories
        /// show 0, 5, 7, 9, 11 to 13; web gen shows 0, 5, 7, 9; non-explosives show 0, 14 to 16.
        /// </summary>
        private bool GetColumnVisibility(int iCol)
        {
            var resourceType = ResourceType();

            switch (iCol)
            {
                case 0: return true; // name
                case 1: return resourceType == QuantitiesResourceType.BulkExplosives;
                case 2: return resourceType == QuantitiesResourceType.PackagedExplosives;
                case 3: return resourceType == QuantitiesResourceType.Initiators;
                case 4: return resourceType == QuantitiesResourceType.Initiators;
                case 5: return resourceType == QuantitiesResourceType.PackagedExplosives || resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.WebGen || resourceType == QuantitiesResourceType.Accessories;
                case 6: return resourceType == QuantitiesResourceType.BulkExplosives || resourceType == QuantitiesResourceType.PackagedExplosives;
                case 7: return resourceType == QuantitiesResourceType.PackagedExplosives || resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.WebGen || resourceType == QuantitiesResourceType.Accessories;
                case 8: return resourceType == QuantitiesResourceType.BulkExplosives || resourceType == QuantitiesResourceType.PackagedExplosives;
                case 9: return resourceType == QuantitiesResourceType.PackagedExplosives || resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.WebGen || resourceType == QuantitiesResourceType.Accessories;
                case 10: return resourceType == QuantitiesResourceType.BulkExplosives || resourceType == QuantitiesResourceType.PackagedExplosives;
                case 11: return resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.Accessories;
                case 12: return resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.Accessories;
                case 13: return resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.Accessories;
                case 14: return resourceType == QuantitiesResourceType.NonExplosives;
                case 15: return resourceType == QuantitiesResourceType.NonExplosives;
                case 16: return resourceType == QuantitiesResourceType.NonExplosives;
                default: return false;
            }
        }

        /// <summary>
        /// Columns 5 to 16 get a totals cell; columns 0 to 4 hold descriptive text and do not.
        /// </summary>
        private bool GetTotalsVisibility(int iCol)
        {
            switch (iCol)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4: return false;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Converts millimetres to document units; for example MM(13) gives the 13 mm heading band
        /// height.
        /// </summary>
        public static float MM(float mm)
        {
            return GraphicsUnitConverter.Convert(mm, GraphicsUnit.Millimeter, GraphicsUnit.Document);
        }

        /// <summary>
        /// When advancing by inc would pass the bottom of drawRect, it inserts a page break, moves
        /// drawRect down one page height and resets y to the new top, returning true; otherwise it
        /// leaves everything unchanged and returns false.
        /// </summary>
        private bool CheckIncrementY(ref float y, float inc, SizeF pageSize, ref RectangleF drawRect)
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

        /// <summary>
        /// Chooses the calculator by view type and hands it the blast together with the
        /// consumption, summary and colour collections that CreateDetail reads afterwards.
        /// </summary>
        private void Calculate()
        {
            // Same blast-level lookup as in CreateDetail, giving false when there is no blast.
            var quantitiesIncludeBlastLevel = _Blast?.SPDefaultValues.GetQuantitiesIncludeBlastLevel((int)ResourceType()) ?? false;

            // Explosives and inert views use the explosives detail calculator; initiating,
            // accessories and web gen use the initiator detail calculator; the full item selection
            // is always passed.
            switch (_QuantitiesTabViewType)
            {
                case QuantitiesTabViewType.BulkExplosives:
                case QuantitiesTabViewType.PackagedExplosives:
                case QuantitiesTabViewType.InertProducts:
                    {
                        ucQuantitiesExplDetail.Calculate(_Blast, _DesignConsumption, _UpdatedConsumption, _ActualConsumption, _Summary, _Colors, ResourceType(), ItemSelection.All, quantitiesIncludeBlastLevel);
                        break;
                    }
                case QuantitiesTabViewType.Initiating:
                case QuantitiesTabViewType.Accessories:
                case QuantitiesTabViewType.WebGen:
                    {
                        ucQuantitiesInitDetail.Calculate(_Blast, _DesignConsumption, _UpdatedConsumption, _ActualConsumption, _Summary, _Colors, ResourceType(), ItemSelection.All, quantitiesIncludeBlastLevel);
                        break;
                    }
            }
        }
    }
}
