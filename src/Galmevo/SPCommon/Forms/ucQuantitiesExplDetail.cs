/*
 * Builds the explosives quantities of a blast as grid rows and chart images. Calculate fills three
 * consumptions (design, updated design, actual) from the blast and keeps the entries whose
 * resource passes IsOfType. It adds each entry's count, weight, length and volume from Amounts
 * into one row per resource RID, formats the totals and gives each new product name a palette
 * colour. SetColorSwatches, MakePieChart and MakeBarChart read those rows and the shared colour
 * dictionary, so Calculate must run first. GetMetafile wraps a finished chart bitmap as a metafile
 * for report pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;
using static Galmevo.RMLibrary.RMConsumption;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// The explosives quantities of a blast (bulk, packaged and inert products): one summary row a
    /// product with its design, updated and actual quantities, a colour a product, and the pie and
    /// bar charts of one state's quantities. The initiating quantities (ucQuantitiesInitDetail)
    /// share the calculation.
    /// </summary>
    public class ucQuantitiesExplDetail : XtraUserControl
    {
        /// <summary>
        /// Colours are handed out in order as new names appear, indexed by the dictionary's current
        /// size modulo 12. The first product gets SteelBlue, and so does the thirteenth.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.SteelBlue, Color.Orange, Color.ForestGreen, Color.Firebrick, Color.MediumPurple, Color.SaddleBrown,
            Color.HotPink, Color.Gray, Color.Olive, Color.DarkCyan, Color.Gold, Color.Navy
        };

        /// <summary>Whether res is a product of the resource type.</summary>
        internal static bool IsOfType(BaseResource res, QuantitiesResourceType resourceType)
        {
            // This is null for every non-explosive resource, so the three explosive cases are
            // false for initiators and accessories.
            var expl = res as ExplResource;
            switch (resourceType)
            {
                // Bulk excludes packaged, stemming and air products, so an unpackaged air product
                // that is not stemming falls in no category. A packaged stemming product counts as
                // inert, not packaged.
                case QuantitiesResourceType.BulkExplosives: return expl != null && !expl.Packaged && !expl.Stemming && !expl.IsAir();
                case QuantitiesResourceType.PackagedExplosives: return expl != null && expl.Packaged && !expl.Stemming;
                case QuantitiesResourceType.NonExplosives: return expl != null && expl.Stemming;
                // Wireless resources are kept out of the initiators and counted under WebGen
                // instead, so no resource is counted in both.
                case QuantitiesResourceType.Initiators: return res is ISResource && !(res is WirelessResource);
                case QuantitiesResourceType.WebGen: return res is WirelessResource;
                case QuantitiesResourceType.Accessories: return res is AccessoryResource || res is CustomResource;
                // An unknown type matches nothing, which gives an empty summary.
                default: return false;
            }
        }

        /// <summary>The amounts a consumption item holds: count, weight, length and volume (those its type has).</summary>
        private static void Amounts(ConsumptionItem item, out double count, out double weight, out double length, out double volume)
        {
            // All four start at zero, so an item carries only the amounts its type sets and
            // callers can add all four without checking.
            count = weight = length = volume = 0;
            switch (item.Type)
            {
                case RMConsumptionType.ExplWeight: weight = item.Quantity; break;
                case RMConsumptionType.ExplLength:
                // Explosive lengths and IS lengths both land in length.
                case RMConsumptionType.ISLength: length = item.Quantity; break;
                case RMConsumptionType.ExplVolume: volume = item.Quantity; break;
                // Every other type is a count. The pack weight is the item's own when positive,
                // else the resource's PackWght, else zero; 12 packs at 2.5 give count 12 and
                // weight 30.
                default:
                    count = item.Quantity;
                    // Packaged products are counted; their weight is the count of packs times the pack weight.
                    weight = item.Quantity * (item.PackWeight > 0 ? item.PackWeight : (item.Resource as ExplResource)?.PackWght ?? 0);
                    break;
            }
        }

        /// <summary>The amount charted for the resource type: weight of explosives, volume of inert products, else the count.</summary>
        private static double ChartAmount(ConsumptionItem item, QuantitiesResourceType resourceType)
        {
            Amounts(item, out double count, out double weight, out double length, out double volume);
            switch (resourceType)
            {
                case QuantitiesResourceType.BulkExplosives:
                case QuantitiesResourceType.PackagedExplosives: return weight;
                // Inert products chart by volume when the item has one, otherwise by weight, as a
                // counted pack of stemming has only weight.
                case QuantitiesResourceType.NonExplosives: return volume > 0 ? volume : weight;
                // Initiators, WebGen and accessories chart their count, or their length when the
                // item is measured by length.
                default: return count > 0 ? count : length;
            }
        }

        /// <summary>
        /// Fills the three consumptions of blast (design, updated design, actual) and one summary
        /// row a product of the resource type, by name; gives each product a colour it lacks.
        /// </summary>
        public static void Calculate(SPBlast blast, RMConsumption design, RMConsumption updated, RMConsumption actual,
                                     List<QuantitiesViewGridClass> summary, Dictionary<string, Color> colors,
                                     QuantitiesResourceType resourceType, ItemSelection itemSelection, bool includeBlastLevel)
        {
            // All four outputs are cleared before the null check, so a null blast leaves them
            // empty rather than stale. colors is not cleared, so a product keeps its colour across
            // recalculations.
            design.Clear();
            updated.Clear();
            actual.Clear();
            summary.Clear();
            if (blast == null) return;
            // The three states use the same selection and blast-level flag, so a row's columns
            // compare like with like.
            blast.UpdateConsumption(design, itemSelection, LoadingStateType.Design, includeBlastLevel);
            blast.UpdateConsumption(updated, itemSelection, LoadingStateType.UpdatedDesign, includeBlastLevel);
            blast.UpdateConsumption(actual, itemSelection, LoadingStateType.Actual, includeBlastLevel);

            // Rows are keyed by RID, so a product found in several states or under several keys
            // sums into one row. The row keeps the first key met, from the earliest state that has
            // it.
            var rows = new Dictionary<string, QuantitiesViewGridClass>();
            // The number picks the column group: 0 is design, 1 is updated and 2 is actual.
            foreach (var (consumption, state) in new[] { (design, 0), (updated, 1), (actual, 2) })
            {
                foreach (var entry in consumption.Consumption)
                {
                    BaseResource res = entry.Value.Resource;
                    if (res == null || !IsOfType(res, resourceType)) continue;
                    if (!rows.TryGetValue(entry.Key.RID, out var row))
                    {
                        // A row is created in whichever state first shows the product, so a
                        // product found only in actual keeps zero design totals, which display
                        // blank.
                        row = NewRow(res, entry.Key);
                        rows.Add(entry.Key.RID, row);
                    }
                    Amounts(entry.Value, out double count, out double weight, out double length, out double volume);
                    switch (state)
                    {
                        case 0: row.DesignCountQuant += count; row.DesignChargeWeightQuant += weight; row.DesignLengthQuant += length; row.DesignVolumeQuant += volume; break;
                        case 1: row.UpdatedCountQuant += count; row.UpdatedChargeWeightQuant += weight; row.UpdatedLengthQuant += length; row.UpdatedVolumeQuant += volume; break;
                        default: row.ActualCountQuant += count; row.ActualChargeWeightQuant += weight; row.ActualLengthQuant += length; row.ActualVolumeQuant += volume; break;
                    }
                }
            }
            foreach (var row in rows.Values)
            {
                SetDisplayStrings(row);
                summary.Add(row);
                // Colours are keyed by product name, not RID, so two resources with the same name
                // share a colour.
                if (!colors.ContainsKey(row.ProductName))
                    colors[row.ProductName] = Palette[colors.Count % Palette.Length];
            }
            // Initiator-like types sort with the init comparer; explosives and inert types use the
            // row class's own ordering.
            if (resourceType == QuantitiesResourceType.Initiators || resourceType == QuantitiesResourceType.WebGen || resourceType == QuantitiesResourceType.Accessories)
                summary.Sort(new QuantitiesInitGridClassComparer());
            else
                summary.Sort();
        }

        private static QuantitiesViewGridClass NewRow(BaseResource res, ConsumptionKey key)
        {
            // Columns that don't apply start as empty strings, so every display column holds a
            // string.
            var row = new QuantitiesViewGridClass { ProductName = res.Name, Resource = res, Key = key, Density = "", Dimensions = "", Delay = "", ProductLength = "" };
            if (res is ExplResource expl)
            {
                row.Density = expl.Density.ToString("0.00");
                // Only packaged products get dimensions: diameter with no decimals by length with
                // two, both in display units.
                if (expl.Packaged)
                    row.Dimensions = UnitsMgr.DisplayStr(expl.PackDiam, UnitType.Diameter, "N0") + " x " + UnitsMgr.DisplayStr(expl.PackLen, UnitType.Length, "N2");
            }
            else if (res is ISResource isRes)
            {
                // With both nominals, 25 and 500 give "25/500"; when Nom2 is zero or less, only
                // Nom1 is shown.
                row.Delay = isRes.Nom2 > 0 ? isRes.Nom1.ToString("0") + "/" + isRes.Nom2.ToString("0") : isRes.Nom1.ToString("0");
                // A zero or negative unit length leaves the column blank.
                row.ProductLength = isRes.UnitLength > 0 ? UnitsMgr.DisplayStr(isRes.UnitLength, UnitType.Length, "N1") : "";
            }
            return row;
        }

        private static void SetDisplayStrings(QuantitiesViewGridClass row)
        {
            // A zero total formats as an empty string, so a state without the product shows blank,
            // not 0.
            string Count(double v) => v == 0 ? "" : v.ToString("N0");
            string Weight(double v) => v == 0 ? "" : UnitsMgr.DisplayStr(v, UnitType.DeckWeight, "N1");
            string Length(double v) => v == 0 ? "" : UnitsMgr.DisplayStr(v, UnitType.Length, "N1");
            string Volume(double v) => v == 0 ? "" : UnitsMgr.DisplayStr(v, UnitType.Volume, "N1");
            row.DesignCount = Count(row.DesignCountQuant);
            row.UpdatedCount = Count(row.UpdatedCountQuant);
            row.ActualCount = Count(row.ActualCountQuant);
            row.DesignChargeWeight = Weight(row.DesignChargeWeightQuant);
            row.UpdatedChargeWeight = Weight(row.UpdatedChargeWeightQuant);
            row.ActualChargeWeight = Weight(row.ActualChargeWeightQuant);
            row.DesignLength = Length(row.DesignLengthQuant);
            row.UpdatedLength = Length(row.UpdatedLengthQuant);
            row.ActualLength = Length(row.ActualLengthQuant);
            row.DesignVolume = Volume(row.DesignVolumeQuant);
            row.UpdatedVolume = Volume(row.UpdatedVolumeQuant);
            row.ActualVolume = Volume(row.ActualVolumeQuant);
        }

        /// <summary>Whether blast uses any product of the resource type in its design, updated design or actual loading.</summary>
        public static bool HasQuantitiesData(SPBlast blast, QuantitiesResourceType resourceType)
        {
            var summary = new List<QuantitiesViewGridClass>();
            // The calculation runs into throwaway consumptions and colours, with every item
            // selected and the blast-level flag read from the blast's defaults for this type. Any
            // row means data. A null blast gives false, because the flag falls back to false and
            // Calculate returns an empty summary.
            Calculate(blast, new RMConsumption(), new RMConsumption(), new RMConsumption(), summary, new Dictionary<string, Color>(),
                      resourceType, ItemSelection.All, blast?.SPDefaultValues.GetQuantitiesIncludeBlastLevel((int)resourceType) ?? false);
            return summary.Count > 0;
        }

        /// <summary>Puts one swatch of each summary row's colour into images and gives the row its index.</summary>
        public static void SetColorSwatches(ImageCollection images, List<QuantitiesViewGridClass> summary, Dictionary<string, Color> colors)
        {
            // Clearing first makes each row's SwatchIndex equal its position in summary, so this
            // must run again whenever summary is rebuilt.
            images.Images.Clear();
            foreach (var row in summary)
            {
                // Each swatch matches the collection's image size and is gray when the product has
                // no colour.
                var swatch = new Bitmap(images.ImageSize.Width, images.ImageSize.Height);
                using (var g = Graphics.FromImage(swatch))
                using (var brush = new SolidBrush(colors.TryGetValue(row.ProductName, out var c) ? c : Color.Gray))
                    g.FillRectangle(brush, 0, 0, swatch.Width, swatch.Height);
                // The index is read before Add, so it points at the swatch about to be added.
                row.SwatchIndex = images.Images.Count;
                images.Images.Add(swatch);
            }
        }

        /// <summary>
        /// There is one value per summary row, in summary order, so chart colours follow the rows.
        /// A row with no entries in this consumption gets 0.
        /// </summary>
        private static List<(string Name, double Amount)> ChartValues(RMConsumption consumption, QuantitiesResourceType resourceType, List<QuantitiesViewGridClass> summary)
        {
            var values = new List<(string, double)>();
            foreach (var row in summary)
            {
                // This sums every entry with the row's RID, not only the row's stored key, which
                // matches how Calculate merged them.
                double amount = consumption.Consumption.Where(e => e.Key.RID == row.Key.RID && e.Value.Resource != null)
                                           .Sum(e => ChartAmount(e.Value, resourceType));
                values.Add((row.ProductName, amount));
            }
            return values;
        }

        /// <summary>
        /// The width and height in pixels of both charts.
        /// </summary>
        private const int ChartSize = 400;

        /// <summary>A pie of the products' shares of one state's quantities, titled, in the products' colours.</summary>
        public static Image MakePieChart(RMConsumption consumption, QuantitiesResourceType resourceType, List<QuantitiesViewGridClass> summary,
                                         Dictionary<string, Color> colors, string title)
        {
            var values = ChartValues(consumption, resourceType, summary);
            double total = values.Sum(v => v.Amount);
            var chart = new Bitmap(ChartSize, ChartSize);
            using (var g = Graphics.FromImage(chart))
            using (var font = new Font(FontFamily.GenericSansSerif, 14f))
            {
                g.Clear(Color.White);
                g.DrawString(title ?? "", font, Brushes.Black, new RectangleF(0, 4, ChartSize, 30), new StringFormat { Alignment = StringAlignment.Center });
                // The pie is a 320-pixel square from (40, 50) to (360, 370), below the 30-pixel
                // title band.
                var pie = new Rectangle(40, 50, ChartSize - 80, ChartSize - 80);
                // Starting at -90 degrees puts the first slice at twelve o'clock, and slices
                // follow clockwise in summary order.
                float start = -90f;
                foreach (var (name, amount) in values)
                {
                    // Zero amounts draw nothing and do not move start. With a zero total only the
                    // outline is drawn.
                    if (total <= 0 || amount <= 0) continue;
                    // Amounts of 300 and 100 give sweeps of 270 and 90 degrees.
                    float sweep = (float)(amount / total * 360.0);
                    using (var brush = new SolidBrush(colors.TryGetValue(name, out var c) ? c : Color.Gray))
                        g.FillPie(brush, pie, start, sweep);
                    start += sweep;
                }
                g.DrawEllipse(Pens.Black, pie);
            }
            return chart;
        }

        /// <summary>A bar a product of one state's quantities, scaled to the largest, in the products' colours.</summary>
        public static Image MakeBarChart(RMConsumption consumption, QuantitiesResourceType resourceType, List<QuantitiesViewGridClass> summary,
                                         Dictionary<string, Color> colors)
        {
            var values = ChartValues(consumption, resourceType, summary);
            // An empty list gives max 0, so only the axes are drawn.
            double max = values.Count == 0 ? 0 : values.Max(v => v.Amount);
            var chart = new Bitmap(ChartSize, ChartSize);
            using (var g = Graphics.FromImage(chart))
            {
                g.Clear(Color.White);
                // The plot area is 350 by 350 pixels from (30, 20); its bottom edge at 370 is the
                // baseline of the bars.
                var area = new Rectangle(30, 20, ChartSize - 50, ChartSize - 50);
                g.DrawLine(Pens.Black, area.Left, area.Bottom, area.Right, area.Bottom);
                g.DrawLine(Pens.Black, area.Left, area.Top, area.Left, area.Bottom);
                // Each product gets an equal slot, and its bar fills the middle 80% of it. Five
                // products give 70-pixel slots with 56-pixel bars that start 7 pixels in.
                float width = values.Count == 0 ? 0 : (float)area.Width / values.Count;
                for (int i = 0; i < values.Count; i++)
                {
                    if (max <= 0 || values[i].Amount <= 0) continue;
                    // Heights scale to the largest amount, so the largest bar is 350 pixels tall
                    // and one half its size is 175.
                    float height = (float)(values[i].Amount / max * area.Height);
                    using (var brush = new SolidBrush(colors.TryGetValue(values[i].Name, out var c) ? c : Color.Gray))
                        g.FillRectangle(brush, area.Left + i * width + width * 0.1f, area.Bottom - height, width * 0.8f, height);
                }
            }
            return chart;
        }

        /// <summary>The chart as a metafile, so the report page scales it without blur.</summary>
        public static Image GetMetafile(Image chart)
        {
            // The graphics of a 1x1 bitmap supply the reference device context that this Metafile
            // constructor needs.
            using (var reference = new Bitmap(1, 1))
            using (var refGraphics = Graphics.FromImage(reference))
            {
                // The HDC is released in finally right after the metafile is created, because the
                // Graphics object can't draw while its HDC is held.
                IntPtr hdc = refGraphics.GetHdc();
                Metafile metafile;
                try
                {
                    // The frame is measured in pixels and matches the chart's size. EmfPlusDual
                    // records both EMF+ and plain EMF records.
                    metafile = new Metafile(new MemoryStream(), hdc, new Rectangle(0, 0, chart.Width, chart.Height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                }
                finally
                {
                    refGraphics.ReleaseHdc(hdc);
                }
                // The bitmap is drawn at its own size, so the metafile's frame is filled exactly.
                using (var g = Graphics.FromImage(metafile))
                    g.DrawImage(chart, 0, 0, chart.Width, chart.Height);
                return metafile;
            }
        }
    }
}
