/*
 * Renders one blast hole in a fragmentation view with OpenGL, both as a visible object and as a
 * pick target. The constructor fixes the Voronoi mode, the switches for abandoned and not-drilled
 * holes, the DrawElements mask and the indicator colour. Draw uses the mask to choose among
 * DrawHole, DrawHoleTrack, DrawToeIndicator and DrawCollarIndicator. Inside those methods, the
 * owning blast's HoleVisibilityMgr decides which tracks, collars, grade points and charges appear.
 * DrawForPicking replays matching geometry as selection rectangles and lines under this object's
 * select name. DrawLabel is called separately to place the hole's two text blocks, and every
 * drawing path except DrawLabel returns early when the hole has no owning blast.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    public class SPFragmentationHoleViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// The values are bit flags, so they combine, and All is 0x1F, all five element bits
        /// together. Draw tests Collar, Track, Toe and Indicator, but no branch in Draw tests
        /// Label.
        /// </summary>
        [Flags]
        public enum DrawElements
        {
            None = 0x00,
            Collar = 0x01,
            Track = 0x02,
            Indicator = 0x04,
            Toe = 0x08,
            Label = 0x10,

            All = Collar | Track | Indicator | Toe | Label
        }
        public enum TrendLine
        {
            None,
            Up,
            Level,
            Down
        };

        /// <summary>
        /// When true, the indicator and toe outline come from the blast's volume polygons, and the
        /// indicator radius is fixed at 1 m.
        /// </summary>
        private readonly bool _VoronoiMode;
        private readonly Color _CollarColour;
        /// <summary>
        /// Together with _ShowNotDrilled, this decides whether abandoned holes keep their
        /// indicator, track and full label offset; false suppresses them.
        /// </summary>
        private readonly bool _ShowAbandoned;
        private readonly bool _ShowNotDrilled;
        private readonly DrawElements _DrawElements;


        /// <summary>
        /// Hides the base member and reads Entity as SPHole, so it is null when the entity is some
        /// other type.
        /// </summary>
        public new SPHole _Hole
        {
            get { return Entity as SPHole; }
        }

        /// <summary>
        /// Null when the owner is not an SPBaseBlast; Draw, DrawForPicking and DrawHoleTrack return
        /// at once in that case.
        /// </summary>
        protected SPBaseBlast Blast
        {
            get { return Entity.Owner as SPBaseBlast; }
        }
        protected float ExceptionCircleMultiplier = 0.0075f;

        public SPFragmentationHoleViewObj(SPHole entity, IDataView viewer, bool voronoiMode, bool showAbandoned, bool showNotDrilled, DrawElements drawElements, Color color)
        {
            Entity = entity;
            Viewer = viewer;
            _DrawElements = drawElements;
            _CollarColour = color;
            _VoronoiMode = voronoiMode;
            _ShowAbandoned = showAbandoned;
            _ShowNotDrilled = showNotDrilled;
        }

        /// <summary>
        /// Emits the hole's pickable geometry under one select name. A hidden hole or a frozen
        /// layer emits nothing and so cannot be picked.
        /// </summary>
        public override void DrawForPicking()
        {
            if (Blast == null)
                return;

            if (!_Hole.IsVisible() || _Hole.Layer.Frozen)
                return;

            // Must come before any primitive, so every rectangle and line below is attributed to
            // this view object.
            glControl.AddSelectName(this, null);

            Rectangle selectRect;
            Point holePoint;

            // Collar
            if (glControl.WorldToGLScreen(_Hole.Coords, out holePoint))
            {
                // A square 2 × HOLE_RADIUS = 6 pixels wide, centred on the projected collar, added
                // only when the collar projects onto the screen.
                selectRect = new Rectangle(holePoint.X - HOLE_RADIUS, holePoint.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(selectRect);
            }

            // Track
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack)
                && _Hole.DesignCoords != null && _Hole.DesignToe != null)
            {
                // Follows the same design collar-to-toe line that DrawHoleTrack shows, so clicking
                // on that line selects the hole.
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords));

                var trackEnd = _Hole.DesignToe;
                GL.Vertex3(glControl.WorldToVector3(trackEnd));

                GL.End();
            }

            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData())
            {
                // Starts at the actual collar and then runs through each boretrak point, the same
                // path the deviation track draws.
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                if (_Hole.Boretrack.TrakPolyline != null)
                {
                    foreach (var pt in _Hole.Boretrack.TrakPolyline)
                        GL.Vertex3(glControl.WorldToVector3(pt));
                }
                GL.End();
            }

            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && _Hole.MeasuredLength != null)
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));

                var trackEnd = _Hole.ToePt;
                GL.Vertex3(glControl.WorldToVector3(trackEnd));

                GL.End();
            }

            // Collar
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
            {
                // Falls back to the actual collar when the hole has no design collar.
                if (glControl.WorldToGLScreen(_Hole.DesignCoords ?? _Hole.Coords, out holePoint))
                {
                    selectRect = new Rectangle(holePoint.X - HOLE_RADIUS, holePoint.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                    glControl.DrawSelectionRectangle(selectRect);
                }
            }
            // ActualHoleCollar
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && glControl.WorldToGLScreen(_Hole.Coords, out holePoint))
            {
                selectRect = new Rectangle(holePoint.X - HOLE_RADIUS, holePoint.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(selectRect);
            }

            // Grade point
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out holePoint))
            {
                selectRect = new Rectangle(holePoint.X - HOLE_RADIUS, holePoint.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(selectRect);
            }

            // DrilledTrack selection
            var state = _Hole.LoadingTracking.GetAsDrilledState();
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && state != null)
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(state.Coords));
                GL.Vertex3(glControl.WorldToVector3(state.ToePt));
                GL.End();
            }
        }

        /// <summary>
        /// Draws the elements the DrawElements mask allows, in this order: collar, track, toe
        /// outline, and the translucent indicator last.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Don't draw if the blast is null
            if (Blast == null)
                return;

            var userSettings = (Blast as SPBlast).UserSettings;

            // Outside Voronoi mode the radius is FragmentationIndicatorSize in metres. For
            // example, 0.5 m at 40 px/m gives a screen diameter of 40 × 0.5 × 2 = 40 pixels.
            float radius = _VoronoiMode 
                            ? 1f // In voronoi mode we want the full hole radius for visual bounding area so just use a value of 1 (1 metre radius)
                            : (float)(Blast as SPBlast).UserSettings.FragmentationIndicatorSize;
            // Get screen pixel diameter for the collar area ellipse
            float screenDiameter = Convert.ToSingle(glControl.PixelsPerMetre() * radius * 2);
            var collarAreaEllipseDimensions = new SizeF(screenDiameter, screenDiameter);

            // Get screen pixel diameter for the collar indicator circle
            int radiusPx = Convert.ToInt32(glControl.PixelsPerMetre() * radius);

            // Get hole screen location
            Point p = Point.Empty;

            // Determine if the hole should be drawn based on other view object settings
            bool showHole = _VoronoiMode || (_Hole.IsAbandoned && !_ShowAbandoned) || (_Hole.NotDrilled && !_ShowNotDrilled);

            if (_DrawElements.HasFlag(DrawElements.Collar) && showHole)
                DrawHole(_Hole.Coords);

            if (_DrawElements.HasFlag(DrawElements.Track))
                DrawHoleTrack();

            if (_DrawElements.HasFlag(DrawElements.Toe) && _VoronoiMode)
                DrawToeIndicator();

            if (_DrawElements.HasFlag(DrawElements.Indicator))
            {
                // Hidden abandoned or not-drilled holes get no indicator; every other hole gets a
                // filled polygon or circle.
                if (!(_Hole.IsAbandoned && !_ShowAbandoned) && !(_Hole.NotDrilled && !_ShowNotDrilled))
                {
                    // Blending is switched on only around the indicator, because its fill colour
                    // carries the alpha COLLAR_INDICATOR_ALPHA.
                    glControl.SetBlendOn();
                    DrawCollarIndicator(radius, _CollarColour);
                    glControl.SetBlendOff();
                }
            }
        }

        /// <summary>
        /// Outlines the actual toe polygon from the blast's volume calculation in the layer colour.
        /// Nothing is drawn outside Voronoi mode, when the owner is not an SPBlast, or when no
        /// polygon comes back.
        /// </summary>
        private void DrawToeIndicator()
        {
            if (_VoronoiMode)
            {
                var blast = this.Entity.Owner as SPBlast;
                if (blast != null)
                {
                    var toePoly = blast.VolumeCalc.GetActualToePolygon(_Hole);
                    if (toePoly != null)
                        glControl.DrawUnfilledPolygon(toePoly.ToList(), glControl.GetColor(_Hole.Layer.LayerColor));
                }
            }
        }


        /// <summary>
        /// Uses the actual collar as the centre and the layer colour as the border.
        /// </summary>
        private void DrawCollarIndicator(float radius, Color fillColor)
        {
            DrawCollarIndicator(_Hole.Coords, radius, _Hole.Layer.LayerColor, fillColor);
        }

        /// <summary>
        /// In Voronoi mode this fills the blast's collar polygon and returns. If the blast or the
        /// polygon is missing, or outside Voronoi mode, it falls through to a world-space circle of
        /// the given radius. A fill alpha of 205 out of 255 makes the fill about 80% opaque.
        /// </summary>
        private void DrawCollarIndicator(T3DVector coords, float radius, Color borderColor, Color fillColor)
        {
            // #25060: Voronoi - need to draw a polygon in this mode
            if (_VoronoiMode)
            {
                var blast = this.Entity.Owner as SPBlast;
                if (blast != null)
                {
                    var collarPoly = blast.VolumeCalc.GetCollarPolygon(_Hole);
                    if (collarPoly != null)
                    {
                        glControl.DrawFilledConvexPolygon(collarPoly.ToList(),
                            glControl.GetColor(borderColor), 
                            Color.FromArgb(COLLAR_INDICATOR_ALPHA, glControl.GetColor(fillColor)));
                        return;
                    }
                }
            }
            
            glControl.DrawSmoothWorldCircleFillBound(glControl.WorldToVector3(coords), radius,
                glControl.GetColor(borderColor), Color.FromArgb(COLLAR_INDICATOR_ALPHA, glControl.GetColor(fillColor)));
        }

        public void DrawLabel()
        {
            Point holeLocation;

            glControl.WorldToGLScreen(_Hole.Coords, out holeLocation);

            // Shift the label down further if exceptions are shown
            if (!_VoronoiMode)
            {
                // For example, ExceptionIndicatorSize 0.5 m at 20 px/m gives 10 px, so the label
                // moves 10 − 5 = 5 px. A hidden abandoned hole uses HOLE_RADIUS instead, giving 3
                // − 5 = −2 px.
                var exceptionRadius = (float)(Blast as SPBlast).UserSettings.ExceptionIndicatorSize;
                var pixelOffset = ((_Hole.IsAbandoned && !_ShowAbandoned) || (_Hole.NotDrilled && !_ShowNotDrilled))
                    ? HOLE_RADIUS // If the hole is abandoned or not drilled, don't count the circle, as it's not visible
                    : Convert.ToInt32(glControl.PixelsPerMetre() * exceptionRadius);
                holeLocation.Offset(0, pixelOffset - 5);
            }

            var color1 = glControl.GetColor(Color.Black);
            var leftTextBlock = _Hole.GetLeftTextBlock(color1, glControl.BackColor, glControl.GetColor(Color.Blue), glControl.GetColor(Color.Purple), glControl.GetColor(Color.Red));
            var color2 = glControl.GetColor(Color.Black);
            var rightTextBlock = _Hole.GetRightTextBlock(color2, glControl.BackColor, glControl.GetColor(Color.Blue));

            // The offsets scale with the size of one character and are halved. A character 8 px
            // wide with TextXOffset 1.5 gives xOffset = 8 × 1.5 / 2 = 6.
            var textSize = glControl.MeasureString("A");
            var xOffset = Convert.ToInt32((textSize.Width * Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset)) / 2);
            var yOffset = Convert.ToInt32((textSize.Height * Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset)) / 2);
            
            // The right block gets the negated x offset, which places the two blocks mirrored
            // about the collar.
            leftTextBlock.Draw(glControl, holeLocation, xOffset, yOffset, Blast.HoleVisibilityMgr.TextAngle);
            rightTextBlock.Draw(glControl, holeLocation, -xOffset, yOffset, Blast.HoleVisibilityMgr.TextAngle);
        }


        public override void ShowSelection()
        {
            // Shows a single grip at the actual collar and passes the layer's locked state along.
            glControl.DrawGrip(_Hole.Coords, Entity.Layer.Locked);
        }


        /// <summary>
        /// Left empty, so a hole draws no stretch preview; DrawDragOutline below is empty as well.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {

        }


        public override void DrawDragOutline(T3DVector offset)
        {
        }


        /// <summary>
        /// Only the actual collar counts toward the extents; tracks, toes and charges are not
        /// included.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Hole.Coords);
        }


        /// <summary>
        /// Draws an unfilled circle of HOLE_RADIUS pixels at p. Prepare2DGraphics and End2DGraphics
        /// stay paired even when p is off screen.
        /// </summary>
        private void DrawHole(T3DVector p)
        {
            glControl.Prepare2DGraphics();

            Point point;
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out point))
            {
                glControl.DrawCircle2D(point.X, point.Y, HOLE_RADIUS, false);
            }

            glControl.End2DGraphics();
        }

        public static int LEGEND_LINE_HEIGHT = 15;
        private static readonly int HOLE_RADIUS = 3;
#pragma warning disable 169
        /// <summary>
        /// Alpha for indicator fills, on a scale out of 255.
        /// </summary>
        private static readonly int COLLAR_INDICATOR_ALPHA = 205;
#pragma warning restore 169

        /// <summary>
        /// Draws the grade point, the tracks and the charge packs for one hole, each gated by the
        /// blast's HoleVisibilityMgr. It repeats the visibility and abandoned/not-drilled checks
        /// itself and returns before drawing anything if they fail.
        /// </summary>
        private void DrawHoleTrack()
        {
            // Don't draw if the blast is null
            if (Blast == null)
                return;

            if (!_Hole.IsVisible())
                return;

            if ((_Hole.IsAbandoned && !_ShowAbandoned) || (_Hole.NotDrilled && !_ShowNotDrilled))
                return;
            
            Color holeColor = glControl.GetColor(_Hole.Layer.LayerColor);
            Color toeColor = holeColor;

            var designCollar = _Hole.DesignCoords;
            var designToe = _Hole.DesignToe;
            var actualHoleCollar = _Hole.Coords;

            // Resets line width and stipple so state left by earlier drawing does not carry over.
            // Each branch below puts back width 1 and the solid style after changing them.
            GL.LineWidth(1f);
            GL.Disable(EnableCap.LineStipple);

            // Grade Point
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && QuateLio.SPFeatures.AdvDrilling)
            {
                GL.Color3(Color.Black);
                glControl.Prepare2DGraphics();

                Point gradePoint;
                if (glControl.WorldToGLScreen(_Hole.GradePt, out gradePoint))
                {
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex2(gradePoint.X - 2.5, gradePoint.Y);
                    GL.Vertex2(gradePoint.X + 2.5, gradePoint.Y);
                    GL.Vertex2(gradePoint.X, gradePoint.Y - 2.5);
                    GL.Vertex2(gradePoint.X, gradePoint.Y + 2.5);
                    GL.End();
                }
                glControl.End2DGraphics();
            }

            // Design Track (now Hole Design Track)
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && designCollar != null && designToe != null)
            {
                // The design track appears when BestTrack is on, or when the hole has neither a
                // measured nor a drilled length. It is gray when an actual collar exists and dark
                // gray otherwise.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack) 
                    || (!_Hole.MeasuredLength.HasValue && !_Hole.DrilledLength.HasValue))
                {
                    if (actualHoleCollar != null)
                        GL.Color3(glControl.GetColor(Color.Gray));
                    else
                        GL.Color3(glControl.GetColor(Color.DarkGray));

                    GL.LineWidth(2f);
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(designCollar));
                    GL.Vertex3(glControl.WorldToVector3(designToe));
                    GL.End();
                    GL.LineWidth(1f);
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                }
            }

            // Boretrak
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData())
            {
                GL.Color3(glControl.GetColor(Color.Blue));
                GL.LineWidth(2f);
                GL.Begin(PrimitiveType.LineStrip);
                // LineStrip joins each vertex to the next, so the track is drawn as one connected polyline.
                GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                if (_Hole.Boretrack.TrakPolyline != null)
                {
                    foreach (var pt in _Hole.Boretrack.TrakPolyline)
                        GL.Vertex3(glControl.WorldToVector3(pt));
                }
                GL.End();
                GL.LineWidth(1f);
            }

            // Depth-claimed hole track
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && _Hole.MeasuredLength != null)
            {
                GL.Color3(glControl.GetColor(Color.Blue));
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.DotDash);
                
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));

                var trackEnd = _Hole.ToePt;
                GL.Vertex3(glControl.WorldToVector3(trackEnd));
                GL.End();

                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                // Draw toe in dark black
                DrawToe(_Hole.ToePt);
            }

            // Drilled Track
            var state = _Hole.LoadingTracking.GetAsDrilledState();
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && state != null)
            {
                if (state.DrilledLength.HasValue)
                {
                    GL.Color3(glControl.GetColor(Color.Red));
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                    
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(state.Coords));
                    // Angle is measured from the vertical and Bearing from +Y toward +X, both in
                    // radians for Math.Sin and Math.Cos. With length 10, Angle π/6 and Bearing 0,
                    // the horizontal run is 10 × 0.5 = 5 along +Y and the drop is 10 × cos(π/6) ≈
                    // 8.66.
                    double depthAward = state.DrilledLength.Value * Math.Sin(state.Angle);
                    var trackEnd = new T3DVector(state.Coords.X + depthAward * Math.Sin(state.Bearing),
                                                state.Coords.Y + depthAward * Math.Cos(state.Bearing),
                                                state.Coords.Z - state.DrilledLength.Value * Math.Cos(state.Angle));
                    GL.Vertex3(glControl.WorldToVector3(trackEnd));
                    GL.End();

                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                }
            }


            // The default mask sets the low 25 bits. With strata timing and the StrataBlasting
            // feature both on, the blast's HorizonCalculationMask replaces it.
            int mask = 0x1FFFFFF;
            if (Blast != null && Blast.SPDesignData.EBSStrataTiming && QuateLio.SPFeatures.StrataBlasting)
                mask = Blast.HorizonCalculationMask;

            // This is hole design loading
            // Charge Packs
            if (!_Hole.Loading.IsEmpty && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                // The deviation visibility flag is passed to GetPointDownHole, so deck positions
                // use the same track option the view is showing.
                var drawToDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(2f);
                
                // The radius in metres that equals 0.8 × HOLE_RADIUS = 2.4 pixels at the current
                // zoom. At 40 px/m that is 0.06 m, so the charges keep a constant thickness on
                // screen.
                double pipeRadii = (HOLE_RADIUS * 0.8) / glControl.PixelsPerMetre();
                foreach (HoleLoadingDeck pack in _Hole.Loading.Decks)
                {
                    // A deck is drawn only when its horizon bit survives the mask.
                    if ((mask & SPBlast.GetHorizonMask(_Hole.DepthToHorizon(pack.DeckStart))) != 0)
                    {
                        if (pack.IsStemming) // stemming
                            GL.Color3(glControl.GetColor(Color.Gray));
                        else // explosive
                            GL.Color3(glControl.GetColor(Color.Red));

                        // Equal end radii make a six-sided cylinder swept through the full 2π. Its
                        // end points are shifted by subtracting glControl.Origin.
                        OpenGLHelperClass.CreateCone
                            (_Hole.GetPointDownHole(pack.DeckStart, drawToDeviation) - glControl.Origin
                            , _Hole.GetPointDownHole(pack.DeckEnd, drawToDeviation) - glControl.Origin
                            , pipeRadii
                            , pipeRadii
                            , 6, 0, 2 * Math.PI);
                    }

                }

                GL.LineWidth(1f);
            }

            // Actual charges pack
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))
            {
                var drawToDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                GL.Color3(glControl.GetColor(Color.Red));
                
                var actualLoading = _Hole.ActualLoading;

                double pipeRadii = (HOLE_RADIUS * 0.8) / glControl.PixelsPerMetre();
                // Non-explosive decks are skipped, so only the explosive columns appear, all in
                // red.
                foreach (HoleLoadingDeck pack in actualLoading.Decks.Where(x => !x.IsNonExplosive))
                {
                    OpenGLHelperClass.CreateCone
                        (_Hole.GetPointDownHole(pack.DeckStart, drawToDeviation) - glControl.Origin
                        , _Hole.GetPointDownHole(pack.DeckEnd, drawToDeviation) - glControl.Origin
                        , pipeRadii
                        , pipeRadii
                        , 6
                        , 0, 2 * Math.PI);
                }
            }
        }

        /// <summary>
        /// Draws a black point 2 × 3 − 4 = 2 pixels wide at the projected toe. End2DGraphics also
        /// runs on the early return, which keeps the 2D setup paired.
        /// </summary>
        private void DrawToe(T3DVector p)
        {
            glControl.Prepare2DGraphics();

            Point point;
            if (!glControl.WorldToGLScreen(p.X, p.Y, p.Z, out point))
            {
                glControl.End2DGraphics();
                return;
            }

            GL.Color3(Color.Black);
            GL.PointSize((float)((2 * HOLE_RADIUS) - 4)); // Adjusted from 6 which is too close to collar in a blue circle
            GL.Begin(PrimitiveType.Points);
            // Adding 0.5 puts the point on a pixel centre.
            GL.Vertex2(point.X + 0.5f, point.Y + 0.5f);
            GL.End();
            GL.PointSize(1f);
            glControl.End2DGraphics();
        }
    }
}
