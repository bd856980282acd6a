/*
 * Draws one blast hole's tracks and charge markers onto a printed view, plus helpers that draw
 * toes, bitmaps, circles and pie markers at world positions. PrintHoleTrack first drops holes that
 * are not owned by an SPBlast, are hidden, or are abandoned or not drilled while those are
 * switched off. It then draws each layer that the blast's visibility manager enables: grade cross,
 * design track, deviation polyline, dipped track, drilled track, and then either strata sections
 * or charge decks. Each shape is built in world coordinates and mapped into the target rectangle
 * through the viewport's WorldToRect, so later draws paint over earlier ones.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Serialization;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
    public partial class SPExceptionViewObj : EVBaseViewObject
    {
        public static int LEGEND_LINE_HEIGHT = 15;

        private static readonly int HOLE_RADIUS = 3;
        private static readonly int COLLAR_INDICATOR_ALPHA = 205;
        
        
        /// <summary>
        /// Each row is an (x, y) offset pair. The ellipse and pie helpers scale every row by the
        /// radius and add it to the centre at the centre's Z, and the resulting points form the
        /// outline polygon.
        /// </summary>
        private static readonly float[,] SmoothCircleData = new float[,]
            {{ 0.0f, 1.0f }, { 0.3247f, 0.9458f }, {0.6142f, 0.7891f},  {0.8372f,  0.5469f},  {0.9694f,  0.2455f},
                {0.9966f, -0.0826f},  {0.9158f, -0.4017f},  {0.7357f, -0.6773f},  {0.4759f, -0.8795f},  {0.1646f, -0.9864f},
                {-0.1646f, -0.9864f},  {-0.4759f, -0.8795f},  {-0.7357f, -0.6773f},  {-0.9158f, -0.4017f},  {-0.9966f, -0.0826f},
                {-0.9694f,  0.2455f}, {-0.8372f,  0.5469f}, {-0.6142f,  0.7891f}, {-0.3247f,  0.9458f} };
        
        /// <summary>
        ///     These are bit-wise flags so combinations are allowed.
        /// </summary>
        [Flags]
        public enum DrawElements
        {
            /// <summary>
            ///     No flags set, will print nothing.
            /// </summary>
            None = 0,
            /// <summary>
            /// With no explicit value, Collar takes 1, the value after None. That gives each of the
            /// five elements its own bit alongside 2, 4, 8 and 16, and All is those five bits
            /// combined.
            /// </summary>
            Collar,
            Track = 2,
            Indicator = 4,
            /// <summary>
            ///     Just the drill toe.
            /// </summary>
            Toe = 8,
            Label = 16,
            /// <summary>
            ///     Includes every thing.
            /// </summary>
            All = 0x1F,
        }
        
        public enum TrendLine
        {
            None = 0,
            Up = 1,
            Level = 2,
            Down = 3
        }

        #region Print operations
        /// <summary>
        /// Takes its blast from the hole's owner and tests each layer separately against
        /// blast.HoleVisibilityMgr, so any mix of layers can appear. mode picks between strata
        /// sections and charge decks for the final layer; submode is not read here.
        /// </summary>
        private static void PrintHoleTrack(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPHole _Hole,
            SPHoleException mode, int submode,  bool _ShowAbandoned, bool _ShowNotDrilled, string _StrataName, bool showPotentialMisfire)
        {

            if (!(_Hole.Owner is SPBlast blast))
                return;

            if (!_Hole.IsVisible())
            {
                return;
            }

            // && binds tighter than ||, so either case alone is enough to skip the hole: abandoned
            // while abandoned holes are hidden, or not drilled while undrilled holes are hidden.
            if (_Hole.IsAbandoned && !_ShowAbandoned || _Hole.NotDrilled && !_ShowNotDrilled)
                return;

            var layerColor = viewport.CheckPrintColor(_Hole.Layer.LayerColor);
            var penColor = layerColor;

            T3DVector designCoords = _Hole.DesignCoords ?? _Hole.Coords;
            T3DVector actualCoords = _Hole.Coords;
            
            // Draws a 20-pixel cross centred on the grade point. It needs both the GradePoint
            // visibility and the AdvDrilling feature.
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) &&
                SPFeatures.AdvDrilling)
            {
                var gradePoint = viewport.WorldToRect(_Hole.GradePt, rect);
                gr.DrawLine(Pens.Black, new Point(gradePoint.X + 10, gradePoint.Y),
                    new Point(gradePoint.X - 10, gradePoint.Y));
                gr.DrawLine(Pens.Black, new Point(gradePoint.X, gradePoint.Y + 10),
                    new Point(gradePoint.X, gradePoint.Y - 10));
            }
            
            
            
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && _Hole.DesignCoords != null && _Hole.DesignToe != null)
            {
                // The dotted design line is shown when BestTrack is visible, or when the hole has
                // neither a measured nor a drilled length, so there is no other track to stand in
                // for it.
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack) ||!(_Hole.MeasuredLength.HasValue || _Hole.DrilledLength.HasValue))
                {
                    using (var pen = actualCoords != null ? new Pen(Color.Gray, 2) : new Pen(Color.DarkGray, 2))
                    {
                        pen.DashStyle = DashStyle.Dot;
                        gr.DrawLine(pen,
                            viewport.WorldToRect(_Hole.DesignCoords, rect),
                            viewport.WorldToRect(_Hole.DesignToe, rect));
                    }
                }
            }
            
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData())
            {
                using (var pen = new Pen(Color.Blue, 2))
                {
                    var points = new List<PointF>();
                    points.Add(viewport.WorldToRect(_Hole.Coords, rect));
                    // The polyline starts at the collar and then follows the boretrak points in
                    // order, so the first segment joins the collar to the first recorded point.
                    foreach (var pt in _Hole.Boretrack.TrakPolyline)
                    {
                        points.Add(viewport.WorldToRect(pt, rect));
                    }
                    gr.DrawLines(pen, points.ToArray());
                }
            }
            
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack))
            {
                if (_Hole.MeasuredLength.HasValue)
                {
                    using (var pen = new Pen(Color.Blue, 2))
                    {
                        pen.DashStyle = DashStyle.DashDot;
                        // Dipped track: a straight dash-dot line from collar to toe point with a
                        // toe dot. It is drawn only once a measured length exists.
                        gr.DrawLine(pen, viewport.WorldToRect(_Hole.Coords, rect), viewport.WorldToRect(_Hole.ToePt, rect));
                        PrintToe(gr, rect, viewport, _Hole.ToePt);
                    }
                }
            }

            var drilledState = _Hole.LoadingTracking.GetAsDrilledState();
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && drilledState != null)
            {
                if (drilledState.DrilledLength.HasValue)
                {
                    using (var pen = new Pen(Color.Red, 2))
                    {
                        pen.DashStyle = DashStyle.Dash;
                        // Angle and Bearing go straight into Math.Sin and Math.Cos, so they are
                        // radians. Angle is taken from vertical and bearing is taken from +Y
                        // towards +X. h is the horizontal reach and Z drops by the vertical part.
                        // Example: length 10 at angle 0 puts the end 10 straight below the collar.
                        // At angle π/2, h is 10 and Z stays the same.
                        var h = drilledState.DrilledLength.Value * Math.Sin(drilledState.Angle);
                        var drilledTrack = new T3DVector(drilledState.Coords.X + h * Math.Sin(drilledState.Bearing),
                            drilledState.Coords.Y + h * Math.Cos(drilledState.Bearing),
                            drilledState.Coords.Z - drilledState.DrilledLength.Value * Math.Cos(drilledState.Angle));

                        gr.DrawLine(pen, viewport.WorldToRect(drilledState.Coords, rect), viewport.WorldToRect(drilledTrack, rect));
                    }
                }
            }

            // Default horizon mask used for deck filtering. It is replaced by the blast's own mask
            // only when strata timing is enabled in the design data and the StrataBlasting feature
            // is on.
            var horizonMask = 0x1FFFFFF;
            if (blast != null && blast.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting)
            {
                horizonMask = blast.HorizonCalculationMask;
            }

            if (mode == SPHoleException.StrataDefinition)
            {

                // In strata mode, each MWD section for the named stratum becomes an 8-pixel band
                // along the hole. When HoleDeviation is visible, GetPointDownHole is asked to
                // follow the deviated path, so the bands line up with the deviation polyline.
                var sections = blast.RockStrataDefinition.GetMWDSections(_Hole, _StrataName);
                var showDeviana = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);

                foreach (var section in sections)
                {
                    if (!section._Color.IsEmpty)
                    {
                        // Sections starting at or past the hole length are skipped, and the end is
                        // clamped to the length. Example: a hole 12 long with a section from 10 to
                        // 15 gets a band from 10 to 12.
                        if (section._Start < _Hole.Length)
                        {
                            using (Pen pen = new Pen(viewport.CheckPrintColor(section._Color), 8))
                            {
    
                                gr.DrawLine(pen, 
                                    viewport.WorldToRect(_Hole.GetPointDownHole(section._Start, showDeviana), rect),
                                    viewport.WorldToRect(_Hole.GetPointDownHole(Math.Min(_Hole.Length, section._End), showDeviana), rect));
                            }
                        }
                    }
                }
            }
            else {

                if (!_Hole.Loading.IsEmpty && blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
                {
                    var showDeviana = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);

                    foreach (var deck in _Hole.Loading.Decks)
                    {

                        // Each deck's horizon comes from the depth where the deck starts. The deck
                        // is skipped when that horizon's bit is not in horizonMask.
                        var horizon = _Hole.DepthToHorizon(deck.DeckStart);
                        var showDeck = (horizonMask & SPBlast.GetHorizonMask(horizon)) != 0;
                        if (!showDeck)
                        {
                            continue;
                        }

                        // Designed decks are 4-pixel lines coloured per deck by
                        // LoadingColourLookup.
                        using (Pen pen = new Pen(LoadingColourLookup.GetDeckColor(deck), 4))
                        {
                            var start = viewport.WorldToRect(_Hole.GetPointDownHole(deck.DeckStart, showDeviana), rect);
                            var end = viewport.WorldToRect(_Hole.GetPointDownHole(deck.DeckEnd, showDeviana), rect);
                            gr.DrawLine(pen, start, end);
                        }
                    }
                }

                // Print actual charge track
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))
                {
                    var showDeviana =  blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);

                    using (Pen pen = new Pen(Color.Red, 4))
                    {
                        // Actual loading is drawn in solid red over the designed decks, leaving
                        // out non-explosive decks. It is drawn even when the designed loading is
                        // empty.
                        foreach (var deck in _Hole.ActualLoading.Decks.Where(x => !x.IsNonExplosive))
                        {
                            var start = viewport.WorldToRect(_Hole.GetPointDownHole(deck.DeckStart, showDeviana), rect);
                            var end = viewport.WorldToRect(_Hole.GetPointDownHole(deck.DeckEnd, showDeviana), rect);
                            gr.DrawLine(pen, start, end);
                        }
                    }
                }
            }
        }
        
        private static void PrintToe(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector p)
        {
            var ptToe = viewport.WorldToRect(p, rect);
            // A 9x9 box starting 4 pixels up and left puts the mapped toe point at its centre
            // pixel.
            gr.FillEllipse(Brushes.Black, new Rectangle(ptToe.X - 4, ptToe.Y - 4, 9, 9));
        }
        
        private static void PrintBitmap3D(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector coords, float radius, int index)
        {
            // Builds a square in the horizontal plane at coords, facing the view, and draws the
            // state bitmap indexed by index onto it.
            var viewportGL = viewport as EVOpenGLControl;
            
            var upVector = viewportGL.UpVector;
            var rightVector = T3DVector.CrossProduct(viewportGL.UpVector, viewportGL.EyeVector);
            // When the up vector is within 0.01 of pure Z, its X/Y parts are near zero and
            // normalising them would fail. The world X and Y axes are used instead. Otherwise the
            // right and up vectors are flattened onto the XY plane and normalised.
            var planarRightward = Math.Abs(1 - upVector.Z) < 0.01 ? T3DVector.XUnitVector : new T3DVector(rightVector.X, rightVector.Y, 0).Normalized();
            var planarUpward = Math.Abs(1 - upVector.Z) < 0.01 ? T3DVector.YUnitVector : new T3DVector(upVector.X, upVector.Y, 0).Normalized();
            planarRightward = (double) radius * planarRightward;
            planarUpward = (double) radius * planarUpward;
            
            var bitmap = SPHoleBitmaps._StateBitmaps[index];
            // DrawImage with three points maps the image's upper-left, upper-right and lower-left
            // corners onto them. Each side spans 2 × radius in world units.
            var destPoints = new PointF[]
            {
                    viewport.WorldToRect(coords - planarRightward + planarUpward, rect),
                    viewport.WorldToRect(coords + planarRightward + planarUpward, rect),
                    viewport.WorldToRect(coords - planarRightward - planarUpward, rect)
            };
            gr.DrawImage(bitmap, destPoints);
        }

        private static void PrintFilledEllipse(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector coords, float radius, Color fillColor, Color outlineColor)
        {
            // Builds the outline from the shared table at the centre's height, then fills and
            // outlines it. A colour equal to Color.Transparent skips that pass.
            var pts = new T3DVector[SmoothCircleData.GetLength(0)];
            for (int i = 0; i < SmoothCircleData.GetLength(0); i++)
            {
                pts[i] = new T3DVector(coords.X + SmoothCircleData[i, 0] * radius, coords.Y + SmoothCircleData[i, 1] * radius, coords.Z);
            }
            if (fillColor != Color.Transparent)
            {
                using (Brush brush = new SolidBrush(viewport.CheckPrintColor(fillColor)))
                {   
                    gr.FillPolygon(brush, pts.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                }
            }
            if (outlineColor != Color.Transparent)
            {
                using (Pen pen = new Pen(viewport.CheckPrintColor(outlineColor)))
                {   
                    gr.DrawPolygon(pen, pts.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                }
            }
        }
        
        private static void PrintFilledPie(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector coords, float radius, Color[] fillColors, Color outlineColor)
        {
            double incr = 0.017453292519943295 * 10;
            // Adding ZRotateAngle turns the slices with the view's rotation about Z. The extra π
            // moves the first slice round by half a turn.
            double angleOffset = Math.PI + (viewport as EVOpenGLControl).ZRotateAngle;
            var fillColorCount = fillColors.Length;
            for (int colorIndex = 0; colorIndex < fillColorCount; colorIndex++)
            {
                var fillColor = fillColors[colorIndex];
                if (fillColor == Color.Transparent) continue;
                
                // Slice colorIndex covers an equal share of the circle. With 3 colours, each arc
                // is 2π/3 and slice 1 starts at 2π/3.
                double st = (2 * Math.PI * (double) colorIndex / (double) fillColorCount);
                double arc = 2 * Math.PI / (double) fillColorCount;
                List<PointF> pts = new List<PointF>();
                // Points step along the arc by incr. The exact arc end is then added so the slice
                // meets its neighbour, and the centre closes the wedge. A transparent colour
                // leaves its slice as a gap.
                for (double a = st; a < st + arc; a += incr)
                {
                    pts.Add(viewport.WorldToRect(new T3DVector(coords.X + (float) Math.Cos(a - angleOffset) * radius, coords.Y + (float) Math.Sin(a - angleOffset) * radius, coords.Z), rect));
                }
                pts.Add(viewport.WorldToRect(new T3DVector(coords.X + (float) Math.Cos(st + arc - angleOffset) * radius, coords.Y + (float) Math.Sin(st + arc - angleOffset) * radius, coords.Z), rect));
                pts.Add(viewport.WorldToRect(coords, rect));
                using (Brush brush = new SolidBrush(viewport.CheckPrintColor(fillColor)))
                {   
                    gr.FillPolygon(brush, pts.ToArray());
                }
            }
            if (outlineColor != Color.Transparent)
            {
                // The outline uses the shared circle table rather than the slice arcs, so it is
                // the same shape as the ellipse outline whatever the number of colours.
                var pts = new PointF[SmoothCircleData.GetLength(0)];
                for (int i = 0; i < SmoothCircleData.GetLength(0); i++)
                {
                    pts[i] = viewport.WorldToRect(new T3DVector(coords.X + SmoothCircleData[i, 0] * radius, coords.Y + SmoothCircleData[i, 1] * radius, coords.Z), rect);
                }
                using (Pen pen = new Pen(viewport.CheckPrintColor(outlineColor)))
                {   
                    gr.DrawPolygon(pen, pts);
                }
            }
        }
        #endregion


        /// <summary>
        /// Passes the code x to the hole's GetLoadingExceptionColor and returns its colour.
        /// </summary>
        private Color GetExceptionColor(int x)
        {
            return _Hole.GetLoadingExceptionColor(x);
        }
    }
}
