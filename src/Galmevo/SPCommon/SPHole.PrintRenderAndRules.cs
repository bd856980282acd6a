/*
 * Handles a blast hole's firing-charge lookup, misfire and pyro-surface checks, selector removal,
 * print drawing, loading-state flags, paste identity, loading-rule reapplication and hole
 * creation. PrintRender draws the colour indicator through PrintRenderHoleColourCircle, which
 * counts flag slices with CountSegments, then draws the collar, tracks, decks and labels over it.
 * Edits to base.Loading follow one order: SaveInitiatorTimes, apply rules or copy the template,
 * RestoreInitiatorTimes, SetUnassignedTimes, then UpdateGolddetsAfterEdit. Most methods read
 * shared settings and design data through BlastContext.Context. AddHole is the static entry point
 * that builds, registers, drills and records a new hole for undo.
 */
using Calnoza.Utils.IO;
using DevExpress.XtraPrinting;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using SPCosmos;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;


namespace Galmevo.SPCommon
{
    public partial class SPHole : BaseHole,
        ILoadingRulesHoleData, IInitiationRulesHoleData, IHoleSnapshotData, IVoronoiHole
    {
        /// <summary>
        /// Returns false when the hole has no in-hole firing event or no charge qualifies.
        /// Otherwise it returns the chosen charge and a point placed between collar and toe by that
        /// charge's MidLocation fraction.
        /// </summary>
        public override bool GetFiringCharge(out T3DVector location, out ChargeInfo charge)
        {
            // Both outputs are cleared first, so they are null on every false return.
            location = null;
            charge = null;
            if (!HasInHoleFiringEvent())
            {
                return false;
            }
            int chargeIndex = base.FirstFiringCharge;
            // With strata blasting and a non-zero horizon mask, the base first firing charge is
            // replaced by the earliest charge whose horizon is in the mask; if no charge
            // qualifies, chargeIndex stays -1 and the method returns false.
            if (SPFeatures.StrataBlasting && BlastContext.Context.HorizonCalculationMask != 0)
            {
                chargeIndex = -1;
                // The search starts at MAX_FIRING_TIME, so a charge is picked only if its MeanTime
                // is below that bound. Because the test is strict, the lower index wins when two
                // charges share the earliest time.
                double earliestTime = BaseNode.MAX_FIRING_TIME;
                for (int i = 0; i < base.Charges.Length; i++)
                {
                    // The charge's mid depth is turned into a horizon number.
                    // SPBlast.GetHorizonMask then turns that number into a bit that is tested
                    // against the context's mask.
                    int horizon = DepthToHorizon(base.Charges[i].MidDepth);
                    if (base.Charges[i].MeanTime < earliestTime && (BlastContext.Context.HorizonCalculationMask & SPBlast.GetHorizonMask(horizon)) != 0)
                    {
                        chargeIndex = i;
                        earliestTime = base.Charges[i].MeanTime;
                    }
                }
            }
            if (chargeIndex == -1)
            {
                return false;
            }
            charge = base.Charges[chargeIndex];
            // The location is a linear blend: MidLocation 0 gives the collar and 1 gives the toe.
            // For example, with MidLocation 0.25, collar Z 100 and toe Z 80, Z = 100 × 0.75 + 80 ×
            // 0.25 = 95.
            double midLocation = charge.MidLocation;
            double collarWeight = 1.0 - midLocation;
            location = new T3DVector(base.Coords.X * collarWeight + base.ToePt.X * midLocation, base.Coords.Y * collarWeight + base.ToePt.Y * midLocation, base.Coords.Z * collarWeight + base.ToePt.Z * midLocation);
            return true;
        }

        /// <summary>
        /// True only when the hole has an origin node, and that node either has an SPLeadin lead-in
        /// or is reached by an EBS backward tie. A hole with no origin node returns false.
        /// </summary>
        public override bool HasPyroSurface()
        {
            if (base.OriginNode == null || ((base.OriginNode.Leadin == null || !(base.OriginNode.Leadin is SPLeadin)) && !OriginNodeEBSFired()))
            {
                return false;
            }
            return true;
        }

        private bool OriginNodeEBSFired()
        {
            BaseNode oRigN = base.OriginNode;
            // The null-conditional together with == true makes a missing origin node count as
            // false instead of null.
            return oRigN?.BackwardTies.Where((BaseTie x) => x.IsEBS()).Any() == true;
        }

        /// <summary>
        /// EBS holes and non-EBS holes take different checks. If neither branch reports a misfire,
        /// the loading's own ContainsMisfire decides the result.
        /// </summary>
        public override bool ContainsMisfire()
        {
            if (ContainsEBS())
            {
                if (this.ContainsUnProgrammedEBS())
                {
                    return true;
                }
                // With any EBS blaster model other than BlastPad or BlastPadExtended, an EBS hole
                // is a misfire unless its origin node's lead-in is an SPEBSLeadin.
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.BlastPad && BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.BlastPadExtended && (base.OriginNode == null || base.OriginNode.Leadin == null || !(base.OriginNode.Leadin is SPEBSLeadin)))
                {
                    return true;
                }
            }
            else if (base.Loading.HasPyroDet() && !HasPyroSurface())
            {
                return true;
            }
            return base.Loading.ContainsMisfire();
        }

        public override void DeleteSelector(RMISSelector selector)
        {
            // Walks backwards, so if Delete removes the tie from _ForwardTies, the indices still
            // to be visited do not shift. Only SPTie entries whose Selector is this selector are
            // deleted.
            for (int tieIndex = _ForwardTies.Count - 1; tieIndex >= 0; tieIndex--)
            {
                if (_ForwardTies[tieIndex] is SPTie && ((_ForwardTies[tieIndex] as SPTie).Selector == selector))
                {
                    _ForwardTies[tieIndex].Delete(true);
                }
            }
            // The first pass only finds out whether any initiation point uses the selector. This
            // way an edit undo is recorded once, and only when something will change.
            bool usesSelector = false;
            foreach (InitiationPoint initPoint in base.Loading.InitPoints)
            {
                if (initPoint.Selector == selector)
                {
                    usesSelector = true;
                    break;
                }
            }
            if (usesSelector)
            {
                // The undo mark is taken before any initiation point is removed.
                BlastContext.Context.UndoManager.MarkForEditUndo(this);
                // Walks backwards through InitPoints for the same index-shift reason as the tie
                // loop.
                for (int initIndex = base.Loading.InitPoints.Count - 1; initIndex >= 0; initIndex--)
                {
                    InitiationPoint initiationPoint = base.Loading.InitPoints[initIndex];
                    if (initiationPoint.Selector == selector)
                    {
                        base.Loading.DeleteInitPt(initiationPoint);
                    }
                }
            }
        }

        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // A hole with no owner, or one that is not visible, draws nothing. If the owner is not
            // an IHoleVisibilityOwner, the manager is null and every gated element below is
            // skipped.
            if (base.Owner == null || !IsVisible())
            {
                return;
            }
            // The collar radius is 2.5 mm in display units. When screenPrint is 0 it is scaled by
            // 3.5, giving 8.75 mm.
            float collarRadius = GraphicsUnitConverter.Convert(2.5f, GraphicsUnit.Millimeter, GraphicsUnit.Display);
            if (screenPrint == 0f)
            {
                collarRadius *= 3.5f;
            }
            float gradeMarkSize = GraphicsUnitConverter.Convert(1.5f, GraphicsUnit.Millimeter, GraphicsUnit.Display);
            // This 10-on, 10-off dash pattern is shared by the design track and the dipped track.
            float[] pattern = new float[2] { 10f, 10f };
            SPHoleVisibility holeVisibilityMgr = (base.Owner as IHoleVisibilityOwner)?.HoleVisibilityMgr;
            Color color = viewport.CheckPrintColor(base.Layer.LayerColor);
            // A locked layer overrides the layer colour with red.
            if (base.Layer.Locked)
            {
                color = viewport.CheckPrintColor(Color.Red);
            }
            // An empty hole has a white collar. A loaded hole is green when its loading was edited
            // by hand and aqua otherwise.
            Color collarFill = Color.White;
            if (!base.Loading.IsHoleEmpty())
            {
                collarFill = (base.Loading.ManuallyEditted ? Color.Green : Color.Aqua);
            }
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
            {
                // The colour indicator is drawn first, so the collar ellipse is painted over its
                // centre.
                PrintRenderHoleColourCircle(gr, rect, viewport, screenPrint);
            }
            using Pen pen = new Pen(color);
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
            {
                Point point = viewport.WorldToRect(_Coords, rect);
                using Brush brush = new SolidBrush(viewport.CheckPrintColor(collarFill));
                // Width and height add one pixel so the ellipse is centred on the point, from X -
                // collarRadius to X + collarRadius inclusive.
                gr.FillEllipse(brush, (float)point.X - collarRadius, (float)point.Y - collarRadius, 2f * collarRadius + 1f, 2f * collarRadius + 1f);
                gr.DrawEllipse(pen, (float)point.X - collarRadius, (float)point.Y - collarRadius, 2f * collarRadius + 1f, 2f * collarRadius + 1f);
            }
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
            {
                using Pen gradePen = new Pen(viewport.CheckPrintColor(Color.Black));
                Point gradePoint = viewport.WorldToRect(base.GradePt, rect);
                // The grade point is marked with a plus sign whose arms reach gradeMarkSize (1.5
                // mm) either side of the point.
                gr.DrawLine(gradePen, (float)gradePoint.X - gradeMarkSize, gradePoint.Y, (float)gradePoint.X + gradeMarkSize, gradePoint.Y);
                gr.DrawLine(gradePen, gradePoint.X, (float)gradePoint.Y - gradeMarkSize, gradePoint.X, (float)gradePoint.Y + gradeMarkSize);
            }
            // The design track is drawn only when both the design collar and the design toe exist.
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && base.DesignCoords != null && base.DesignToe != null)
            {
                using Pen designTrackPen = new Pen(viewport.CheckPrintColor(Color.Black));
                designTrackPen.DashStyle = DashStyle.Custom;
                designTrackPen.DashPattern = pattern;
                gr.DrawLine(designTrackPen, viewport.WorldToRect(base.DesignCoords, rect), viewport.WorldToRect(base.DesignToe, rect));
            }
            // The dipped track runs from the actual collar to ToePt, and only once a measured
            // length is set.
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && base.MeasuredLength.HasValue)
            {
                using Pen dippedTrackPen = new Pen(viewport.CheckPrintColor(Color.Blue));
                dippedTrackPen.DashStyle = DashStyle.Custom;
                dippedTrackPen.DashPattern = pattern;
                gr.DrawLine(dippedTrackPen, viewport.WorldToRect(_Coords, rect), viewport.WorldToRect(base.ToePt, rect));
            }
            if (holeVisibilityMgr != null && base.Charges.Length != 0 && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                // Uses the layer's line weight when it is above 3, otherwise 2. For example,
                // weight 5 gives 5 and weight 3 gives 2. The same pen is recoloured for each deck.
                pen.Width = ((base.Layer.LineWeight > 3) ? ((float)base.Layer.LineWeight) : 2f);
                foreach (HoleLoadingDeck deck in base.Loading.Decks)
                {
                    pen.Color = viewport.CheckPrintColor(LoadingColourLookup.GetDeckColor(deck));
                    // Each deck is drawn as a line between the downhole points at its start and
                    // end depths.
                    T3DVector deckStartPoint = GetPointDownHole(deck.DeckStart);
                    T3DVector deckEndPoint = GetPointDownHole(deck.DeckEnd);
                    gr.DrawLine(pen, viewport.WorldToRect(deckStartPoint, rect), viewport.WorldToRect(deckEndPoint, rect));
                }
            }
            if (holeVisibilityMgr != null && base.Charges.Length != 0 && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))
            {
                using Pen actualChargePen = new Pen(viewport.CheckPrintColor(Color.Red), 2f);
                foreach (HoleLoadingDeck actualDeck in base.ActualLoading.Decks)
                {
                    // Non-explosive decks of the actual loading are skipped, so this red track
                    // shows only explosive intervals.
                    if (!actualDeck.IsNonExplosive)
                    {
                        T3DVector actualStartPoint = GetPointDownHole(actualDeck.DeckStart);
                        T3DVector actualEndPoint = GetPointDownHole(actualDeck.DeckEnd);
                        gr.DrawLine(actualChargePen, viewport.WorldToRect(actualStartPoint, rect), viewport.WorldToRect(actualEndPoint, rect));
                    }
                }
            }
            // The polyline starts at the collar, followed by every boretrack point. Requiring at
            // least one track point gives DrawLines the two or more points it needs.
            if (holeVisibilityMgr != null && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && HasBoretrakData() && _Boretrack.TrakPolyline.Count > 0)
            {
                using Pen deviationPen = new Pen(viewport.CheckPrintColor(Color.Blue), 2f);
                deviationPen.DashStyle = DashStyle.Solid;
                List<Point> list = new List<Point>();
                list.Add(viewport.WorldToRect(_Coords, rect));
                foreach (T3DVector item in (IEnumerable<T3DVector>)_Boretrack.TrakPolyline)
                {
                    list.Add(viewport.WorldToRect(item, rect));
                }
                gr.DrawLines(deviationPen, list.ToArray());
            }
            // Labels need both the layer's ShowLabels setting and a visibility manager.
            if (!_Layer.ShowLabels || holeVisibilityMgr == null)
            {
                return;
            }
            Color black = Color.Black;
            TextBlock leftTextBlock = GetLeftTextBlock(viewport.CheckPrintColor(black), Color.White, viewport.CheckPrintColor(Color.Blue), viewport.CheckPrintColor(Color.Purple), viewport.CheckPrintColor(Color.Red));
            TextBlock rightTextBlock = GetRightTextBlock(viewport.CheckPrintColor(black), Color.White, viewport.CheckPrintColor(Color.Blue));
            Point labelAnchor;
            // Labels hang from the grade point only when the collar is hidden and the grade point
            // is shown; otherwise they use the collar.
            if (!holeVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && holeVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
            {
                labelAnchor = viewport.WorldToRect(base.GradePt, rect);
            }
            else
            {
                labelAnchor = viewport.WorldToRect(base.Coords, rect);
            }
            // Offsets are in half-character units of the print font. For example, if "A" measures
            // 10 wide and TextXOffset is 3, xOffset = 10 × 3 / 2 = 15.
            SizeF sizeF = gr.MeasureString("A", viewport.TextPrintFont);
            int xOffset = Convert.ToInt32(sizeF.Width * Convert.ToSingle(holeVisibilityMgr.TextXOffset) / 2f);
            int yOffset = Convert.ToInt32(sizeF.Height * Convert.ToSingle(holeVisibilityMgr.TextYOffset) / 2f);
            leftTextBlock.PrintRender(gr, viewport, labelAnchor, xOffset, yOffset, holeVisibilityMgr.TextAngle, screenPrint);
            // The right block is given the negated X offset, so the two blocks sit on opposite
            // sides of the anchor at the same height.
            rightTextBlock.PrintRender(gr, viewport, labelAnchor, -xOffset, yOffset, holeVisibilityMgr.TextAngle, screenPrint);
        }

        /// <summary>
        /// Counts flags that are both set on the hole and enabled for display. _Flags indices 0 to
        /// 3 are paired with the blue, green, orange and red visibility types. It casts the owner
        /// without a null check.
        /// </summary>
        private int CountSegments()
        {
            SPHoleVisibility holeVisibilityMgr = (base.Owner as IHoleVisibilityOwner).HoleVisibilityMgr;
            int count = 0;
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagBlue) && _Flags[0])
            {
                count++;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagGreen) && _Flags[1])
            {
                count++;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagOrange) && _Flags[2])
            {
                count++;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagRed) && _Flags[3])
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Picks one indicator mode, tried in this order: generic flags, hole types, material
        /// types, EBS logging exceptions, loading state. The first enabled mode draws and returns;
        /// if none is enabled, nothing is drawn.
        /// </summary>
        private void PrintRenderHoleColourCircle(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            SPHoleVisibility holeVisibilityMgr = (base.Owner as IHoleVisibilityOwner).HoleVisibilityMgr;
            // Falls back to the context's blast when the owner is not an SPBlast.
            SPBlast blast = (base.Owner as SPBlast) ?? (BlastContext.Context as SPBlast);
            // The radius is HoleFlagsIndicatorSize × 2.5 × 50 when screenPrint is 0, or × 13
            // otherwise. For example, size 1 gives 125 or 32.5.
            double indicatorScale = blast.UserSettings.HoleFlagsIndicatorSize * 2.5;
            float flagRadius = (float)indicatorScale * 50f;
            if (screenPrint != 0f)
            {
                flagRadius = (float)indicatorScale * 13f;
            }
            int segmentCount = CountSegments();
            Point point = viewport.WorldToRect(_Coords, rect);
            RectangleF rectangleF = new RectangleF((float)point.X - flagRadius, (float)point.Y - flagRadius, 2f * flagRadius, 2f * flagRadius);
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseGeneric))
            {
                if (segmentCount == 0)
                {
                    return;
                }
                int segmentIndex = 0;
                for (int i = 0; i < _Flags.Length; i++)
                {
                    // The visibility type for flag i is the enum value 61 + i.
                    SPHoleVisibilityType flagType = (SPHoleVisibilityType)(61 + i);
                    if (!holeVisibilityMgr.IsVisible(flagType) || !_Flags[i])
                    {
                        continue;
                    }
                    // A single qualifying flag fills the whole circle instead of a 360-degree pie.
                    if (segmentCount == 1)
                    {
                        using Brush flagBrush = new SolidBrush(viewport.CheckPrintColor(holeVisibilityMgr.HoleColors[flagType]));
                        gr.FillEllipse(flagBrush, rectangleF);
                        break;
                    }
                    // Slices split the circle evenly in flag order. With 3 slices: starts at 0,
                    // 120 and 240 degrees, each sweeping 120. Rectangle.Truncate drops the
                    // fractional parts of the bounds for FillPie.
                    float startAngle = 360f * (float)segmentIndex / (float)segmentCount;
                    float sweepAngle = 360f / (float)segmentCount;
                    using (Brush sliceBrush = new SolidBrush(viewport.CheckPrintColor(holeVisibilityMgr.HoleColors[flagType])))
                    {
                        gr.FillPie(sliceBrush, Rectangle.Truncate(rectangleF), startAngle, sweepAngle);
                    }
                    segmentIndex++;
                }
                return;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseHoleTypes))
            {
                // The visibility type is the enum value 137 plus HoleType. The colour is drawn
                // only if that type is enabled.
                SPHoleVisibilityType holeTypeFlag = (SPHoleVisibilityType)(137 + base.HoleType);
                if (holeVisibilityMgr.IsVisible(holeTypeFlag))
                {
                    using Brush holeTypeBrush = new SolidBrush(viewport.CheckPrintColor(holeVisibilityMgr.HoleColors[holeTypeFlag]));
                    gr.FillEllipse(holeTypeBrush, rectangleF);
                }
                return;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseMaterialTypes))
            {
                // The visibility type is the enum value 162 plus MaterialType, handled the same
                // way as hole types.
                SPHoleVisibilityType materialTypeFlag = (SPHoleVisibilityType)(162 + base.MaterialType);
                if (holeVisibilityMgr.IsVisible(materialTypeFlag))
                {
                    using Brush materialTypeBrush = new SolidBrush(viewport.CheckPrintColor(holeVisibilityMgr.HoleColors[materialTypeFlag]));
                    gr.FillEllipse(materialTypeBrush, rectangleF);
                }
                return;
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseEbsExceptions))
            {
                // Triangle centred on the origin with vertices on a circle of radius flagRadius; 0.87
                // and 0.5 approximate cos and sin of 30 degrees.
                PointF[] points = new PointF[3]
                {
                    new PointF
                    {
                        X = 0f,
                        Y = 0f - flagRadius
                    },
                    new PointF
                    {
                        X = flagRadius * 0.87f,
                        Y = flagRadius * 0.5f
                    },
                    new PointF
                    {
                        X = (0f - flagRadius) * 0.87f,
                        Y = flagRadius * 0.5f
                    }
                };
                // Keeps the original transform. Each triangle after the first resets to it,
                // translates to the hole, then rotates. The finally block restores the transform
                // even if drawing throws.
                Matrix transform = gr.Transform;
                try
                {
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExBlockedHole) && (base.LoggingException & EBSLoggingException.BlockedHole) != EBSLoggingException.NoLoggingException)
                    {
                        // The first triangle needs no reset, because the transform has not yet
                        // been changed.
                        gr.TranslateTransform(point.X, point.Y);
                        gr.FillPolygon(Brushes.Purple, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExExtraDet) && (base.LoggingException & EBSLoggingException.ExtraDetonator) != EBSLoggingException.NoLoggingException)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        // Prepend applies the rotation in local coordinates before the
                        // translation, so the triangle turns about the hole centre. Each exception
                        // adds 20 degrees, so overlapping triangles stay distinguishable.
                        gr.RotateTransform(20f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.Green, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExExtraHole) && (base.LoggingException & EBSLoggingException.ExtraHole) != EBSLoggingException.NoLoggingException)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        gr.RotateTransform(40f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.DarkGreen, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExMissingDet) && (base.LoggingException & EBSLoggingException.MissingDetonator) != 0)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        gr.RotateTransform(60f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.Orange, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExNoLog) && (base.LoggingException & EBSLoggingException.NoLog) != EBSLoggingException.NoLoggingException)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        gr.RotateTransform(80f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.Red, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExNotDrilled) && (base.LoggingException & EBSLoggingException.NotDrilled) != EBSLoggingException.NoLoggingException)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        gr.RotateTransform(100f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.Blue, points);
                    }
                    if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExDeleted) && (base.LoggingException & EBSLoggingException.Deleted) != EBSLoggingException.NoLoggingException)
                    {
                        gr.Transform = transform;
                        gr.TranslateTransform(point.X, point.Y);
                        gr.RotateTransform(120f, MatrixOrder.Prepend);
                        gr.FillPolygon(Brushes.Red, points);
                    }
                }
                finally
                {
                    gr.Transform = transform;
                }
                return;
            }
            // Loading-state mode is the last one tried; without it nothing is drawn.
            if (!holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseLoadingState))
            {
                return;
            }
            // Colours are collected in the fixed index order 0 to 7 of LoadingStateFlagColors.
            // DrawPie receives the count and the colours together.
            List<Color> list = new List<Color>();
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateDesigned) && LoadingStateDesigned)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[0]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateDrilled) && LoadingStateDrilled)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[1]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateMeasured) && LoadingStateMeasured)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[2]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded) && LoadingStatePartiallyLoaded)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[3]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateLoaded) && LoadingStateLoaded)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[4]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateStemmed) && LoadingStateStemmed)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[5]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateNotDrilled) && LoadingStateNotDrilled)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[6]);
            }
            if (holeVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateAbandoned) && LoadingStateAbandoned)
            {
                list.Add(SPHoleVisibility.LoadingStateFlagColors[7]);
            }
            GDIGraphicsUtils.DrawPie(gr, point, flagRadius, list.Count, list.ToArray());
        }

        /// <summary>
        /// Each LoadingState property forwards to a HoleState property. Measured reads
        /// HoleStateIsDipped.
        /// </summary>
        public bool LoadingStateDesigned => HoleStateIsDesigned;

        public bool LoadingStateDrilled => HoleStateIsDrilled;

        public bool LoadingStateMeasured => HoleStateIsDipped;

        public bool LoadingStatePartiallyLoaded => HoleStateIsPartiallyLoaded;

        public bool LoadingStateLoaded => HoleStateIsFullyLoaded;

        public bool LoadingStateStemmed => HoleStateIsStemmed;

        public bool LoadingStateNotDrilled => HoleStateIsNotDrilled;

        public bool LoadingStateAbandoned => HoleStateIsAbandoned;

        /// <summary>
        /// Indices 0 to 7 follow the same order as LoadingStateFlagColors in
        /// PrintRenderHoleColourCircle. Any other index returns false.
        /// </summary>
        public bool LoadingStateByIndex(int i) => i switch
        {
            0 => LoadingStateDesigned,
            1 => LoadingStateDrilled,
            2 => LoadingStateMeasured,
            3 => LoadingStatePartiallyLoaded,
            4 => LoadingStateLoaded,
            5 => LoadingStateStemmed,
            6 => LoadingStateNotDrilled,
            7 => LoadingStateAbandoned,
            _ => false,
        };

        public override void BeforePaste()
        {
            base.BeforePaste();
            // The identifier is cleared before pasting, so AfterPaste can give the copy a new one.
            _Guid = Guid.Empty;
        }

        public override void AfterPaste()
        {
            base.AfterPaste();
            // A new Guid is made only if the identifier is still empty after the base paste step.
            if (_Guid == Guid.Empty)
            {
                _Guid = Guid.NewGuid();
            }
            // The Cosmos identifier is cleared, so the pasted hole does not carry the copied
            // value.
            _CosmosGuid = null;
        }

        /// <summary>
        /// Reapplies the loading rules to base.Loading in place. Initiator times are saved
        /// beforehand and restored afterwards, so the rule pass does not discard them. Unassigned
        /// times and Golddets are then refreshed.
        /// </summary>
        public void AfterDeckEdit()
        {
            SaveInitiatorTimes();
            BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(base.Loading, this, false, true, out var _, out var _);
            RestoreInitiatorTimes();
            SetUnassignedTimes();
            UpdateGolddetsAfterEdit(true);
        }

        /// <summary>
        /// Abandoned and undrilled holes are emptied. When the ReapplyRule setting is off, manual
        /// loadings are rebuilt from the template, and other loadings only get their backfill
        /// reset. When it is on, rules rewrite the loading unless it holds logged detonators.
        /// </summary>
        public override void ReapplyRules(bool applyToEmpty, bool overwriteManual)
        {
            if (IsAbandoned || NotDrilled)
            {
                base.Loading.EmptyHole();
                return;
            }
            if (!BlastContext.Context.SPDesignData.ReapplyRule)
            {
                if (base.Loading.ManuallyEditted)
                {
                    ApplyManualLoadingRule(overwriteManual);
                    RuleApplied();
                    return;
                }
                AddBackFill(base.Backfill);
                // Rules run on a clone, so base.Loading keeps its decks. The clone only shows
                // whether the rules would change it, which triggers HoleDataUpdated.
                HoleLoading holeLoading = (HoleLoading)base.Loading.Clone();
                if (BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(holeLoading, this, true, true, out var _, out var _) && !base.Loading.IsSame(holeLoading))
                {
                    HoleDataUpdated();
                }
                return;
            }
            // An empty loading is left alone unless applyToEmpty is set.
            if (!BlastContext.Context.SPDesignData.ReapplyRule || (base.Loading.IsEmpty && !applyToEmpty))
            {
                return;
            }
            // A loading with logged detonators keeps its decks; only its backfill deck is
            // adjusted.
            if (!base.Loading.ContainsLoggedDets())
            {
                if (base.Loading.ManuallyEditted)
                {
                    ApplyManualLoadingRule(overwriteManual);
                }
                else
                {
                    SaveInitiatorTimes();
                    if (BlastContext.Context.SPDesignData.LoadingRules.ApplyRules(base.Loading, this, true, true, out var _, out var _))
                    {
                        // After a successful rule pass, the template is emptied and the loading is
                        // validated. When backfill is used, backfill beyond the hole type's
                        // tolerance is removed.
                        base.LoadingTemplate.EmptyHole();
                        CheckForValidLoadingElseClear(true);
                        if (base.UseBackfill)
                        {
                            base.Loading.RemoveExcessBackfill(BlastContext.Context.SPDesignData.GetBackfillTolerance(base.HoleType));
                        }
                    }
                    RestoreInitiatorTimes();
                    SetUnassignedTimes();
                    UpdateGolddetsAfterEdit(true);
                }
                // In-hole timing is recalculated after both the manual branch and the rule branch.
                CalcInholeTiming();
            }
            else
            {
                AddBackFill(base.Backfill);
            }
        }

        /// <summary>
        /// Copies the loading template into base.Loading and then fits it to the hole length. It
        /// does nothing when there is no template or the template is empty.
        /// </summary>
        private void ApplyManualLoadingRule(bool overwriteManual)
        {
            if (base.LoadingTemplate == null || base.LoadingTemplate.IsEmpty)
            {
                return;
            }
            SaveInitiatorTimes();
            base.Loading.AssignData(base.LoadingTemplate);
            if (overwriteManual)
            {
                // When overwriteManual is set, EBS programming is cleared from the copied loading.
                base.Loading.UnProgramEBS();
            }
            RestoreInitiatorTimes();
            SetUnassignedTimes();
            base.Loading.LoadingType = HoleLoadingType.ManualStrict;
            base.Loading.Diameter = base.Diameter;
            base.Loading.SetManualLoading(false);
            UpdateGolddetsAfterEdit(true);
            // The hole and template lengths are compared with a 0.001 tolerance. With a template
            // of 10, a hole of 9.5 is truncated, and a hole of 12 is extended to 12. A difference
            // within ±0.001 changes nothing.
            if (Length < base.LoadingTemplate.Length - 0.001)
            {
                // Truncation gets its own save and restore of initiator times and Golddets update,
                // like the template copy. Zero-length decks are removed afterwards.
                SaveInitiatorTimes();
                base.Loading.TruncateWithoutDelete(Length);
                RestoreInitiatorTimes();
                SetUnassignedTimes();
                UpdateGolddetsAfterEdit(true);
                base.Loading.DeleteZeroDecks();
            }
            else if (!(Length < base.LoadingTemplate.Length + 0.001))
            {
                base.Loading.Length = Length;
                // Extra length becomes backfill only when backfill is used and the excess is above
                // tolerance. In the example, 12 − 10 = 2.
                if (base.UseBackfill && Length - base.LoadingTemplate.Length > GetBackfillTol())
                {
                    AddBackFill(Length - base.LoadingTemplate.Length);
                }
            }
        }

        public override void AfterLengthChange(bool applyToEmpty = true, bool applyToManual = true)
        {
            // Water depth and wet sides are cleared when the water lies at or within 0.01 of the
            // new length's bottom. For example, length 8 with water 7.995 is cleared.
            if (base.DepthToWater.HasValue && base.DepthToWater.Value > base.Length - 0.01)
            {
                base.DepthToWater = null;
                base.WetSides = null;
            }
            // applyToManual is passed on as ReapplyRules' overwriteManual argument.
            ReapplyRules(applyToEmpty, applyToManual);
            CalcInholeTiming();
        }

        private void SpecialManualLoadedBackFillRule()
        {
            // Resets the backfill deck to base.Backfill only for hand-edited loadings that use
            // backfill.
            if (base.Loading.ManuallyEditted && base.UseBackfill)
            {
                AddBackFill(base.Backfill);
            }
        }

        /// <summary>
        /// Sets or creates the final backfill deck. The length is clamped to 0 when negative or
        /// below tolerance. For example, with tolerance 0.3, a length of 0.2 becomes 0: an existing
        /// backfill deck shrinks to zero, and no new deck is added.
        /// </summary>
        private void AddBackFill(double alen)
        {
            if (alen < 0.0)
            {
                alen = 0.0;
            }
            if (alen < GetBackfillTol())
            {
                alen = 0.0;
            }
            // The template name is saved and written back, so the deck edits leave TemplateName as
            // it was.
            string templateName = base.Loading.TemplateName;
            HoleLoadingDeck holeLoadingDeck;
            // Reads the last deck, so the loading must have at least one deck. An existing
            // backfill stemming deck is resized even to zero length.
            if (base.Loading.Decks[base.Loading.NumDecks - 1].IsStemming && base.Loading.Decks[base.Loading.NumDecks - 1].DeckType == HoleDeckType.BackFill)
            {
                holeLoadingDeck = base.Loading.Decks[base.Loading.NumDecks - 1];
                holeLoadingDeck.Length = alen;
            }
            else if (alen > 0.0)
            {
                holeLoadingDeck = base.Loading.AddDeck(base.Loading.NumDecks, HoleDeckType.BackFill);
                // When a backfill resource ID is configured, the new deck uses that resource if
                // Resources holds it. Otherwise it uses the generic GRID_BACKFILL resource.
                if (BlastContext.Context.BaseDesignData.BackfillRID != "")
                {
                    ExplResource value = null;
                    if (BlastContext.Context.Resources.ContainsGRID(BlastContext.Context.BaseDesignData.BackfillRID))
                    {
                        value = (ExplResource)BlastContext.Context.Resources.GetResource(BlastContext.Context.BaseDesignData.BackfillRID);
                    }
                    else
                    {
                        value = (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_BACKFILL);
                    }
                    holeLoadingDeck.Explosive = value;
                }
                holeLoadingDeck.Length = alen;
            }
            base.Loading.TemplateName = templateName;
            // Deck positions are recomputed because a deck's length may have changed.
            base.Loading.UpdatePositions();
        }

        /// <summary>
        /// Finds the deepest charge, the highest index, in the given horizon, then counts upwards
        /// from it: charge 1 is that deepest charge. With horizons [1,1,2,2], horizon 2 and charge
        /// 2, the charge used is index 2.
        /// </summary>
        public T3DVector GetEncoderPathPosition(int horizon, int charge)
        {
            double length = 0.0;
            if (charge == 0)
            {
                // A charge number of 0 is treated as 1.
                charge = 1;
            }
            int deepestIndex = -1;
            for (int i = base.Charges.Length - 1; i >= 0; i--)
            {
                if (base.Charges[i].Horizon == horizon)
                {
                    deepestIndex = i;
                    break;
                }
            }
            // If no charge matches, or the count runs past index 0, length stays 0 and the collar
            // point is returned.
            if (deepestIndex > -1 && deepestIndex - charge + 1 >= 0)
            {
                length = base.Charges[deepestIndex - charge + 1].MidLocation * Length;
            }
            return GetPointDownHole(length, false);
        }

        /// <summary>
        /// Creates a hole on layer ID 2 and gives it the next hole ID, advancing the counter by
        /// one. The hole is added to the owner before drilling, then marked for undo once drilling
        /// is finished.
        /// </summary>
        public static SPHole AddHole(IEntityOwner owner, T3DVector location, HoleDesignData holeData, Guid guid, bool useRL)
        {
            SPHole hole = new SPHole(location, holeData, guid);
            hole.Layer = owner.LayerManager.LayerByID(2);
            hole.HoleID = BlastContext.Context.SPDesignData.NextHoleID;
            BlastContext.Context.SPDesignData.NextHoleID = ChangeHoleIDHole(BlastContext.Context.SPDesignData.NextHoleID, 1);
            if (SPFeatures.AdvDrilling && useRL)
            {
                hole.Coords.Z = holeData.RL;
            }
            owner.AddEntity(hole, false);
            if (hole.DrillMethod != DrillingMethodType.DrillToRL)
            {
                // Math.Cos takes radians, and a missing subdrill counts as 0. For example, Z 100,
                // angle 0, length 12 and subdrill 1 give grade RL 89. Min keeps the grade at or
                // below the collar.
                hole.DesignGradeRL = Math.Min(hole.Coords.Z, hole.Coords.Z - Math.Cos(hole.DesignAngle.Value) * (hole.DesignLength.Value - (hole.DesignSubDrill ?? 0.0)));
            }
            // When the hole both maintains track and drills from bench, it is drilled twice: first
            // with both options off, then with both restored.
            if (holeData.MaintainTrack && holeData.DrillFromBench)
            {
                hole.DrillFromBench = false;
                hole.MaintainTrack = false;
                hole.DrillHole();
                hole.DrillFromBench = true;
                hole.MaintainTrack = true;
                hole.DrillHole();
            }
            else
            {
                hole.DrillHole();
            }
            // Invalidation and the add-undo mark come after drilling, so they see the finished
            // hole.
            hole.Invalidate(UndoOperation.UndoOperationType.Add);
            owner.UndoManager.MarkForAddUndo(hole);
            return hole;
        }
    }
}
