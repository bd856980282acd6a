/*
 * Draws loading ranges as stacked coloured deck bands with markers, and builds the mouse handles
 * used to drag range ends and depth variation points. Each SERangeViewObj creates one
 * SEVariationPtViewObj per deck variation of its range. Its Draw fills a band for each deck
 * between consecutive variation points, then draws the markers of the inner points and its grade
 * markers. GetHandles turns the same depths into handles whose MinPosition and MaxPosition bound
 * the allowed X span. Every position is canvas.LeftPt plus depth times XScale, so
 * GraphicsResources.Setup must already have run. The selected range, point and depth passed to
 * Draw let the item being dragged be drawn at its live depth.
 */
using Galmevo.CommonDesign.Classes;
using QuateLio;
using System;
using System.Drawing;

namespace Galmevo.CommonDesign.Controls
{
    /// <summary>
    /// Base for drawable items; drawing and mouse handling do nothing unless a subclass overrides
    /// them.
    /// </summary>
    public class SEBaseViewObj
    {
        public SEBaseViewObj()
        {

        }

        public virtual void Draw(GraphicsResources canvas, int selectedRange, int selectedPoint, float selectedDepth)
        {

        }

        public virtual void OnMouseMove(GraphicsResources canvas, int id, PointF position)
        {

        }
    }

    /// <summary>
    /// Represents a single loading range, from a LoadingScheme
    /// </summary>
    public class SERangeViewObj : SEBaseViewObj
    {
        /// <summary>
        /// One entry per DeckVariations item, in the same order; the first and last only shape the
        /// band edges and get no marker or handle.
        /// </summary>
        private System.Collections.Generic.List<SEVariationPtViewObj> VariationPts = new System.Collections.Generic.List<SEVariationPtViewObj>();

        public LoadingSchemeRange Range;

        /// <summary>
        /// Pixel bounds for dragging the range end; -1 in either value suppresses that handle in
        /// GetHandles.
        /// </summary>
        public double MinDepth;
        public double MaxDepth;
        private SchemeAlternative Scheme;

        public int Index;

        public SERangeViewObj(SchemeAlternative scheme, LoadingSchemeRange range, double min, double max, int inx)
        {
            Range = range;
            Scheme = scheme;

            for (int i=0; i<Range.DeckVariations.Count; i++)
            {
                SEVariationPtViewObj vp = new SEVariationPtViewObj(Range, i, inx);
                VariationPts.Add(vp);
            }

            MinDepth = min;
            MaxDepth = max;
            Index = inx;
        }

        public override void Draw(GraphicsResources canvas, int selectedRange, int selectedPoint, float selectedDepth)
        {
            

            
            // With N variation points there are N-1 segments, each filled deck by deck; fewer than
            // two points draw no bands.
            for (int pt = 0; pt < VariationPts.Count-1; pt++)
            {
                var v0 = VariationPts[pt].VarPt;
                var v1 = VariationPts[pt+1].VarPt;

               
                // The first point is placed at its depth after SchemeAlternative.RoundDown, so the
                // first band starts at the rounded depth instead of the exact one.
                var vi0 = canvas.LeftPt.Add(new PointF(pt == 0 ? ((float)SchemeAlternative.RoundDown(v0.Depth, UnitsMgr.IsMetric)) * canvas.XScale : (float)v0.Depth * canvas.XScale , 0));
                var vi1 = canvas.LeftPt.Add(new PointF((float)v1.Depth * canvas.XScale, 0));

                // Shrinks the first point's deck lengths by the ratio of rounded to actual depth;
                // if RoundDown turned 10.4 into 10, each length would be scaled by about 0.96.
                float yFactor = 1;
                // The Depth > 0 check keeps the ratio from dividing by zero.
                if (v0.Depth>0 && pt == 0)
                    yFactor = (float)(SchemeAlternative.RoundDown(v0.Depth, UnitsMgr.IsMetric) / v0.Depth);

                float y0 = canvas.StartDecks(pt==0 ? SchemeAlternative.RoundDown(v0.Depth, UnitsMgr.IsMetric) : v0.Depth);
                float y1;
                float y11 = canvas.StartDecks(v1.Depth);
                // y0 and y11 advance by each deck's scaled length, stacking decks downward on both
                // edges; v1.DeckLengths and Range.Loading.Decks need at least as many entries as
                // v0.DeckLengths.
                for (int i = 0; i < v0.DeckLengths.Length; i++)
                {

                  
                    y1 = y0 + ((float)v0.DeckLengths[i] * canvas.YScale * yFactor);
                    float y01 = y11 +((float)v1.DeckLengths[i] * canvas.YScale);

                    // Corners run left top, left bottom, right bottom, right top, giving a quad
                    // whose edges may slope between the two depths.
                    var p = new PointF[4] {
                                PointF.Add(vi0, new SizeF(0, y0)),
                                PointF.Add(vi0, new SizeF(0, y1)),
                                PointF.Add(vi1, new SizeF(0, y01)),
                                PointF.Add(vi1, new SizeF(0, y11)),
                            };

                    // Each deck's fill colour comes from LoadingColourLookup for the matching deck
                    // of the range's loading.
                    Brush fb = new SolidBrush(LoadingColourLookup.GetDeckColor(Range.Loading.Decks[i]));

                    canvas.Graphics.FillPolygon(fb, p);

                    y0 = y1;
                    y11 = y01;
                }
            }
            

            // Only inner points get diamond markers, matching the points that get handles in
            // GetHandles.
            for (int pt = 1; pt < VariationPts.Count - 1; pt++)
            {
                VariationPts[pt].Draw(canvas, selectedRange, selectedPoint, selectedDepth);
            }

            // A range that starts within 0.01 of the scheme's MinHeight gets an extra marker at
            // its start depth, labelled with a leading ">".
            if (Math.Abs(Range.StartDepth - Scheme.MinHeight) < 0.01)
                DrawGradeMarker(canvas, Range.StartDepth, false, true);

            // Point index 0 stands for the range end, so while that handle of this range is
            // selected the end marker is drawn solid at the dragged depth.
            if (Index == selectedRange && selectedPoint == 0)
                DrawGradeMarker(canvas, selectedDepth, true);
            else
                DrawGradeMarker(canvas, Range.EndDepth);

        }


        /// <summary>
        /// Draws a downward-pointing label marker whose tip is 2 pixels above the plot top at the
        /// given depth, labels it with the converted depth to one decimal, then drops a vertical
        /// line: solid red when selected, otherwise the dashed range fence.
        /// </summary>
        private void DrawGradeMarker(GraphicsResources canvas, double depth, bool solid = false, bool first = false)
        {

            var p = canvas.LeftPt.Add(new PointF((float)depth * canvas.XScale, -2));

            // DRAW LABEL MARKER

            float width = (float) GraphicsResources.GRADE_MARKER_WD / 2;
            float height = GraphicsResources.GRADE_MARKER_HT;
            // Pentagon: tip, two shoulders a third of the way up, and two top corners; with the
            // constants it is 35 pixels wide and 20 tall.
            var vers = new PointF[5] {
                        p,
                        PointF.Add(p, new SizeF(-width, -height/3)),
                        PointF.Add(p, new SizeF(-width, -height)),
                        PointF.Add(p, new SizeF(width, -height)),
                        PointF.Add(p, new SizeF(width, -height/3)),
                };

            canvas.Graphics.FillPolygon(canvas.GradeMarkerBrush, vers);
            canvas.Graphics.DrawPolygon(canvas.GradeMarkerPen, vers);


            var n = string.Format("{0:F1}", UnitsMgr.Convert(depth, QuateLio.UnitType.Length));

            if (first)
                n = ">" + n;

            var size = canvas.Graphics.MeasureString(n, canvas.GradeFont);

            // Centres the label horizontally over the tip, one pixel below the marker's top edge.
            canvas.Graphics.DrawString(n, canvas.GradeFont, canvas.TextBrush, p.Add(new PointF(-size.Width / 2 + 1, -height + 1)));

            // In a CollarRegion scheme the line reaches down to the marker's own depth; otherwise
            // it spans the full scheme height.
            double h;
            if (canvas.Scheme.SchemeType == LoadingSchemeType.CollarRegion)
                h = depth;
            else
                h = canvas.Scheme.Height;

            if (solid)
                canvas.Graphics.DrawLine(Pens.Red, p, PointF.Add(p, new SizeF(0, (float)h * canvas.YScale)));
            else
                canvas.Graphics.DrawLine(canvas.RangeFencePen, p, PointF.Add(p, new SizeF(0, (float)h * canvas.YScale)));
        }

        /// <summary>
        /// Builds the handle for the minimum hole depth, with Id -1; MinPosition and MaxPosition
        /// are equal, so the allowed span has zero width.
        /// </summary>
        public SEMouseHandle GetMinDepthHandle(GraphicsResources g, double minDepth)
        {
            

            
            return new SEMouseHandle
            {
                HandleType = SEMouseHandleType.Horzontal,
                Id = -1,
                Id2 = 0,
                MinPosition = new PointF((float)minDepth * g.XScale + g.LeftPt.X, 0),
                MaxPosition = new PointF((float)minDepth * g.XScale + g.LeftPt.X, 0),
                MouseOverMessage = "Minimum hole depth",
                Position = g.LeftPt.Add(new PointF((float)minDepth * g.XScale, 0)),
                ViewObj = this,
                HandleSizeX = GraphicsResources.DEPTH_MARKER_WD,
                HandleSizeY = 25,
                Depth = minDepth,
                HandleDepth = g.YScale * ((float)minDepth) + g.LeftPt.Y,
            };
        }

        /// <summary>
        /// Lists this range's handles: the range end handle with Id2 0, then one per inner
        /// variation point with Id2 equal to its index in VariationPts, so Id2 0 never clashes with
        /// a variation point.
        /// </summary>
        public System.Collections.Generic.List<SEMouseHandle> GetHandles(GraphicsResources g)
        {
            var list = new System.Collections.Generic.List<SEMouseHandle>();

            if (MinDepth != -1 && MaxDepth != -1)
            {
                // LOADING HOLE RANGE HANDLE
                var handle = new SEMouseHandle
                {
                    HandleType = SEMouseHandleType.Horzontal,
                    Id = Index,
                    Id2 = 0,
                    MinPosition = new PointF((float)MinDepth * g.XScale + g.LeftPt.X, 0),
                    MaxPosition = new PointF((float)MaxDepth * g.XScale + g.LeftPt.X, 0),
                    MouseOverMessage = "Move range point",
                    Position = g.LeftPt.Add(new PointF((float)Range.EndDepth * g.XScale, 0)),
                    ViewObj = this,
                    HandleSizeX = GraphicsResources.DEPTH_MARKER_WD,
                    HandleSizeY = 25,
                    Depth = Range.EndDepth,
                    HandleDepth = g.YScale * ((float)Range.EndDepth) + g.LeftPt.Y,
                };
                list.Add(handle);
            }
            

            for (int pt = 1; pt<VariationPts.Count-1; pt++)
            {
                var vp = VariationPts[pt];
                

                var handle1 = new SEMouseHandle
                {
                    HandleType = SEMouseHandleType.Horzontal,
                    Id = Index,
                    Id2 = pt,
                    MinPosition = new PointF((float)vp.MinDepth * g.XScale + g.LeftPt.X, 0),
                    MaxPosition = new PointF((float)vp.MaxDepth * g.XScale + g.LeftPt.X, 0),
                    MouseOverMessage = "Move depth variation point",
                    Position = g.LeftPt.Add(new PointF((float)vp.VarPt.Depth * g.XScale, -15)),
                    ViewObj = vp,
                    HandleSizeX = GraphicsResources.DEPTH_MARKER_WD,
                    HandleSizeY = 25,
                    Depth = vp.VarPt.Depth,
                    HandleDepth = g.YScale * ((float)vp.VarPt.Depth) + g.LeftPt.Y,
                };

                list.Add(handle1);
            }

           

            return list;
        }
    }

    /// <summary>
    /// One deck variation point of a range, with the depths between which it may be dragged.
    /// </summary>
    public class SEVariationPtViewObj : SEBaseViewObj
    {
        public LoadingSchemeItem VarPt { get; set; }

        public LoadingSchemeRange Range;

        public int Index;
        public int Index2;

        public double MinDepth { get; set; }
        public double MaxDepth { get; set; }

        public SEVariationPtViewObj(LoadingSchemeRange range, int idepth, int inx)
        {
            Range = range;
            Index = inx;
            Index2 = idepth;
            VarPt = range.DeckVariations[idepth];

            // The first point is bounded below by the range start; every other point by the
            // previous point's depth.
            if (idepth < 1)
                MinDepth = range.StartDepth;
            else
                MinDepth = range.DeckVariations[idepth - 1].Depth;

            // The last two points are bounded above by the range end; others by the next point.
            // With four points, point 1 spans points 0 to 2 and point 2 spans point 1 to EndDepth.
            if (idepth >= range.DeckVariations.Count - 2)
                MaxDepth = range.EndDepth;
            else
                MaxDepth = range.DeckVariations[idepth + 1].Depth;

        }

        public override void Draw(GraphicsResources canvas, int selectedRange, int selectedPoint, float selectedDepth)
        {
            float z = (float)VarPt.Depth;

            // While this point is being dragged it is drawn at the selected depth, not its stored
            // one.
            if (Index == selectedRange && Index2 == selectedPoint)
                z = selectedDepth;

            // Diamond centre sits 25 pixels above the plot top, above the grade markers.
            var p = canvas.LeftPt.Add(new PointF(z * canvas.XScale, -25));

            float w = (float)GraphicsResources.DEPTH_MARKER_WD / 2;
            var vers = new PointF[4] {
                        PointF.Add(p, new SizeF(-w, 0)),
                        PointF.Add(p, new SizeF(0, -w)),
                        PointF.Add(p, new SizeF(w, 0)),
                        PointF.Add(p, new SizeF(0, w)),
                };

            canvas.Graphics.FillPolygon(canvas.DepthMarkerBrush, vers);
            canvas.Graphics.DrawPolygon(canvas.DepthMarkerPen, vers);

            var n = string.Format("{0:F1}", UnitsMgr.Convert(z, QuateLio.UnitType.Length));
            var size = canvas.Graphics.MeasureString(n, canvas.GradeFont);

            // Moves the origin near the marker and rotates it so the label reads at -45 degrees;
            // ResetTransform then clears all transforms on the Graphics.
            canvas.Graphics.TranslateTransform(p.X - 10, p.Y);
            canvas.Graphics.RotateTransform(-45
                );
            canvas.Graphics.DrawString(n, canvas.GradeFont, canvas.TextBrush, 10, -10);
            canvas.Graphics.ResetTransform();

            

            // The fence ends at the point's own depth for CollarRegion schemes, otherwise at the
            // plot bottom.
            float h;
            if (canvas.Scheme.SchemeType == LoadingSchemeType.CollarRegion)
                 h = z * canvas.YScale + canvas.LeftPt.Y;
            else
                 h = (float) canvas.VertOfs.Y + canvas.LeftPt.Y;

            // The fence starts at the diamond's bottom vertex.
            canvas.Graphics.DrawLine(canvas.DepthFencePen, vers[3], new PointF(p.X, h));

        }

        public override void OnMouseMove(GraphicsResources canvas, int id, PointF position)
        {
            if (id == 0)
            { 
                // Turns a pixel X back into depth truncated to one decimal; 20 pixels right of
                // LeftPt at XScale 19 gives 1.05, truncated to 1.0.
                float x = (position.X - canvas.LeftPt.X) / canvas.XScale;
                x = (float) Math.Truncate(x * 10) / 10;
            }
        }
    }


    /// <summary>
    /// Describes one draggable handle: Id is the range index (-1 for the minimum depth handle), Id2
    /// the point index (0 for the range end), ViewObj the item it moves.
    /// </summary>
    public class SEMouseHandle : ISEMouseHandle
    {
        public int Id { get; set; }
        public int Id2 { get; set; }
        public PointF MaxPosition { get; set; }
        public PointF MinPosition { get; set; }

        public PointF Position { get; set; }
        public string MouseOverMessage { get; set; }
        public SEBaseViewObj ViewObj { get; set; }

        public int HandleSizeX { get; set; }
        public int HandleSizeY { get; set; }

        public SEMouseHandleType HandleType { get; set; }

        public double Depth { get; set; }
        /// <summary>
        /// Pixel Y for the handle's depth, computed as depth times YScale plus LeftPt.Y.
        /// </summary>
        public float HandleDepth { get; set; }

        /// <summary>
        /// Default size of 5 by 15, which every handle built in GetHandles and GetMinDepthHandle
        /// replaces with DEPTH_MARKER_WD by 25.
        /// </summary>
        public SEMouseHandle()
        {
            HandleSizeX = 5;
            HandleSizeY = 15;
        }
    }

    public static class SEExtensions
    {
        /// <summary>
        /// Component-wise sum, used to offset plot points such as LeftPt by a pixel amount.
        /// </summary>
        public static PointF Add(this PointF pt, PointF addPt)
        {
            return new PointF(pt.X + addPt.X, pt.Y + addPt.Y);
        }
    }
}
