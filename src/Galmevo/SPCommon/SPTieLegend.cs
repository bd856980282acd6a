/*
 * Draws a legend of surface tie selectors, either on an OpenGL control or onto a printed page,
 * with one tie sample per selector and text beneath it. Both entry points first measure the widest
 * label with the matching MeasureTieLegendWidth overload, which lets them right-align the column,
 * and then walk the selector list that GetSurfaceSelectors returns. For a blast owner, the rows
 * come from its positive ISResource consumption, grouped by resource key and ordered by total
 * quantity, with one text line per unit length; for any other owner, each surface selector is
 * listed by its abbreviation. Errors while drawing on screen are logged through a shared timestamp
 * that limits logging to one entry per sampling period, until ResetErrorSampling clears it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GemBox.Spreadsheet;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Calnoza.Utils;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The only state is the error-sampling timestamp, and because the class is static it is shared
    /// by every call in the process.
    /// </summary>
    public static class SPTieLegend
    {
        /// <summary>
        /// Time of the last logged drawing error; null means nothing has been logged yet or
        /// ResetErrorSampling cleared it, so the next error is logged.
        /// </summary>
        private static DateTime? lastErrorLogged;
        /// <summary>
        /// Minimum gap between two logged errors in DrawTieLegend; errors inside the gap still draw
        /// the on-screen warning but are not written to the session log.
        /// </summary>
        private static readonly TimeSpan ERROR_SAMPLING_PERIOD = TimeSpan.FromMinutes(15);

        #region Private Functions
        /// <summary>
        /// Returns the width, in control text units, of the widest label DrawTieLegend writes,
        /// using the same selector filtering and string formats; if the two drift apart, labels can
        /// spill past the right margin. Returns 0 when no row qualifies, and the caller then falls
        /// back to the header tie length.
        /// </summary>
        private static float MeasureTieLegendWidth(BaseEntityOwner owner, EVOpenGLControl openGLControl)
        {
            var listSelectors = GetSurfaceSelectors();
            var localBlast = owner is SPBaseBlast sPBaseBlast ? sPBaseBlast : null;
            float tLWidth = 0f;

            //if the owner isn't a blast, do the old calculation..
            if (localBlast == null)
            {
                // For a non-blast owner this returns null, so the TryGetValue test below falls
                // back to true, qty stays 0 and each surface selector is measured by its
                // abbreviation alone.
                var quantities = GetQuantitiesByResourceKey(owner);

                foreach (var selector in listSelectors)
                {
                    double qty = 0;
                    if (quantities?.TryGetValue(selector.XRID, out qty) ?? true)  //switched this to .TryGetValue so if resource not found..it's excluded ENB-2372
                    {
                        string tieStr = qty > 0 ? string.Format("{0}x {1}", qty, selector.Abbreviation) : selector.Abbreviation;

                        var sz = openGLControl.MeasureString(tieStr);
                        tLWidth = Math.Max(sz.Width, tLWidth);
                    }
                }
                return tLWidth;
            }

            //otherwise calculate based on actual consumption of selectors.
            var listConsumptionItem = GetConsumptionItems(localBlast);

            // Keeps only consumption whose resource GRID matches a resource of some surface
            // selector, groups it by resource key and orders the groups by total quantity, largest
            // first. Example: group A with 3 + 2 and group B with 4 come out as A (5), then B (4).
            var groupedConsumptionItem = listConsumptionItem.Where(x => x.Resource is ISResource isRes && listSelectors.SelectMany(z => z.Resources).Any(z => z.GetGRID() == isRes.GetGRID())).ToList().GroupBy(x => x.ResourceKey).OrderByDescending(x => x.Sum(z => z.Quantity)).ToList();

            // For each group, the first item's Payload becomes the selector, and each item becomes
            // a unit length plus a whole quantity rounded up, so 2.1 becomes 3. Units are ordered
            // longest first, and null lengths come after all others.
            var listUnits = groupedConsumptionItem.Select(x => new { ResourceKey = x.Key, Selector = x.First().Payload, Units = x.Select(z => new { Length = ((ISResource)z.Resource)?.UnitLength, Quantity = (int)Math.Ceiling(z.Quantity) }).OrderByDescending(z => z.Length).ToList() }).ToList();

            foreach (var selectorFull in listUnits)
            {
                // A missing Payload is resolved by resource key; a selector that cannot be
                // resolved, or is not one of the surface selectors, contributes no rows.
                var matchedSelector = selectorFull.Selector ?? BlastContext.Context.Resources.GetSelectorSafe(selectorFull.ResourceKey, false);
                if (matchedSelector == null || !listSelectors.Contains(matchedSelector)) continue;  //if matching selector can't be found don't even include it ENB-2372

                foreach (var unitItem in selectorFull.Units)
                {
                    // A known unit length becomes a leading space plus the length with units at
                    // one decimal; a null length adds no text.
                    string unitItemStr = unitItem.Length.HasValue ? " " + UnitsMgr.DisplayStrWithUnits(unitItem.Length.Value, UnitType.Length, "f1") : null;
                    // Selectors sold by length show the rounded quantity followed by the length
                    // unit text and the abbreviation; others show the count, then "x", then the
                    // length text if any, so a null length gives e.g. "3x ABBR".
                    string tieStr = matchedSelector.SoldByLength() ? string.Format("{0}{1} {2}", unitItem.Quantity, UnitsMgr.UnitStr(UnitType.Length), matchedSelector.Abbreviation) : string.Format("{0}x{1} {2}", unitItem.Quantity, unitItemStr, matchedSelector.Abbreviation);

                    var sz = openGLControl.MeasureString(tieStr);
                    tLWidth = Math.Max(sz.Width, tLWidth);
                }
            }

            return tLWidth;
        }

        /// <summary>
        /// Print counterpart of the overload above, with the same filtering and string formats, but
        /// widths come from Graphics.MeasureString with the viewport's print font, so results are
        /// in page drawing units. It must stay in step with the rows PrintTieLegend writes.
        /// </summary>
        private static float MeasureTieLegendWidth(BaseEntityOwner owner, Graphics gr, IScalePrintViewport viewport)
        {
            var listSelectors = GetSurfaceSelectors();
            var localBlast = owner is SPBaseBlast sPBaseBlast ? sPBaseBlast : null;
            float tLWidth = 0f;

            //if the owner isn't a blast, do the old calculation..
            if (localBlast == null)
            {
                var quantities = GetQuantitiesByResourceKey(owner);

                foreach (var selector in listSelectors)
                {
                    double qty = 0;
                    if (quantities?.TryGetValue(selector.XRID, out qty) ?? true)  //switched this to .TryGetValue so if resource not found..it's excluded
                    {
                        string tieStr = qty > 0 ? string.Format("{0}x {1}", qty, selector.Abbreviation) : selector.Abbreviation;

                        var sz = gr.MeasureString(tieStr, viewport.TextPrintFont);
                        tLWidth = Math.Max(sz.Width, tLWidth);
                    }
                }
                return tLWidth;
            }

            //otherwise blast piece... use consumption as the driver.
            var listConsumptionItem = GetConsumptionItems((owner as SPBaseBlast));

            var groupedConsumptionItem = listConsumptionItem.Where(x => x.Resource is ISResource isRes && listSelectors.SelectMany(z => z.Resources).Any(z => z.GetGRID() == isRes.GetGRID())).ToList().GroupBy(x => x.ResourceKey).OrderByDescending(x => x.Sum(z => z.Quantity)).ToList();

            var listUnits = groupedConsumptionItem.Select(x => new { ResourceKey = x.Key, Selector = x.First().Payload, Units = x.Select(z => new { Length = ((ISResource)z.Resource)?.UnitLength, Quantity = (int)Math.Ceiling(z.Quantity) }).OrderByDescending(z => z.Length).ToList() }).ToList();

            foreach (var selectorFull in listUnits)
            {
                var matchedSelector = selectorFull.Selector ?? BlastContext.Context.Resources.GetSelector(selectorFull.ResourceKey, false);
                // Groups whose selector is not among the surface selectors are skipped, so their
                // unit lines add no width.
                if (!listSelectors.Contains(matchedSelector)) continue;

                foreach (var unitItem in selectorFull.Units)
                {
                    string unitItemStr = unitItem.Length.HasValue ? " " + UnitsMgr.DisplayStrWithUnits(unitItem.Length.Value, UnitType.Length, "f1") : null;
                    string tieStr = matchedSelector.SoldByLength() ? string.Format("{0}{1} {2}", unitItem.Quantity, UnitsMgr.UnitStr(UnitType.Length), matchedSelector.Abbreviation) : string.Format("{0}x{1} {2}", unitItem.Quantity, unitItemStr, matchedSelector.Abbreviation);

                    var sz = gr.MeasureString(tieStr, viewport.TextPrintFont);
                    tLWidth = Math.Max(sz.Width, tLWidth);
                }
            }

            return tLWidth;
        }

        /// <summary>
        /// Draws the legend anchored at the right margin and at the control height minus the
        /// margin. It measures first, centres every tie sample and label on one vertical axis, then
        /// lowers tLTop after each entry. Any exception is caught and does not propagate to the
        /// caller; a red warning is drawn in place of the remaining rows.
        /// </summary>
        public static void DrawTieLegend(BaseEntityOwner owner, EVOpenGLControl openGLControl)
        {
            var margin = 10;
            // The header tie length scales with the print font; for example, at twice the default
            // font size the tie is 240 units long instead of 120.
            float tieLength = 120 * openGLControl.PrintFontSize / EVOpenGLControl.DEFAULT_TEXT_PRINT_FONT_SIZE; //header tie width
            int tLTop = openGLControl.Height - margin;
            // Until the legend is measured, a warning is right-aligned to the margin.
            var toPoint = new Point(openGLControl.Width - margin, tLTop);

            try
            {
                var maxTieWidth = Math.Max(MeasureTieLegendWidth(owner, openGLControl), tieLength);
                // Centre of the column, chosen so the wider of the label and the tie sits against
                // the right margin. Example: width 800, widest label 200 and margin 10 give a
                // centre of 690 and a 120-long tie from 630 to 750.
                var calculatedCenter = openGLControl.Width - maxTieWidth / 2 - margin;

                var fromPoint = new Point((int)(calculatedCenter - tieLength / 2), tLTop);
                toPoint = new Point((int)(calculatedCenter + tieLength / 2), tLTop);

                var viewMode = new Set<ViewObjectMode>(ViewObjectMode.Full);

                // One SPTie is reused for every row; only its Selector is reassigned, so each
                // DrawTie call renders the selector set just before it.
                var tie = new SPTie();

                var listSelectors = GetSurfaceSelectors();

                float lineWeight = 1;
                // Line weight defaults to 1 and is taken from layer 8 only when the owner has a
                // layer manager and that layer exists.
                if (owner.LayerManager != null)
                {
                    var loyTie = owner.LayerManager.LayerByID(8);
                    if (loyTie != null)
                        lineWeight = loyTie.LineWeight;
                }
                var tieViewObj = new SPTieViewObj(tie, openGLControl, lineWeight);

                var localBlast = owner is SPBaseBlast sPBaseBlast ? sPBaseBlast : null;
                //if the owner isn't a blast, do the old calculation..
                if (localBlast == null)
                {
                    // Non-blast owner: quantities is null here, so every surface selector gets one
                    // row showing its abbreviation.
                    var quantities = GetQuantitiesByResourceKey(owner);

                    foreach (var selector in listSelectors)
                    {
                        double qty = 0;
                        if (quantities?.TryGetValue(selector.XRID, out qty) ?? true)  //switched this to .TryGetValue so if resource not found..it's excluded
                        {
                            tie.Selector = selector;
                            tieViewObj.DrawTie(viewMode, fromPoint, toPoint);

                            string tieStr = qty > 0 ? string.Format("{0}x {1}", qty, selector.Abbreviation) : selector.Abbreviation;

                            var sz = openGLControl.MeasureString(tieStr);
                            // The label is centred between the tie endpoints: the x is the tie
                            // midpoint minus half the measured text width.
                            openGLControl.DrawString(tieStr, new Point((fromPoint.X + toPoint.X - Convert.ToInt32(sz.Width)) / 2, tLTop - 2), openGLControl.GetColor(Color.Black));

                            // Each non-blast row takes a fixed 34 units, so the next tie and label
                            // are placed that much lower in y.
                            tLTop -= 34;
                            fromPoint.Y = tLTop;
                            toPoint.Y = tLTop;
                        }
                    }
                    return;
                }

                //otherwise blast piece... use consumption as the driver.
                var listConsumptionItem = GetConsumptionItems(localBlast);

                // Same filtering, grouping and ordering as in MeasureTieLegendWidth, so the drawn
                // rows match the measured widths.
                var groupedConsumptionItem = listConsumptionItem.Where(x => x.Resource is ISResource isRes && listSelectors.SelectMany(z => z.Resources).Any(z => z.GetGRID() == isRes.GetGRID())).ToList().GroupBy(x => x.ResourceKey).OrderByDescending(x => x.Sum(z => z.Quantity)).ToList();

                var listUnits = groupedConsumptionItem.Select(x => new
                {
                    ResourceKey = x.Key,
                    Selector = x.First().Payload,
                    Units = x.Select(z => new
                    {
                        Length = ((ISResource)z.Resource)?.UnitLength,
                        Quantity = (int)Math.Ceiling(z.Quantity)
                    }).OrderByDescending(z => z.Length).ToList()
                }).ToList();

                foreach (var selectorFull in listUnits)
                {
                    var matchedSelector = selectorFull.Selector ?? BlastContext.Context.Resources.GetSelector(selectorFull.ResourceKey, false);
                    // Selectors outside the surface list get no tie and no text lines.
                    if (!listSelectors.Contains(matchedSelector)) continue;

                    tie.Selector = matchedSelector;
                    tieViewObj.DrawTie(viewMode, fromPoint, toPoint);

                    // A 2-unit gap separates the tie sample from its first text line.
                    tLTop -= 2;
                    int tieHeightPixels = 0;
                    foreach (var unitItem in selectorFull.Units)
                    {
                        string unitItemStr = unitItem.Length.HasValue ? " " + UnitsMgr.DisplayStrWithUnits(unitItem.Length.Value, UnitType.Length, "f1") : null;
                        string tieStr = matchedSelector.SoldByLength() ? string.Format("{0}{1} {2}", unitItem.Quantity, UnitsMgr.UnitStr(UnitType.Length), matchedSelector.Abbreviation) : string.Format("{0}x{1} {2}", unitItem.Quantity, unitItemStr, matchedSelector.Abbreviation);

                        var sz = openGLControl.MeasureString(tieStr);
                        // Row height comes from each measured label; the last one is reused below
                        // as the gap before the next tie, and it stays 0 if the group had no
                        // units.
                        tieHeightPixels = Convert.ToInt32(sz.Height);
                        openGLControl.DrawString(tieStr, new Point((fromPoint.X + toPoint.X - Convert.ToInt32(sz.Width)) / 2, tLTop), openGLControl.GetColor(Color.Black));

                        tLTop -= tieHeightPixels;
                        fromPoint.Y = tLTop;
                        toPoint.Y = tLTop;
                    }
                    // Adds one more text height of spacing after the group's last line, then moves
                    // both tie endpoints to the new row.
                    tLTop -= tieHeightPixels;
                    fromPoint.Y = tLTop;
                    toPoint.Y = tLTop;
                }


            }
            catch (Exception ex)
            {
                var curTime = DateTime.Now;
                // Logs only the first error, or one arriving more than 15 minutes after the last
                // logged one, so a fault repeated on each redraw does not flood the session log.
                if (!lastErrorLogged.HasValue || curTime.Subtract(lastErrorLogged.Value) > ERROR_SAMPLING_PERIOD)
                {
                    AppUtils.LogSession($"An error occurred drawing the Hole Tie Legend:{Environment.NewLine}{ex}");
                    lastErrorLogged = curTime;
                }
                try
                {
                    // The warning is right-aligned to toPoint: the right margin if measurement
                    // failed, otherwise the tie's right end. Failures while drawing it are
                    // swallowed.
                    var sz2 = openGLControl.MeasureString(StrResources.stErrorOccurredDrawingTieLegend);
                    openGLControl.DrawString(StrResources.stErrorOccurredDrawingTieLegend, new Point(toPoint.X - Convert.ToInt32(sz2.Width), tLTop - 2), Color.Red);
                }
                catch { }
            }
        }

        /// <summary>
        /// Prints the legend inside rect, stacking rows downward from rect.Top as y grows. Sizes
        /// are converted from millimetres by DefaultReportViewport.MMToDocument unless screenPrint
        /// is set, which uses a ratio of 1 and a fixed right offset of 52. Every error is logged,
        /// without the sampling used on screen.
        /// </summary>
        public static void PrintTieLegend(BaseEntityOwner owner, Graphics gr, RectangleF rect, bool blackAndWhite, float lineWeight, float fontHeight, bool screenPrint)
        {
            try
            {
                var ratio = DefaultReportViewport.MMToDocument(2.0f);
                if (screenPrint) ratio = 1;
                // The line weight in millimetres becomes an integer document offset, used both as
                // the top inset and as spacing between rows.
                var lw = Convert.ToInt32(DefaultReportViewport.MMToDocument(lineWeight));
                var tLTop = Convert.ToInt32(rect.Top + lw);
                var offset = tLTop;
                // On paper the right inset equals the top inset; for a screen print it is a fixed
                // 52.
                if (screenPrint) offset = 52;

                // The identity viewport is disposed by the using block. Its print font is replaced
                // with one of the requested height, and that font drives both measuring and
                // drawing.
                using (var viewport = new IdentityViewport())
                {
                    float tieLength = 200 * ratio;
                    viewport.TextPrintFont = new Font(viewport.TextPrintFont.FontFamily, fontHeight);
                    viewport.BlackAndWhite = blackAndWhite;
                    var maxTieWidth = Math.Max(MeasureTieLegendWidth(owner, gr, viewport), tieLength);
                    var calculatedCenter = rect.Right - maxTieWidth / 2 - offset;

                    var fromPoint = new Point((int)(calculatedCenter - tieLength / 2), tLTop);
                    var toPoint = new Point((int)(calculatedCenter + tieLength / 2), tLTop);
                    var tie = new SPTie();

                    var listSelectors = GetSurfaceSelectors();
                    // One line height, measured from "X", is used for every row rather than each
                    // label's own height.
                    var size = gr.MeasureString("X", viewport.TextPrintFont);
                    int tieHeightPixels = Convert.ToInt32(size.Height);

                    var localBlast = owner is SPBaseBlast sPBaseBlast ? sPBaseBlast : null;
                    //if the owner isn't a blast, old original method
                    if (localBlast == null)
                    {
                        var quantities = GetQuantitiesByResourceKey(owner);

                        foreach (var selector in listSelectors)
                        {
                            double qty = 0;
                            if (quantities?.TryGetValue(selector.XRID, out qty) ?? true)  //switched this to .TryGetValue so if resource not found..it's excluded 
                            {
                                tie.Selector = selector;
                                tie.PrintRender(gr, viewport, fromPoint, toPoint, lineWeight, screenPrint);

                                string tieStr = qty > 0 ? string.Format("{0}x {1}", qty, selector.Abbreviation) : selector.Abbreviation;

                                size = gr.MeasureString(tieStr, viewport.TextPrintFont);
                                gr.DrawString(tieStr, viewport.TextPrintFont, Brushes.Black, new Point((fromPoint.X + toPoint.X - Convert.ToInt32(size.Width)) / 2, tLTop + lw));

                                // Non-blast rows advance by one text line plus the line weight;
                                // for example, a 14-unit line and an lw of 3 move the next row
                                // down 17.
                                tLTop += tieHeightPixels + lw;
                                fromPoint.Y = tLTop;
                                toPoint.Y = tLTop;
                            }
                        }
                        return;
                    }

                    //otherwise blast -> use consumption to drive item quantities
                    var listConsumptionItem = GetConsumptionItems(localBlast);

                    var groupedConsumptionItem = listConsumptionItem.Where(x => x.Resource is ISResource isRes && listSelectors.SelectMany(z => z.Resources).Any(z => z.GetGRID() == isRes.GetGRID())).ToList().GroupBy(x => x.ResourceKey).OrderByDescending(x => x.Sum(z => z.Quantity)).ToList();

                    var listUnits = groupedConsumptionItem.Select(x => new
                    {
                        ResourceKey = x.Key,
                        Selector = x.First().Payload,
                        Units = x.Select(z => new
                        {
                            Length = ((ISResource)z.Resource)?.UnitLength,
                            Quantity = (int)Math.Ceiling(z.Quantity)
                        }).OrderByDescending(z => z.Length).ToList()
                    }).ToList();

                    foreach (var selectorFull in listUnits)
                    {
                        var matchedSelector = selectorFull.Selector ?? BlastContext.Context.Resources.GetSelector(selectorFull.ResourceKey, false);
                        if (!listSelectors.Contains(matchedSelector)) continue;

                        tie.Selector = matchedSelector;
                        tie.PrintRender(gr, viewport, fromPoint, toPoint, lineWeight, screenPrint);
                        // Half the line weight, using integer division so 3 gives 1, separates the
                        // tie from its first text line.
                        tLTop += lw / 2;

                        foreach (var unitItem in selectorFull.Units)
                        {
                            string unitItemStr = unitItem.Length.HasValue? " " + UnitsMgr.DisplayStrWithUnits(unitItem.Length.Value, UnitType.Length, "f1"): null;
                            string tieStr = matchedSelector.SoldByLength()? string.Format("{0}{1} {2}", unitItem.Quantity, UnitsMgr.UnitStr(UnitType.Length), matchedSelector.Abbreviation): string.Format("{0}x{1} {2}", unitItem.Quantity, unitItemStr, matchedSelector.Abbreviation);

                            size = gr.MeasureString(tieStr, viewport.TextPrintFont);
                            // Labels are centred on the tie: the x is the tie midpoint minus half
                            // the measured width.
                            gr.DrawString(tieStr, viewport.TextPrintFont, Brushes.Black, new Point((fromPoint.X + toPoint.X - Convert.ToInt32(size.Width)) / 2, tLTop));

                            tLTop += tieHeightPixels;
                            fromPoint.Y = tLTop;
                            toPoint.Y = tLTop;
                        }

                        // A full line weight of spacing follows each group before the next tie.
                        tLTop += lw;
                        fromPoint.Y = tLTop;
                        toPoint.Y = tLTop;
                    }

                }
            }
            catch (Exception ex)
            {
                // Unlike DrawTieLegend, every print error is logged and nothing is drawn in its
                // place.
                AppUtils.LogSession($"An error occurred printing the Hole Tie Legend:{Environment.NewLine}{ex}");
            }
        }

        /// <summary>
        /// Clears the sampling timestamp so the next DrawTieLegend error is logged at once,
        /// regardless of when the previous one was.
        /// </summary>
        public static void ResetErrorSampling()
        {
            lastErrorLogged = null;
        }

        /// <summary>
        /// Returns the blast's consumption entries whose resource is an ISResource with a positive
        /// quantity; entries with zero or negative quantities never produce legend rows.
        /// </summary>
        private static List<ConsumptionItem> GetConsumptionItems(SPBaseBlast owner)
        {
            var listConsumptionItem = owner.Consumption.Consumption.Values.Where(x => x.Resource is ISResource).Where(x => x.Quantity > 0).ToList();
            return listConsumptionItem;
            
        }

        /// <summary>
        /// Maps a resource GRID to the total quantity of a blast's surface-only ISResource items,
        /// and returns null for any other owner. Callers look the result up by selector XRID.
        /// </summary>
        private static Dictionary<string, double> GetQuantitiesByResourceKey(BaseEntityOwner owner)
        {
            var localBlast = owner is SPBaseBlast sPBaseBlast ? sPBaseBlast : null;
            if (localBlast == null) return null;

            var outValue = GetConsumptionItems(localBlast).Where(x => (x.Resource as ISResource)?.SurfaceOnly ?? false)
                .GroupBy(x => ((ISResource)x.Resource).GetGRID()).ToDictionary(x => x.Key, x => x.Sum(z => z.Quantity));
            return outValue;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Takes the first RMSelectorMgr.NUMBER_SURFITEMS selectors of the current context, drops
        /// empty ones and sorts by abbreviation in descending order; this order sets the row order
        /// for non-blast owners. Each call builds a new list.
        /// </summary>
        public static List<RMISSelector> GetSurfaceSelectors()
        {
            var outList = BlastContext.Context.Resources.Selectors.Take(RMSelectorMgr.NUMBER_SURFITEMS).Where(x => !x.IsEmpty()).OrderByDescending(x => x.Abbreviation).ToList();
            return outList;
        }
        #endregion
    }
}
