/*
 * Draws the printed legend for a hole-exception colouring mode onto a Graphics surface and reports
 * how far down the page the legend reached. A single static method picks one layout per
 * SPHoleException value: colour circles, vertical gradient bars or state bitmaps in a column at
 * startX, with a text label for each row at endX. Every row is one text line tall ("radius"),
 * measured from the chosen print font. Colours, thresholds and labels come from the passed
 * SPUserSettings, from BaseHole colour tables, from SPHoleBitmaps and from the global
 * BlastContext. The ref legendBottom carries the vertical position in and out, so the caller can
 * stack further content beneath the legend.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Galmevo.CommonDesign;
using QuateLio;


namespace Galmevo.SPCommon
{
    public partial class SPExceptionViewObj : Galmevo.EVLibrary.EVBaseViewObject, Galmevo.EVLibrary.IViewObject
    {

        /// <summary>
        /// Lays out one legend block and advances legendBottom past it. On entry legendBottom is
        /// added to rect.Top. On return it is an absolute y in gr coordinates, not an offset.
        /// Example: rect.Top 50, legendBottom 0, radius 20 gives y 70, and a four-row case ends
        /// with legendBottom 70 + 80 = 150. The parameters showNotDrilled, showAbandoned and
        /// voronoiMode only affect the footer rows after the switch. subMode is read only by
        /// LoadingAccuracyMass.
        /// </summary>
        public static void PrintRenderLegend(Graphics gr, RectangleF rect, ref int legendBottom, SPHoleException exceptionType, int subMode,
            SPUserSettings blastUserSettings, bool voronoiMode, bool showNotDrilled, bool showAbandoned, bool blackAndWhite, float fontHeight, bool showPotentialMisfire)
        {
            // fontheight input is in points
            Galmevo.EVLibrary.IdentityViewport vp = new EVLibrary.IdentityViewport();
            // Local helper that captures vp, so the colour is passed through vp.CheckPrintColor
            // after BlackAndWhite has been set, and then through Translucent. Each call returns a
            // new SolidBrush that the caller must dispose; every use below wraps it in a using
            // block.
            Brush GetBrush(Color color)
            {
                return new SolidBrush(Translucent(vp.CheckPrintColor(color)));
            }
            try
            {
                // Keeps the viewport's existing font family and only replaces the size with
                // fontHeight. This has to happen before MeasureString below, because the row
                // height is taken from this font.
                vp.TextPrintFont = new Font(vp.TextPrintFont.FontFamily, fontHeight);
                vp.BlackAndWhite = blackAndWhite;
                float radius, startX, endX, y;
                RectangleF grad;
                // The height of a single "X" becomes the unit for the whole layout. Each row is
                // one radius tall, and each circle marker is radius by radius.
                var size = gr.MeasureString("X", vp.TextPrintFont);
                radius = size.Height; ;
                // Example: rect.Left 100 and radius 20 give a marker column at x 120 and a text
                // column at x 160. That leaves one radius of gap after the marker.
                startX = rect.Left + radius;
                endX = rect.Left + 3F * radius;
                // The first row starts one radius below the incoming legendBottom, which leaves a
                // blank line above the block.
                y = rect.Top + legendBottom + radius;
                // From here on legendBottom is absolute. Each case below adds its own block height
                // to it, and the footer draws at it directly.
                legendBottom = (int)y;

                // Each case draws its markers and labels starting at y. It then adds its height to
                // legendBottom, usually as a whole number of radius rows, rounded by
                // Convert.ToInt32.
                switch (exceptionType)
                {
                    // None falls through to the all-temperature legend, so that is the layout
                    // printed when no exception mode is chosen.
                    case SPHoleException.None:
                    case SPHoleException.TemperatureAll:
                        // A static switch on SPHole picks between a continuous gradient legend and
                        // a four-band circle legend.
                        if (SPHole.GRADUATED_TEMPERATURE)
                        {
                            // Two stacked gradient bars, each two rows tall: red to yellow, then
                            // yellow to green. Together they fill four rows.
                            grad = new RectangleF(startX, y, radius, 2 * radius);
                            PrintGradVertical(gr, vp, Rectangle.Truncate(grad), Color.Red, Color.Yellow);
                            grad.Offset(0, grad.Height);
                            PrintGradVertical(gr, vp, Rectangle.Truncate(grad), Color.Yellow, Color.Green);
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempHot, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureHot, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y);
                            // The middle label sits at 1.5 rows. Convert.ToInt32 rounds half to
                            // even, so radius 15 gives 22.5, which becomes 22, not 23.
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempWarm, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureWarm, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y + Convert.ToInt32(radius * 1.5));
                            // The bottom label formats a fixed 0 temperature with the "all"
                            // resource string, at three rows down.
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempAll, UnitsMgr.DisplayStrWithUnits(0, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y +3 * radius);
                            legendBottom += Convert.ToInt32(4 * radius);
                        }     
                        else
                        {
                            // Four one-row circles in the order cold, warm, hot, extreme. The
                            // labels below follow the same row order.
                            grad = new RectangleF(startX, y, radius, radius);
                            DrawCircle(gr, vp, grad, blastUserSettings.DipTemperatureColdColor);
                            grad.Offset(0, radius);
                            DrawCircle(gr, vp, grad, blastUserSettings.DipTemperatureWarmColor);
                            grad.Offset(0, radius);
                            DrawCircle(gr, vp, grad, blastUserSettings.DipTemperatureHotColor);
                            grad.Offset(0, radius);
                            DrawCircle(gr, vp, grad, blastUserSettings.DipTemperatureExtremeColor);
                            grad.Offset(0, radius);
                            // The first row pairs the cold colour with the "all" string formatted
                            // at 0. The warm, hot and extreme rows show their configured
                            // thresholds.
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempAll, UnitsMgr.DisplayStrWithUnits(0.0, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempWarm, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureWarm, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempHot, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureHot, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                            gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionTempExtreme, UnitsMgr.DisplayStrWithUnits(blastUserSettings.DipTemperatureExtreme, UnitType.Temperature, "f0")), vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                            legendBottom += Convert.ToInt32(4 * radius);
                        } 
                        break;

                    case SPHoleException.TemperatureTrend:
                        // Three circles: ambient, stable, unstable. The labels are plain resource
                        // strings with no threshold values.
                        grad = new RectangleF(startX, y, radius, radius);
                        DrawCircle(gr, vp, grad, blastUserSettings.ExceptionTemperatureTrendAmbientColor);
                        grad.Offset(0, radius);
                        DrawCircle(gr, vp, grad, blastUserSettings.ExceptionTemperatureTrendStableColor);
                        grad.Offset(0, radius);
                        DrawCircle(gr, vp, grad, blastUserSettings.ExceptionTemperatureTrendUnstableColor);
                        grad.Offset(0, radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionTemperatureTrendAmbient, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionTemperatureTrendStable, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionTemperatureTrendUnstable, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(3 * radius);
                        break;

                    case SPHoleException.DrillingAccuracy:
                        grad = new RectangleF(startX, y, radius, radius);
                        // yOffs counts only the rows actually drawn, so enabled rows close up with
                        // no gaps.
                        float yOffs = 0F;
                        // Bit flags select rows: 1 is the under-drilled/redrill row, 2 is within
                        // tolerance, 4 is the over-drilled/backfill row. Example: show 5 draws
                        // rows 1 and 3 at y and y + radius.
                        int show = blastUserSettings.ExceptionDrillingAccuracyShow;
                        if (show == 0) show = 7; //   for backward compatability when drawing the legend
                        if ((show & 1) == 1)
                        {
                            // ExceptionDrillingAccuracyType 0 uses the under-drilled wording. Any
                            // other value uses the redrill wording on the same colour.
                            gr.DrawString(blastUserSettings.ExceptionDrillingAccuracyType == 0 ? Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingUnderdrilled : Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingRedrill, vp.TextPrintFont, Brushes.Black, endX, y + yOffs);
                            using (Brush brush = GetBrush(BaseHole.ExceptionColoursUnderdrilledRedrill))
                                gr.FillEllipse(brush, grad);
                            // The text offset and the circle rectangle advance together, so the
                            // next enabled row lines up with its marker.
                            yOffs += radius;
                            grad.Offset(0, radius);
                        }
                        if ((show & 2) == 2)
                        {
                            gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingWithinTol, vp.TextPrintFont, Brushes.Black, endX, y + yOffs);
                            using (Brush brush = GetBrush(BaseHole.ExceptionColoursWithinTolerance))
                                gr.FillEllipse(brush, grad);                        
                            yOffs += radius;
                            grad.Offset(0, radius);
                        }
                        if ((show & 4) == 4)
                        {
                            // As on the first row, type 0 selects the over-drilled text and any
                            // other value selects the backfill text.
                            gr.DrawString(blastUserSettings.ExceptionDrillingAccuracyType == 0 ? Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingOverdrilled : Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingBackfill,
                                vp.TextPrintFont, Brushes.Black, endX, y + yOffs);
                            using (Brush brush = GetBrush(BaseHole.ExceptionColoursOverdrilledBackfill))
                                gr.FillEllipse(brush, grad);                        
                            yOffs += radius;
                            grad.Offset(0, radius);
                        }
                        // The height is the drawn rows plus two spare rows. With show 7 and radius
                        // 20 that is 60 + 40 = 100.
                        legendBottom += (int)(yOffs + 2 * radius);
                        break;

                    case SPHoleException.LoadingAccuracy:
                        grad = new RectangleF(startX, y, radius, radius);
                        // The first three entries of BaseHole.ExceptionColours fill rows 0 to 2.
                        // The over, under and within-tolerance labels below match them in that
                        // order.
                        for (int i = 0; i < 3; i++)
                        {
                            using (Brush brush = GetBrush(BaseHole.ExceptionColours[i]))
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                        }
                        // The tolerance is the design's NewDeckTolerance, shown as a length with
                        // at most one decimal. It is inserted into both the over and the under
                        // label.
                        string tol = UnitsMgr.DisplayStrWithUnits(BlastContext.Context.BaseDesignData.NewDeckTolerance, UnitType.Length, "0.#");
                        string overStr = string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingOver, tol);
                        string underStr = string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingUnder, tol);
                        gr.DrawString(overStr, vp.TextPrintFont, Brushes.Black, endX, y);
                        gr.DrawString(underStr, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingWithinTol, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        // Three rows are drawn, but four are reserved, leaving one blank row
                        // below.
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;

                    case SPHoleException.LoadingAccuracyMass:
                        // Uses the same three colours as LoadingAccuracy. The labels depend on
                        // subMode.
                        grad = new RectangleF(startX, y, radius, radius);
                        for (int i = 0; i < 3; i++)
                        {
                            using (Brush brush = GetBrush(BaseHole.ExceptionColours[i]))
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                        }
                        tol = (blastUserSettings.ExceptionLoadingTolerancePc * 100).ToString("0.#");
                        // subMode 0 and 1 give the same pair of strings. Any other value uses a
                        // single combined "over" string and an empty "under" string.
                        switch (subMode)
                        {
                            case 0: // volume
                                overStr = Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingOver2;
                                underStr = Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingUnder2;
                                break;
                            case 1: // Mass
                                overStr = Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingOver2;
                                underStr = Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingUnder2;
                                break;
                            default: // All
                                overStr = Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingOver3;
                                underStr = "";
                                break;                            
                        }

                        gr.DrawString(overStr, vp.TextPrintFont, Brushes.Black, endX, y);
                        // The empty string marks the combined mode. In that case the second row
                        // keeps its circle but gets no text, and the within-tolerance label stays
                        // on the third row.
                        if (underStr != "")           
                            gr.DrawString(underStr, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionLoadingWithinTol, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;             
           
                    case SPHoleException.WaterDepth:
                        // One gradient bar, three rows tall, from (0,0,255) to (0,255,255). Its
                        // labels sit on the first and third rows.
                        grad = new RectangleF(startX, y, radius, 3 * radius);
                        PrintGradVertical(gr, vp, Rectangle.Truncate(grad), System.Drawing.Color.FromArgb(0, 0, 255), System.Drawing.Color.FromArgb(0, 255, 255));
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionFullWater, vp.TextPrintFont, Brushes.Black, endX, y);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionNoWater, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(3 * radius);
                        break;

                    case SPHoleException.WaterRecharge:
                        // Same gradient as WaterDepth. The labels show the configured maximum
                        // recharge at the top and the minimum at the bottom.
                        grad = new RectangleF(startX, y, radius, 3 * radius);
                        PrintGradVertical(gr, vp, Rectangle.Truncate(grad), System.Drawing.Color.FromArgb(0, 0, 255), System.Drawing.Color.FromArgb(0, 255, 255));
                        // Each label formats a length converted to display units, the unit string,
                        // and a day or hour word chosen by ExceptionRechargeInDays.
                        gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionWaterRecharge,
                            UnitsMgr.Convert(blastUserSettings.ExceptionRechargeMax, UnitType.Length),
                            UnitsMgr.UnitStr(UnitType.Length),
                            blastUserSettings.ExceptionRechargeInDays ? Galmevo.SPCommon.Properties.StrResources.stDay : Galmevo.SPCommon.Properties.StrResources.stHour),
                            vp.TextPrintFont, Brushes.Black, endX, y);
                        gr.DrawString(string.Format(Galmevo.SPCommon.Properties.StrResources.stExceptionWaterRecharge,
                            UnitsMgr.Convert(blastUserSettings.ExceptionRechargeMin, UnitType.Length),
                            UnitsMgr.UnitStr(UnitType.Length),
                            blastUserSettings.ExceptionRechargeInDays ? Galmevo.SPCommon.Properties.StrResources.stDay : Galmevo.SPCommon.Properties.StrResources.stHour),
                            vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(3 * radius);
                        break;

                    case SPHoleException.HoleType:
                        // Only hole types used by at least one hole in the blast get a row. items
                        // counts the rows drawn so far.
                        grad = new RectangleF(startX, y, radius, radius);
                        int items = 0;
                        for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
                        {
                            // This scans every hole once per type index, up to
                            // CDDefinitions.MAX_HOLE_TYPES scans. It relies on
                            // BlastContext.Context being an SPBlast.
                            if ((BlastContext.Context as SPBlast).Holes().Any(x => x.HoleType == i))
                            {
                                // The colour is indexed by the hole type, not by the row. Each
                                // type keeps the same colour whether or not lower types are
                                // present. Example: if types 0 and 3 are used, the rows show
                                // colours [0] and [3].
                                using (Brush brush = GetBrush(BaseHole.ExceptionColoursFull[i]))
                                    gr.FillEllipse(brush, grad);
                                grad.Offset(0, radius);
                                // The text row is items, which matches the circle's position
                                // because grad moves only when a row is drawn.
                                gr.DrawString(BlastContext.Context.SPDesignData.HoleDefaults[i].Name, vp.TextPrintFont, Brushes.Black, endX, y + items * radius);
                                items += 1;
                            }
                        }
                        // The height equals the number of types found. If no hole matches any
                        // type, nothing is drawn and legendBottom does not move.
                        legendBottom += Convert.ToInt32(items * radius);
                        break;

                    case SPHoleException.MaterialType:
                        // Same scheme as HoleType, keyed on MaterialType, with names from
                        // SPDefaultValues.MaterialTypes.
                        grad = new RectangleF(startX, y, radius, radius);
                        items = 0;
                        for (int i = 0; i < CDDefinitions.MAX_MATERIAL_TYPES; i++)
                        {
                            if ((BlastContext.Context as SPBlast).Holes().Any(x => x.MaterialType == i))
                            {
                                using (Brush brush = GetBrush(BaseHole.ExceptionColoursFull[i]))
                                    gr.FillEllipse(brush, grad);
                                grad.Offset(0, radius);
                                gr.DrawString(BlastContext.Context.SPDefaultValues.MaterialTypes[i], vp.TextPrintFont, Brushes.Black, endX, y + items * radius);
                                items += 1;
                            }
                        }
                        legendBottom += Convert.ToInt32(items * radius);
                        break;

                    case SPHoleException.HoleState:
                        // Index -1 draws the wet image in row 0, then _StateBitmaps[0] to [10]
                        // fill rows 1 to 11. The labels that follow use the same order. This
                        // overload of DrawImage uses each image's own size rather than radius.
                        for (int i = -1; i < 11; i++)
                            gr.DrawImage(i == -1? SPHoleBitmaps.WetStateImage :  SPHoleBitmaps._StateBitmaps[i], startX, y + (i + 1) * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDesigned, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDrilled, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateNotDrilled, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDipped, vp.TextPrintFont, Brushes.Black, endX, y + 4 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateRedrillRequired, vp.TextPrintFont, Brushes.Black, endX, y + 5 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateRedrilled, vp.TextPrintFont, Brushes.Black, endX, y + 6 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateBackfillRequired, vp.TextPrintFont, Brushes.Black, endX, y + 7 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateBackfilled, vp.TextPrintFont, Brushes.Black, endX, y + 8 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStatePartiallyLoaded, vp.TextPrintFont, Brushes.Black, endX, y + 9 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateFullyLoaded, vp.TextPrintFont, Brushes.Black, endX, y + 10 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateStemmed, vp.TextPrintFont, Brushes.Black, endX, y + 11 * radius);

                        // Twelve rows are drawn here, and the block adds 11 radii to legendBottom.
                        legendBottom += Convert.ToInt32(11 * radius);
                        break;

                    case SPHoleException.HoleStateDrillHole:
                        // Drill-stage subset: bitmaps 0 to 3, then the wet image, with labels
                        // designed, drilled, not drilled, dipped and wet.
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[0], startX, y + 0 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[1], startX, y + 1 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[2], startX, y + 2 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[3], startX, y + 3 * radius);
                        gr.DrawImage(SPHoleBitmaps.WetStateImage, startX, y + 4 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDesigned, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDrilled, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateNotDrilled, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDipped, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 4 * radius);
                        legendBottom += Convert.ToInt32(5 * radius);
                        break;

                    case SPHoleException.HoleStateRedrill:
                        // Redrill subset: bitmaps 4 and 5, then the wet image.
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[4], startX, y + 0 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[5], startX, y + 1 * radius);
                        gr.DrawImage(SPHoleBitmaps.WetStateImage, startX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateRedrillRequired, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateRedrilled, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(3 * radius);
                        break;

                    case SPHoleException.HoleStateBackfill:
                        // Backfill subset: bitmaps 6 and 7, then the wet image.
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[6], startX, y + 0 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[7], startX, y + 1 * radius);
                        gr.DrawImage(SPHoleBitmaps.WetStateImage, startX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateBackfillRequired, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateBackfilled, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        legendBottom += Convert.ToInt32(3 * radius);
                        break;

                    case SPHoleException.HoleStateDesignLoading:
                        // Design-loading subset uses bitmaps 11 to 13, then the wet image, with
                        // labels empty, design loaded, manually edited and wet.
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[11], startX, y + 0 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[12], startX, y + 1 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[13], startX, y + 2 * radius);
                        gr.DrawImage(SPHoleBitmaps.WetStateImage, startX, y + 3 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateEmpty, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateDesignLoaded, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateManuallyEdited, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;

                    case SPHoleException.HoleStateActualLoading:
                        // Actual-loading subset uses bitmaps 8 to 10, then the wet image, with
                        // labels partially loaded, fully loaded, stemmed and wet.
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[8], startX, y + 0 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[9], startX, y + 1 * radius);
                        gr.DrawImage(SPHoleBitmaps._StateBitmaps[10], startX, y + 2 * radius);
                        gr.DrawImage(SPHoleBitmaps.WetStateImage, startX, y + 3 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStatePartiallyLoaded, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateFullyLoaded, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateStemmed, vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);

                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateWet, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;

                    case SPHoleException.PenetrationRate:
                        grad = new RectangleF(startX, y, radius, radius);
                        // One circle per entry of ExceptionColoursBlastIQ. The first colour is the
                        // "at or below minimum" band, the last is the "above maximum" band, and
                        // the rest split the range between them.
                        foreach (Color color in BaseHole.ExceptionColoursBlastIQ)
                        {
                            using (Brush brush = GetBrush(color))
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                        }
                        gr.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPenetrationRateMin, UnitType.PenetrationRate, "f2"), vp.TextPrintFont, Brushes.Black, endX, y);
                        grad.Offset(0, radius);

                        // With N colours, the span from min to max is split into N - 2 equal
                        // bands. Example: N 6, min 0, max 40 gives four bands of 10.
                        double range = (blastUserSettings.ExceptionPenetrationRateMax - blastUserSettings.ExceptionPenetrationRateMin) / (BaseHole.ExceptionColoursBlastIQ.Length - 2);
                        // off is the value UnitsMgr.ConvertExternal returns for 0.01 in this unit.
                        // It is added to each band's lower bound so that bound prints just above
                        // the previous band's upper bound, as in 10.01 - 20.
                        double off = UnitsMgr.ConvertExternal(0.01, UnitType.PenetrationRate);

                        for (int i = 0; i < BaseHole.ExceptionColoursBlastIQ.Length - 2; i++)
                        {
                            double start = blastUserSettings.ExceptionPenetrationRateMin + i * range + off;
                            double finish = blastUserSettings.ExceptionPenetrationRateMin + (i + 1) * range;
                            // Band i is labelled on row i + 1, under its circle. The lower bound
                            // is shown without units and the upper bound with units.
                            gr.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(start, UnitType.PenetrationRate, "f2"), UnitsMgr.DisplayStrWithUnits(finish, UnitType.PenetrationRate, "f2")), vp.TextPrintFont, Brushes.Black, endX, y + (i + 1) * radius);
                            grad.Offset(0, radius);
                        }

                        // The "above maximum" label goes on the last row, N - 1, which matches the
                        // last colour.
                        gr.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPenetrationRateMax, UnitType.PenetrationRate, "f2"), vp.TextPrintFont, Brushes.Black, endX, y + (BaseHole.ExceptionColoursBlastIQ.Length - 1) * radius);
                        // The height covers all N colour rows.
                        legendBottom += Convert.ToInt32((BaseHole.ExceptionColoursBlastIQ.Length) * radius);
                        break;

                    case SPHoleException.PowderFactor:
                        // Same layout as PenetrationRate, using the powder-factor min, max and
                        // unit type.
                        grad = new RectangleF(startX, y, radius, radius);
                        foreach (Color color in BaseHole.ExceptionColoursBlastIQ)
                        {
                            using (Brush brush = GetBrush(color))                            
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                        }
                        gr.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPowderFactorMin, UnitType.PF, "f2"), vp.TextPrintFont, Brushes.Black, endX, y);
                        grad.Offset(0, radius);

                        // Band width is (max - min) / (N - 2), as in the penetration-rate legend.
                        range = (blastUserSettings.ExceptionPowderFactorMax - blastUserSettings.ExceptionPowderFactorMin) / (BaseHole.ExceptionColoursBlastIQ.Length - 2);
                        off = UnitsMgr.ConvertExternal(0.01, UnitType.PF);

                        for (int i = 0; i < BaseHole.ExceptionColoursBlastIQ.Length - 2; i++)
                        {
                            double start = blastUserSettings.ExceptionPowderFactorMin + i * range + off;
                            double finish = blastUserSettings.ExceptionPowderFactorMin + (i + 1) * range;
                            gr.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(start, UnitType.PF, "f2"), UnitsMgr.DisplayStrWithUnits(finish, UnitType.PF, "f2")), vp.TextPrintFont, Brushes.Black, endX, y + (i + 1) * radius);
                            grad.Offset(0, radius);
                        }

                        gr.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionPowderFactorMax, UnitType.PF, "f2"), vp.TextPrintFont, Brushes.Black, endX, y + (BaseHole.ExceptionColoursBlastIQ.Length - 1) * radius);
                        legendBottom += Convert.ToInt32((BaseHole.ExceptionColoursBlastIQ.Length) * radius);
                        break;

                    case SPHoleException.EnergyFactor:
                        // Same layout again, for energy factor.
                        grad = new RectangleF(startX, y, radius, radius);
                        foreach (Color color in BaseHole.ExceptionColoursBlastIQ)
                        {
                            using (Brush brush = GetBrush(color))                            
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                        }
                        gr.DrawString("<= " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionEnergyFactorMin, UnitType.EnergyFactor, "f2"), vp.TextPrintFont, Brushes.Black, endX, y);
                        grad.Offset(0, radius);

                        // Band width is (max - min) / (N - 2), as in the penetration-rate legend.
                        range = (blastUserSettings.ExceptionEnergyFactorMax - blastUserSettings.ExceptionEnergyFactorMin) / (BaseHole.ExceptionColoursBlastIQ.Length - 2);
                        off = UnitsMgr.ConvertExternal(0.01, UnitType.EnergyFactor);

                        for (int i = 0; i < BaseHole.ExceptionColoursBlastIQ.Length - 2; i++)
                        {
                            double start = blastUserSettings.ExceptionEnergyFactorMin + i * range + off;
                            double finish = blastUserSettings.ExceptionEnergyFactorMin + (i + 1) * range;
                            gr.DrawString(string.Format("{0} - {1}", UnitsMgr.DisplayStr(start, UnitType.EnergyFactor, "f2"), UnitsMgr.DisplayStrWithUnits(finish, UnitType.EnergyFactor, "f2")), vp.TextPrintFont, Brushes.Black, endX, y + (i + 1) * radius);
                            grad.Offset(0, radius);
                        }

                        gr.DrawString("> " + UnitsMgr.DisplayStrWithUnits(blastUserSettings.ExceptionEnergyFactorMax, UnitType.EnergyFactor, "f2"), vp.TextPrintFont, Brushes.Black, endX, y + (BaseHole.ExceptionColoursBlastIQ.Length - 1) * radius);
                        legendBottom += Convert.ToInt32((BaseHole.ExceptionColoursBlastIQ.Length) * radius);
                        break;

                    case SPHoleException.StemmingAccuracy:
                        // Two rows only: ExceptionColours[0] for over-stemmed and [3] for
                        // under-stemmed.
                        grad = new RectangleF(startX, y, radius, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColours[0]))
                            gr.FillEllipse(brush, grad);
                        grad.Offset(0, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColours[3]))
                            gr.FillEllipse(brush, grad);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptStemmingOver, vp.TextPrintFont, Brushes.Black, endX, y);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptStemmingUnder, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        legendBottom += Convert.ToInt32(2 * radius);
                        break;

                    case SPHoleException.CollarProximity:
                        // A single row in ExceptionColours[0], labelled for collars that are too
                        // close.
                        grad = new RectangleF(startX, y, radius, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColours[0]))
                                gr.FillEllipse(brush, grad);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptCollarCloser, vp.TextPrintFont, Brushes.Black, endX, y);
                        legendBottom += Convert.ToInt32(1 * radius);
                        break;

                    case SPHoleException.DrillingHoleDepth:
                        // Four rows: under (filled), compliant (outline only, drawn with a black
                        // pen), over (filled) and outside (filled).
                        grad = new RectangleF(startX, y, radius, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColoursDrillDepthUnder))
                            gr.FillEllipse(brush, grad);
                        grad.Offset(0, radius);
                        gr.DrawEllipse(Pens.Black, grad);
                        grad.Offset(0, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColoursDrillDepthOver))
                            gr.FillEllipse(brush, grad);
                        grad.Offset(0, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColoursDrillDepthOutside))
                            gr.FillEllipse(brush, grad);
                        string depth1, depth2;
                        // The compare index, read from the context's UserSettings rather than from
                        // blastUserSettings, picks the two caption strings shown as "first -
                        // second". Values outside 0 to 5 fall back to the same pair as case 0.
                        switch ((BlastContext.Context as SPBlast).UserSettings.ExceptionDrillDepthCompareIndex)
                        {
                            case 0:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption1;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption2;
                                break;
                            case 1:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption1;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption4;
                                break;
                            case 2:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption1;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption3;
                                break;
                            case 3:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption2;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption4;
                                break;
                            case 4:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption2;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption3;
                                break;
                            case 5:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption4;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption3;
                                break;
                            default:
                                depth1 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption1;
                                depth2 = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingCaption2;
                                break;
                        }
                        // The first and third labels read "caption - caption < min" and "caption -
                        // caption > max", with lengths to one decimal. The thresholds also come
                        // from the context's UserSettings.
                        gr.DrawString(depth1 + " - " + depth2 + " < " + UnitsMgr.DisplayStrWithUnits((BlastContext.Context as SPBlast).UserSettings.ExceptionDrillDepthMin, UnitType.Length, "F1"), vp.TextPrintFont, Brushes.Black, endX, y);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingHoleDepthCompliant, vp.TextPrintFont, Brushes.Black, endX, y + 1 * radius);
                        gr.DrawString(depth1 + " - " + depth2 + " > " + UnitsMgr.DisplayStrWithUnits((BlastContext.Context as SPBlast).UserSettings.ExceptionDrillDepthMax, UnitType.Length, "F1"), vp.TextPrintFont, Brushes.Black, endX, y + 2 * radius);
                        gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionDrillingHoleDepthOutside, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;

                    case SPHoleException.DrillingDiameter:
                        grad = new RectangleF(startX, y, radius, radius);
                        // One row per hole diameter from the consumption list, in the order
                        // GetSortedHoleDiameters returns.
                        List<double> diameters = (BlastContext.Context as SPBlast).Consumption.GetSortedHoleDiameters();
                        for (int i = 0; i < diameters.Count; i++)
                        {
                            // Colours wrap with the modulo. Example: with 8 colours, the ninth
                            // diameter reuses colour 0.
                            using (Brush brush = GetBrush(BaseHole.ExceptionColoursFull[i % BaseHole.ExceptionColoursFull.Length]))
                                        gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                            gr.DrawString(UnitsMgr.DisplayStrWithUnits(diameters[i], UnitType.Diameter, WinForms.UIEditControlsMgr.UINumberFormat("DIAMETER")), vp.TextPrintFont, Brushes.Black, endX, y + i * radius);
                        }
                        // The height equals the diameter count, so an empty list adds nothing.
                        legendBottom += Convert.ToInt32(diameters.Count * radius);
                        break;

                    case SPHoleException.DrillingDrillToMethod:
                        grad = new RectangleF(startX, y, radius, radius);
                        // One row per drill-to name on the context, with the same wrapping colour
                        // scheme as diameters.
                        for (int i = 0; i < (BlastContext.Context as SPBlast).Exception_DrillTo_Names.Count; i++)
                        {
                            using (Brush brush = GetBrush(BaseHole.ExceptionColoursFull[i % BaseHole.ExceptionColoursFull.Length]))
                                gr.FillEllipse(brush, grad);
                            grad.Offset(0, radius);
                            gr.DrawString((BlastContext.Context as SPBlast).Exception_DrillTo_Names[i].Name, vp.TextPrintFont, Brushes.Black, endX, y + i * radius);
                        }
                        legendBottom += Convert.ToInt32((BlastContext.Context as SPBlast).Exception_DrillTo_Names.Count * radius);
                        break;

                    case SPHoleException.DrillingVarianceXY:
                    case SPHoleException.DrillingVarianceZ:
                        // Both variance modes share one row in ExceptionColours[0].
                        grad = new RectangleF(startX, y, radius, radius);
                        using (Brush brush = GetBrush(BaseHole.ExceptionColours[0]))
                            gr.FillEllipse(brush, grad);
                        // The collar setting chooses between collar and toe wording. If
                        // UseTolerances is set, it replaces either choice with the tolerance
                        // wording.
                        var str = (BlastContext.Context as SPBlast).UserSettings.ExceptionDrillingVarianceCollar ? Galmevo.SPCommon.Properties.StrResources.stExceptDrillingOutsideCollar : Galmevo.SPCommon.Properties.StrResources.stExceptDrillingOutsideToe;
                        if ((BlastContext.Context as SPBlast).UserSettings.ExceptionDrillingVarianceUseTolerances)
                            str = Galmevo.SPCommon.Properties.StrResources.stExceptDrillingOutsideCollarTolerance;
                        gr.DrawString(str, vp.TextPrintFont, Brushes.Black, endX, y);
                        legendBottom += Convert.ToInt32(1 * radius);
                        break;

                    case SPHoleException.MwdValue:
                        // Two stacked two-row gradients, red to green then green to blue. The max
                        // label is at the top row and the min label at the fourth row.
                        grad = new RectangleF(startX, y, radius, 2 * radius);
                      PrintGradVertical(gr, vp, Rectangle.Truncate(grad), Color.Red, Color.Green);
                      grad.Offset(0, grad.Height);
                      PrintGradVertical(gr, vp, Rectangle.Truncate(grad), Color.Green, Color.Blue);
                      gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionMaxMwd, vp.TextPrintFont, Brushes.Black, endX, y + 0 * radius);
                      gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stExceptionMinMwd, vp.TextPrintFont, Brushes.Black, endX, y + 3 * radius);
                      legendBottom += Convert.ToInt32(4 * radius);
                      break;

                    default:
                        // Unlisted modes draw nothing but still reserve four rows, so the footer
                        // position matches a typical block.
                        legendBottom += Convert.ToInt32(4 * radius);
                        break;
                }
            
                // asp is null when the context is not an SPBlast. In that case the footer rows and
                // the trailing gap are skipped.
                var asp = BlastContext.Context as SPBlast;
                // In Voronoi mode the footer is omitted entirely.
                if (asp != null && voronoiMode == false)
                {
                    if (showAbandoned)
                    {
                        // A row appears only when requested and when at least one visible hole is
                        // abandoned. Hidden holes do not trigger it.
                        if (asp.Holes().OfType<SPHole>().Where(x => x.IsVisible()).Any(x => x.IsAbandoned))
                        {
                            // Unlike the state cases above, this call passes radius as both width
                            // and height, so the bitmap is scaled to one row.
                            gr.DrawImage(SPHoleBitmaps._StateBitmaps[SPHole.AbandonedStateIndex], startX, legendBottom, radius, radius);
                            gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateAbandoned, vp.TextPrintFont, Brushes.Black, endX, legendBottom);
                            // The float radius is truncated to int here, whereas the switch cases
                            // round with Convert.ToInt32.
                            legendBottom += (int)radius;
                        }
                    }
                    if  (showNotDrilled)
                    {
                        // The same rule as the abandoned row, for visible holes flagged
                        // NotDrilled.
                        if (asp.Holes().OfType<SPHole>().Where(x => x.IsVisible()).Any(x => x.NotDrilled))
                        {
                            gr.DrawImage(SPHoleBitmaps._StateBitmaps[SPHole.NotDrilledStateIndex], startX, legendBottom, radius, radius);
                            gr.DrawString(Galmevo.SPCommon.Properties.StrResources.stHoleStateNotDrilled, vp.TextPrintFont, Brushes.Black, endX, legendBottom);
                            legendBottom += (int)radius;
                        }
                    }
                    // One blank row is added after the footer, whether or not either footer row
                    // was drawn.
                    legendBottom += (int)radius;
                }
            }
            finally
            {
                // Disposal runs even if drawing throws. legendBottom then keeps whatever value it
                // had reached.
                vp?.Dispose();
            }
        }

    }
}
