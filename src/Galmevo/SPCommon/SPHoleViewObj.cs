/*
 * Renders one blast hole into an OpenGL view and into printed reports. It draws the collar
 * symbols, the design, actual, dipped, drilled and surveyed tracks, the charge decks, burden
 * markers, strata intercepts, flags, labels and encoder tags, and nearly every element is gated by
 * the owning blast's HoleVisibilityMgr. Draw and DrawForPicking walk largely the same visibility
 * checks: Draw uses colours, widths and line styles, while DrawForPicking emits bare geometry
 * under one selection name so the control can hit-test the hole. World points reach OpenGL either
 * through glControl.WorldToVector3 or by subtracting glControl.Origin, and screen-space markers
 * are wrapped in Prepare2DGraphics/End2DGraphics pairs. Static legend methods draw the on-screen
 * keys and push a shared ref offset forward so stacked legends do not overlap, and the report
 * variants do the same on a Graphics surface through a ref startY.
 */
using System;
using System.Linq;
using System.Text;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using System.Drawing;
using OpenTK;
using Galmevo.RMLibrary;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System.Drawing.Printing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Views object representing a single hole
    /// </summary>
    public class SPHoleViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// World-unit size: the radius of each intercept disc, the half-length of each arm of its
        /// cross, and the radius of the circle drawn on every 3D burden marker.
        /// </summary>
        protected const float INTERCEPT_RADIUS = 0.5f;
        /// <summary>
        /// Screen-pixel size. DrawHole divides it by PixelsPerMetre so the collar circle keeps a
        /// 3-pixel radius at any zoom. Picking uses squares of 2 × 3 = 6 pixels, and the 2D burden
        /// tick is sized from it.
        /// </summary>
        protected const int HOLE_RADIUS = 3;
        protected const string UNKNOWN_VALUE = "?";
        protected const string UNASSIGNED_TIME = "-";
        protected const string UNPROGRAMMED_DET = "?";
        protected const string TEXT_SEPARATOR = ",";
        protected const string TEXT_SEPARATOR2 = "/";
        /// <summary>
        /// The legend methods are static, so this period and the two timestamps below are shared by
        /// every hole view. A legend that fails on every frame writes to the session log at most
        /// once per 15-minute window instead of flooding it.
        /// </summary>
        protected static readonly TimeSpan LEGEND_ERROR_SAMPLING_PERIOD = TimeSpan.FromMinutes(15);
        /// <summary>
        /// Time the hole legend last logged a failure. Null means the next failure is logged at
        /// once. ResetErrorSampling clears it.
        /// </summary>
        protected static DateTime? lastHoleLegendErrorLogged;
        /// <summary>
        /// Same throttle as above, kept separately for the hole state legend so a failure in one
        /// legend does not silence logging for the other.
        /// </summary>
        protected static DateTime? lastHoleStateLegendErrorLogged;

        /// <summary>
        /// Horizon mask used when strata timing is not in force. ANDed with SPBlast.GetHorizonMask
        /// of a deck, link or charge horizon, it lets through any horizon whose bit lies among its
        /// set bits.
        /// </summary>
        private const int ALL_HORIZONS_MASK = 0x1FFFFFF;
        /// <summary>
        /// Layer id passed to the blast's LayerManager. Encoder tags are drawn only while that
        /// layer is visible.
        /// </summary>
        private const int ENCODER_LAYER = 85;
        /// <summary>
        /// Texture index handed to glControl.TextureProvider.GetTexture for the overlay quad drawn
        /// by DrawBitmap.
        /// </summary>
        private const int GRID_TEXTURE = 9;

        /// <summary>
        /// The design object for this view
        /// </summary>
        protected SPHole _Hole => (SPHole)Entity;
        /// <summary>
        /// Blast containing the hole
        /// </summary>
        protected SPBlast Blast => Entity.Owner as SPBlast;

        /// <summary>
        /// When true, Draw renders charge decks as six-sided cylinders through
        /// OpenGLHelperClass.CreateCone. When false, it draws them as line strips. DrawForPicking
        /// always uses line strips. As a protected field, a derived view can switch it.
        /// </summary>
        protected bool DRAW_CYLINDER = true;

        /// <summary>
        /// Initialises a new instance of SPHoleViewObject
        /// </summary>
        /// <param name="entity">Hole the object represents</param>
        /// <param name="viewer">Viewer to show object within</param>
        public SPHoleViewObj(SPHole entity, IDataView viewer)
        {
            // Entity and Viewer belong to the base class. _Hole casts Entity to SPHole and Blast
            // reads its Owner, so every draw method depends on the entity being an SPHole owned by
            // an SPBlast.
            Entity = entity;
            Viewer = viewer;
        }

        /// <summary>
        /// Draw the hole in selection mode
        /// </summary>
        public override void DrawForPicking()
        {
            // A hole whose owner is not an SPBlast, or that reports itself hidden, adds nothing to
            // the pick buffer. This matches the early exit in Draw, so anything that cannot be
            // seen cannot be picked.
            if (Blast == null || _Hole.IsVisible() == false)
                return;

            // Holes on frozen layers are left out of picking entirely, which makes them
            // unselectable. Draw does not test Frozen, so they still appear.
            if (_Hole.Layer.Frozen == false)
            {
                // Registers this object as the pick target for all geometry emitted after it. A
                // hit on any track, square or deck line below therefore selects this hole.
                glControl.AddSelectName(this, null);

                // Surveyed track: a strip that starts at the collar and then follows every vertex
                // of the boretrak polyline. It is only drawn when deviation display is on and the
                // hole has boretrak data.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData())
                {
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                    foreach (var p in _Hole.Boretrack.TrakPolyline)
                    {
                        GL.Vertex3(glControl.WorldToVector3(p));
                    }
                    GL.End();
                }

                // A pickable square, 6 pixels wide and centred on the collar's screen point. It is
                // added only when WorldToGLScreen reports that the collar projects onto the view.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) && glControl.WorldToGLScreen(_Hole.Coords, out Point p1))
                {
                    var r1 = new Rectangle(p1.X - HOLE_RADIUS, p1.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2 * HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(r1);
                }
                // Design collar square. It needs a design position as well as the visibility flag
                // and a successful projection.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && _Hole.DesignCoords != null && glControl.WorldToGLScreen(_Hole.DesignCoords, out Point p2))
                {
                    var r2 = new Rectangle(p2.X - HOLE_RADIUS, p2.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2 * HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(r2);
                }
                // Actual collar square. It uses Coords, the same point as the best collar square,
                // so both flags on give two overlapping squares.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && glControl.WorldToGLScreen(_Hole.Coords, out Point p3))
                {
                    var r3 = new Rectangle(p3.X - HOLE_RADIUS, p3.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2 * HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(r3);
                }
                // Grade point square. The test checks DesignGradeRL for null but projects GradePt,
                // so a hole without a design grade RL has no pickable grade point.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && _Hole.DesignGradeRL != null && glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out Point p4))
                {
                    var r4 = new Rectangle(p4.X - HOLE_RADIUS, p4.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2 * HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(r4);
                }
                // Straight collar-to-toe line. Unlike the other tracks, it has no null guard
                // because both points are always taken from the hole.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack))
                {
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                    GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
                    GL.End();
                }
                // Design track, drawn only when both the design collar and the design toe exist.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && _Hole.DesignCoords != null && _Hole.DesignToe != null)
                {
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords));
                    GL.Vertex3(glControl.WorldToVector3(_Hole.DesignToe));
                    GL.End();
                }
                // Dipped track. It is only drawn when a measured length exists, and it starts at
                // the measured collar, or at the collar when none was measured.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && _Hole.MeasuredLength != null)
                {
                    T3DVector p = _Hole.MeasuredCoords ?? _Hole.Coords;
                    T3DVector q = new T3DVector();
                    // A recorded measured toe is used as is. Otherwise the toe is projected from
                    // the start point using measured length, angle and bearing, falling back to
                    // the hole's own angle and bearing when no measured value exists.
                    if (_Hole.MeasuredToe != null)
                    {
                        q = _Hole.MeasuredToe;
                    }
                    else
                    {
                        // r is the horizontal reach: the angle is measured from vertical and is in
                        // radians. The bearing is measured from +Y toward +X. Example: length 10
                        // and angle π/6 give r = 5 and a drop of 10·cos(π/6) ≈ 8.66. Bearing 0
                        // puts the toe 5 along +Y, and bearing π/2 puts it 5 along +X.
                        double r = (double)_Hole.MeasuredLength * Math.Sin(_Hole.MeasuredAngle ?? _Hole.Angle);
                        q.X = p.X + r * Math.Sin(_Hole.MeasuredBearing ?? _Hole.Bearing);
                        q.Y = p.Y + r * Math.Cos(_Hole.MeasuredBearing ?? _Hole.Bearing);
                        q.Z = p.Z - (double)_Hole.MeasuredLength * Math.Cos(_Hole.MeasuredAngle ?? _Hole.Angle);
                    }
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(p));
                    GL.Vertex3(glControl.WorldToVector3(q));
                    GL.End();
                }
                // Drilled track, drawn only when both the drilled collar and the drilled toe are
                // recorded.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.DrilledCoords != null && _Hole.DrilledToe != null)
                {
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.DrilledCoords));
                    GL.Vertex3(glControl.WorldToVector3(_Hole.DrilledToe));
                    GL.End();
                }

                // Planned decks become pickable only when charges are shown and the planned
                // loading is not empty.
                if (!_Hole.Loading.IsEmpty && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
                {
                    int horizonMask = ALL_HORIZONS_MASK;
                    // Strata-timed blasts, with the strata blasting feature on, restrict decks to
                    // the blast's HorizonCalculationMask. Every other blast uses the all-horizons
                    // mask.
                    if (Blast?.SPDesignData.EBSStrataTiming == true && SPFeatures.StrataBlasting)
                    {
                        horizonMask = Blast.HorizonCalculationMask;
                    }
                    // With deviation shown, GetPointDownHole follows the surveyed track and a
                    // vertex is placed about every metre. Without it, segLength 100 means a deck
                    // shorter than 100 m gets only its start and end vertices, which is enough for
                    // a straight track.
                    bool drawDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                    double segLength = 1;
                    if (!drawDeviation)
                        segLength = 100;

                    foreach (var deck in _Hole.Loading.Decks)
                    {
                        // A deck is included only if the bit for the horizon at its start depth is
                        // set in the mask. A deck that crosses into another horizon is judged by
                        // its top alone.
                        if (0 != (horizonMask & SPBlast.GetHorizonMask(_Hole.DepthToHorizon(deck.DeckStart))))
                        {
                            GL.Begin(PrimitiveType.LineStrip);
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckStart, drawDeviation)));
                            // Trace with segLength 1 and a deck from 2 to 5.5: the start vertex is
                            // at 2. The loop then adds 2, 3 and 4, stops at 5 because 6 is not
                            // below 5.5, and the end vertex closes the strip at 5.5.
                            for (double depth = deck.DeckStart; depth + segLength < deck.DeckEnd; depth++)
                            {
                                GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(depth, drawDeviation)));
                            }
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckEnd, drawDeviation)));
                            GL.End();
                        }
                    }
                }
                // Actual (as-loaded) decks are pickable whenever the actual charge track is shown.
                // Empty decks are filtered out, and depths are sampled in the same way as the
                // planned decks above.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))
                {
                    bool drawDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                    double segLength = 1;
                    if (!drawDeviation)
                        segLength = 100;

                    foreach (var deck in _Hole.ActualLoading.Decks.Where(x => !x.IsEmpty))
                    {
                        GL.Color3(glControl.GetColor(LoadingColourLookup.GetDeckColor(deck)));
                        GL.Begin(PrimitiveType.LineStrip);
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckStart, drawDeviation)));
                        for (double depth = deck.DeckStart; depth + segLength < deck.DeckEnd; depth++)
                        {
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(depth, drawDeviation)));
                        }
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckEnd, drawDeviation)));
                        GL.End();
                    }
                }
            }
        }

        /// <summary>
        /// Draw the hole lines, colored with current view settings
        /// </summary>
        /// <param name="mode">Drawing mode</param>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Same exit as picking: nothing is drawn for a hidden hole or one without an owning
            // SPBlast.
            if (Blast == null || _Hole.IsVisible() == false)
                return;

            // The outline colour is the layer colour, adjusted by GetColor for the current view. A
            // locked layer overrides it with red so locked holes stand out.
            Color holeCol = glControl.GetColor(_Hole.Layer.LayerColor);
            Color shadowHoleCol = holeCol;
            if (_Hole.Layer.Locked)
                holeCol = Color.Red;

            // The collar fill encodes loading state. It is white (through GetBackgroundColor) for
            // an empty hole, green when the loading was manually edited, and aqua otherwise. These
            // are the same three states, in the same colours, that DrawHoleStateLegend explains.
            Color backCol = glControl.GetBackgroundColor(Color.White);
            var designCollar = _Hole.DesignCoords;
            // actualCollar is Coords only when the hole reports an actual collar, and null
            // otherwise. Several later branches key on it, so a hole without an actual collar
            // never draws the actual symbol or the collar displacement line.
            var actualCollar = _Hole.HasActualCollar() ? _Hole.Coords : null;

            if (_Hole.Loading.IsHoleEmpty() == false)
                backCol = _Hole.Loading.ManuallyEditted ? glControl.GetBackgroundColor(Color.Green) : glControl.GetBackgroundColor(Color.Aqua);

            // Line width and stipple are reset first so settings left by earlier drawing do not
            // leak into the collar circles.
            GL.LineWidth(1);
            GL.Disable(EnableCap.LineStipple);
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar))
            {
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                // The best collar is drawn at depth range 0.999. Under the default less-than depth
                // test, a smaller far limit compresses this circle's depths toward the near plane,
                // so it stays in front of geometry drawn at the full 0..1 range.
                DrawHole(_Hole.Coords, mode, holeCol, backCol, 0.999);

                // Draw the target circle.
                if (BlastContext.Context.HoleTargetRadius > 0)
                {
                    DrawWorldCircle(glControl.WorldToVector3(_Hole.Coords), (float)BlastContext.Context.HoleTargetRadius);
                }
            }
            // Draw the Hole Collar
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && designCollar != null)
            {
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                // When an actual collar exists and is on show, either directly or through the best
                // collar, the design collar is drawn all black. This sets it apart from the
                // coloured actual symbol at the real position.
                if (actualCollar != null && (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar)))
                {
                    DrawHole(designCollar, mode, glControl.GetColor(Color.Black), glControl.GetColor(Color.Black), 0.999);
                }
                else
                {
                    DrawHole(designCollar, mode, holeCol, backCol, 0.999);
                }

                // Draw the target circle.
                if (BlastContext.Context.HoleTargetRadius > 0)
                {
                    DrawWorldCircle(glControl.WorldToVector3(designCollar), (float)BlastContext.Context.HoleTargetRadius);
                }
            }
            // Draw the Actual (imported) Hole Collar
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && actualCollar != null)
            {
                // The same layer-colour and lock rule as at the start of Draw, applied again
                // before the actual collar is drawn.
                holeCol = glControl.GetColor(_Hole.Layer.LayerColor);
                if (_Hole.Layer.Locked)
                    holeCol = Color.Red;

                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                // Drawn at depth range 0.998, one step nearer than the 0.999 used for the design
                // collar. Where the two circles overlap, the actual collar wins the depth test.
                DrawHole(actualCollar, mode, holeCol, backCol, 0.998);

                // Draw the target circle.
                if (BlastContext.Context.HoleTargetRadius > 0)
                {
                    DrawWorldCircle(glControl.WorldToVector3(actualCollar), (float)BlastContext.Context.HoleTargetRadius);
                }
            }
            // Draw a line from the Hole Collar to the Actual (imported) Hole Collar
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) && designCollar != null && actualCollar != null)
            {
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                GL.Color3(glControl.GetColor(Color.LightGray));
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(designCollar));
                GL.Vertex3(glControl.WorldToVector3(actualCollar));
                GL.End();
            }
            // Draw the hole flags
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || designCollar == null)
            {
                DrawHoleFlags(_Hole.Coords);
            }
            else
            {
                DrawHoleFlags(designCollar);
            }

            // Draw Grade
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && SPFeatures.AdvDrilling && _Hole.DesignGradeRL != null)
            {
                DrawGrade(_Hole.GradePt);
            }
            // Draw the hole actual track as lines
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestTrack))
            {
                // The best track is gray when an actual collar exists and dark gray when it does
                // not. It is drawn 2 px wide and dotted, and both settings are restored afterwards
                // so later elements start from 1 px solid.
                if (actualCollar != null)
                    GL.Color3(glControl.GetColor(Color.Gray));
                else
                    GL.Color3(glControl.GetColor(Color.DarkGray));
                GL.LineWidth(2f);
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
                GL.End();

                GL.LineWidth(1f);
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

                // Draw a point at the Hole Toe
                DrawToe(_Hole.ToePt, mode);
            }
            // Draw the design track as lines
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && _Hole.DesignCoords != null && _Hole.DesignToe != null)
            {
                // Design track: dark gray, 2 px, dotted. Width and style are restored to 1 px
                // solid afterwards.
                GL.Color3(glControl.GetColor(Color.DarkGray));
                GL.LineWidth(2f);
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords));
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignToe));
                GL.End();

                GL.LineWidth(1f);
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            // Same toe projection as in DrawForPicking. The dipped track is drawn blue and
            // dot-dashed, and the style is set back to solid afterwards.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack) && _Hole.MeasuredLength != null)
            {
                T3DVector p1 = _Hole.MeasuredCoords ?? _Hole.Coords;
                T3DVector p2 = new T3DVector();
                if (_Hole.MeasuredToe != null)
                {
                    p2 = _Hole.MeasuredToe;
                }
                else
                {
                    double r = (double)_Hole.MeasuredLength * Math.Sin(_Hole.MeasuredAngle ?? _Hole.Angle);
                    p2.X = p1.X + r * Math.Sin(_Hole.MeasuredBearing ?? _Hole.Bearing);
                    p2.Y = p1.Y + r * Math.Cos(_Hole.MeasuredBearing ?? _Hole.Bearing);
                    p2.Z = p1.Z -(double)_Hole.MeasuredLength * Math.Cos(_Hole.MeasuredAngle ?? _Hole.Angle);
                }
                GL.Color3(glControl.GetColor(Color.Blue));
                GL.LineWidth(1f);
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.DotDash);
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(p1));
                GL.Vertex3(glControl.WorldToVector3(p2));
                GL.End();

                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            // Draw the hole drilled track as lines
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.DrilledCoords != null && _Hole.DrilledToe != null)
            {
                // Drilled track: red, dashed, 1 px.
                GL.Color3(glControl.GetColor(Color.Red));
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                GL.LineWidth(1f);
                GL.Begin(PrimitiveType.LineStrip);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DrilledCoords));
                GL.Vertex3(glControl.WorldToVector3(_Hole.DrilledToe));
                GL.End();

                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            // Draw the boretrak hole track as lines
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation) && _Hole.HasBoretrakData() && !Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                // It is also skipped when the actual charge track is shown and the hole has actual
                // charging data, since those decks also follow the deviated track. In every other
                // case the surveyed line is drawn blue at 2 px.
                if (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack) || !_Hole.HasActualChargingData())
                {
                    GL.Color3(glControl.GetColor(Color.Blue));
                    GL.LineWidth(2f);
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                    foreach (var p in _Hole.Boretrack.TrakPolyline)
                    {
                        GL.Vertex3(glControl.WorldToVector3(p));
                    }
                    GL.End();
                    GL.LineWidth(1f);
                }
            }

            // Draw the charges, coloured by deck
            int horizo = ALL_HORIZONS_MASK;
            // Same horizon-mask choice as in picking: the blast's calculation mask for strata
            // timing with the feature enabled, otherwise all horizons.
            if (Blast?.SPDesignData.EBSStrataTiming == true && SPFeatures.StrataBlasting)
            {
                horizo = Blast.HorizonCalculationMask;
            }
            if (!_Hole.Loading.IsEmpty && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                bool drawDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                double segLength = 1;
                if (!drawDeviation)
                    segLength = 100;

                // Stipple is switched off so deck cylinders and lines draw solid whatever style
                // the earlier tracks left behind.
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(2f);
                // The radius is 2.4 pixels converted to metres. For example, at 10 pixels per
                // metre it is 0.24 m, so the cylinder stays about 4.8 px across at any zoom.
                double radius = 2.4 / glControl.PixelsPerMetre();
                double lastDeckEnd = 0;
                // Points here are shifted by glControl.Origin directly, because CreateCone
                // receives these vectors as given rather than through WorldToVector3. lastPoint
                // starts at depth 0, the collar.
                T3DVector lastPoint = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;
                // lastDeckEnd and lastPoint carry over from one deck to the next, so each deck's
                // cylinders begin where the previous drawn cylinder ended. Decks rejected by the
                // horizon mask do not move them.
                foreach (var deck in _Hole.Loading.Decks)
                {
                    if (0 != (horizo & SPBlast.GetHorizonMask(_Hole.DepthToHorizon(deck.DeckStart))))
                    {
                        GL.Color3(glControl.GetColor(LoadingColourLookup.GetDeckColor(deck)));
                        if (DRAW_CYLINDER)
                        {
                            // Trace with segLength 1, decks 0–3 then 5–8. The first deck gives
                            // cones 0→0, 0→1, then 1→3 after the loop. The second deck gives 3→3,
                            // 3→4, 4→5, 5→6, then 6→8. The gap from 3 to 5 is therefore drawn in
                            // the second deck's colour.
                            while (lastDeckEnd + segLength < deck.DeckEnd)
                            {
                                T3DVector newPoint = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;

                                OpenGLHelperClass.CreateCone(lastPoint, newPoint, radius, radius, 6, 0, 2 * Math.PI);
                                lastPoint = newPoint;

                                lastDeckEnd++;
                            }
                            // Jump to the exact deck end after the whole-metre steps, so the last
                            // cone of the deck ends on its true depth rather than on a step
                            // boundary.
                            lastDeckEnd = deck.DeckEnd;
                            var newP = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;

                            OpenGLHelperClass.CreateCone(lastPoint, newP, radius, radius, 6, 0, 2 * Math.PI);
                            lastPoint = newP;
                        }
                        else
                        {
                            GL.Begin(PrimitiveType.LineStrip);
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckStart, drawDeviation)));
                            // In the line-strip branch, lastDeckEnd is reused as the loop counter.
                            // Each strip starts and ends exactly at its deck's own limits, so no
                            // gaps are filled here.
                            for (lastDeckEnd = deck.DeckStart; lastDeckEnd + segLength < deck.DeckEnd; lastDeckEnd++)
                            {
                                GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(lastDeckEnd, drawDeviation)));
                            }
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckEnd, drawDeviation)));
                            GL.End();
                        }
                    }
                }

                // Width is restored to 1 px for whatever is drawn after the decks.
                GL.LineWidth(1f);
            }
            // The actual (as-loaded) charge track is drawn in deck colours. Empty decks are
            // skipped in both the cylinder and line branches.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualChargeTrack))
            {
                bool drawDeviation = Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation);
                double segLength = 1;
                if (!drawDeviation)
                    segLength = 100;

                if (DRAW_CYLINDER)
                {
                    // Cylinder chaining as for the planned decks, again starting from the collar
                    // at depth 0. Skipped empty decks leave their span to be covered by the next
                    // non-empty deck's cylinders.
                    double lastDeckEnd = 0;
                    T3DVector lastPoint = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;

                    double radius = 2.4 / glControl.PixelsPerMetre();

                    foreach (var deck in _Hole.ActualLoading.Decks.Where(x => !x.IsEmpty))
                    {
                        GL.Color3(glControl.GetColor(LoadingColourLookup.GetDeckColor(deck)));
                        while (lastDeckEnd + segLength < deck.DeckEnd)
                        {
                            T3DVector newPoint = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;

                            OpenGLHelperClass.CreateCone(lastPoint, newPoint, radius, radius, 6, 0, 2 * Math.PI);
                            lastPoint = newPoint;
                            lastDeckEnd++;
                        }
                        lastDeckEnd = deck.DeckEnd;
                        var nP = _Hole.GetPointDownHole(lastDeckEnd, drawDeviation) - glControl.Origin;
                        OpenGLHelperClass.CreateCone(lastPoint, nP, radius, radius, 6, 0, 2 * Math.PI); lastPoint = nP;
                    }
                }
                else
                {
                    GL.Disable(EnableCap.LineStipple);
                    GL.LineWidth(3f);
                    // Depth range 0..0.9 pulls these 3 px lines in front of geometry drawn at the
                    // full range, such as the planned deck lines. The range and the width are
                    // restored after the loop.
                    GL.DepthRange(0, 0.9);
                    foreach (var deck in _Hole.ActualLoading.Decks.Where(x => !x.IsEmpty))
                    {
                        GL.Color3(glControl.GetColor(LoadingColourLookup.GetDeckColor(deck)));
                        GL.Begin(PrimitiveType.LineStrip);
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckStart, drawDeviation)));
                        for (double depth = deck.DeckStart; depth + segLength < deck.DeckEnd; depth++)
                        {
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(depth, drawDeviation)));
                        }
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckEnd, drawDeviation)));
                        GL.End();
                    }
                    GL.DepthRange(0, 1);
                    GL.LineWidth(1f);
                }
            }

            // Draw the header-style descretised depth profile
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleProfile))
            {
                // The deviation profile is preferred, with the base profile as fallback. When
                // neither exists, nothing is drawn. With a profile but no EditVertProfile, an
                // empty Begin/End pair is issued.
                SPProfile profile = _Hole.DevProfile ?? _Hole.BaseProfile;

                if (profile != null)
                {
                    GL.Color3(glControl.GetColor(Color.Blue));
                    GL.Begin(PrimitiveType.LineStrip);
                    if (profile.EditVertProfile != null)
                    {
                        foreach (var vertex in profile.EditVertProfile)
                        {
                            GL.Vertex3(glControl.WorldToVector3(vertex));
                        }
                    }
                    GL.End();
                }
            }
            // Draw the horizon crosses
            DrawIntercepts(Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DrawCoal));

            // Labels need the layer's ShowLabels flag and are left out in Shadow and
            // StretchOutline modes.
            if (_Hole.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Shadow) && !mode.Contains(ViewObjectMode.StretchOutline))
            {
                #region Text
                Color col = glControl.GetColor(Color.Black);
                // The hole builds its own text blocks from these colours: black text on the view
                // background, plus blue, purple and red on the left block and blue on the right.
                // The hole legend uses the same colours for its rows.
                TextBlock leftText = _Hole.GetLeftTextBlock(col, glControl.BackColor, glControl.GetColor(Color.Blue), glControl.GetColor(Color.Purple), glControl.GetColor(Color.Red));
                col = glControl.GetColor(Color.Black);
                TextBlock rightText = _Hole.GetRightTextBlock(col, glControl.BackColor, glControl.GetColor(Color.Blue));

                bool holeVisible;
                Point p = new Point();
                // The anchor follows the first collar type that is visible, in this order: best
                // collar, actual collar, design collar (falling back to Coords), grade point. When
                // none is shown, the anchor is Point.Empty and the hole counts as not visible.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar))
                {
                    holeVisible = glControl.WorldToGLScreen(_Hole.Coords, out p);
                }
                else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar))
                {
                    holeVisible = glControl.WorldToGLScreen(_Hole.Coords, out p);
                }
                else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))
                {
                    holeVisible = glControl.WorldToGLScreen(_Hole.DesignCoords ?? _Hole.Coords, out p);
                }
                else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                {
                    holeVisible = glControl.WorldToGLScreen(_Hole.GradePt, out p);
                }
                else
                {
                    holeVisible = false;
                    p = Point.Empty;
                }

                // The anchor must both project and lie inside the screen. In Drag mode the text is
                // drawn regardless.
                holeVisible &= glControl.PtInScreen(p);
                if (holeVisible || mode.Contains(ViewObjectMode.Drag))
                {
                    RectangleF extents = glControl.MeasureString("A");
                    // The offset scales with the size of an "A". Example: an "A" 8 px wide with
                    // TextXOffset 3 gives deltaX = 8·3/2 = 12 px.
                    int deltaX = Convert.ToInt32((extents.Width * Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset)) / 2d);
                    int deltaY = Convert.ToInt32((extents.Height * Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset)) / 2d);
                    // Depth test is off while the text is drawn so tracks and decks cannot hide
                    // it, then it is turned back on.
                    GL.Disable(EnableCap.DepthTest);
                    leftText.Draw(glControl, p, deltaX, deltaY, Blast.HoleVisibilityMgr.TextAngle);
                    // The right block gets the mirrored horizontal offset, so the two blocks move
                    // apart or together symmetrically about the anchor.
                    rightText.Draw(glControl, p, 0 - deltaX, deltaY, Blast.HoleVisibilityMgr.TextAngle);
                    GL.Enable(EnableCap.DepthTest);
                }
                #endregion Text
            }

            #region Encoder
            // Encoder tags are drawn only while the encoder layer is visible.
            if (Blast.LayerManager.IsLayerVisible(ENCODER_LAYER))
            {
                // With an encoder filter set, at most one tag is drawn, at the collar, and only if
                // this hole starts an encoding path under the current horizon and charge filters.
                if (Blast.EncoderFilter > -1)
                {
                    if (_Hole.IsEncodingPathStart(-1, Blast.HorizonFilter, Blast.ChargeFilter, out int horizon))
                    {
                        DrawEncoder(_Hole.Coords, horizon, Blast.ChargeFilter, Blast.HorizonFilter, _Hole.EncodingPathCount(-1, Blast.HorizonFilter, Blast.ChargeFilter));
                    }
                }
                else
                {
                    // Without a filter, every outgoing encoder link is considered, but only path
                    // starts get a tag.
                    foreach (var link in _Hole.NextEncoderLinks)
                    {
                        // A previous link with the same encoder and horizon means the path reaches
                        // this hole from an earlier one. When the link's ChargeNum is 0, any
                        // charge matches; otherwise the charge numbers must be equal too. A link
                        // with such a match gets no tag here.
                        var prev = _Hole.PrevEncoderLinks.FirstOrDefault(e => e.Encoder == link.Encoder && e.Horizon == link.Horizon && (link.ChargeNum == 0 || e.ChargeNum == link.ChargeNum));
                        if (prev == null)
                        {
                            int horiz = ALL_HORIZONS_MASK;
                            if (Blast?.SPDesignData.EBSStrataTiming == true && SPFeatures.StrataBlasting)
                            {
                                horiz = Blast.HorizonCalculationMask;
                            }
                            // Links whose horizon is excluded by the strata mask are skipped,
                            // using the same mask rule as the decks.
                            if (0 != (SPBlast.GetHorizonMask(link.Horizon) & horiz))
                            {
                                // An ActiveChargeNum of zero or less means no charge is selected,
                                // so links for every charge are tagged.
                                if (Blast.ActiveChargeNum <= 0 || link.ChargeNum == Blast.ActiveChargeNum)
                                {
                                    var loc = _Hole.Coords;
                                    // With charges shown, the tag sits on the charge's position
                                    // down the hole instead of the collar.
                                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
                                        loc = _Hole.GetEncoderPathPosition(link.Horizon, link.ChargeNum);

                                    DrawEncoder(loc, link.Encoder, link.ChargeNum, link.Horizon, _Hole.EncodingPathCount(link.Encoder, link.Horizon, link.ChargeNum));
                                }
                            }
                        }
                    }
                }
            }
            #endregion Encoder

            // Draw Bitmap for gridded firing hole overlaps
            if (_Hole.HoleFiringOverlap)
            {
                // Holes flagged with a firing overlap get the grid overlay bitmap over the collar.
                DrawBitmap();
            }


        }

        /// <summary>
        /// Upper-cases only the first character and leaves the rest as is. Example: "all" becomes
        /// "All". Null or empty input is returned unchanged.
        /// </summary>
        string ProperCase(string instr)
        {
            if (String.IsNullOrEmpty(instr)) return instr;
            instr = char.ToUpper(instr[0]) + instr.Substring(1);
            return instr;
        }
        #region Encoder
        /// <summary>
        /// Draws a filled pentagon tag pointing at the hole, with two centred label rows:
        /// horizon/charge on one and encoder/connection count on the other.
        /// </summary>
        void DrawEncoder(T3DVector loc, int encoder, int charge, int horizon, int numConnected)
        {
            // Encoders the visibility manager has hidden produce no tag.
            if (!Blast.HoleVisibilityMgr.IsGIDVisible(encoder))
                return;

            Color col = glControl.GetColor(Color.Blue);
            // With an encoder filter active, tags of other encoders turn light gray and the
            // filtered encoder stays blue.
            if (Blast.EncoderFilter != -1 && encoder != Blast.EncoderFilter)
                col = glControl.GetColor(Color.LightGray);

            Color txtCol = glControl.GetColor(Color.White);

            // Charge 0 means the link covers every charge, so the label reads "All" instead of a
            // charge number.
            var horizonLabel = $"H{horizon} C{charge}";
            if(charge == 0)
            {
                horizonLabel = $"H{horizon} {ProperCase(StrResources.stAll)}";
            }
            // The encoder index is shown one-based. numConnected comes from EncodingPathCount.
            var encoderLabel = string.Format("{0} {1} {2}", BlastContext.Context.GIDName, encoder + 1, numConnected);

            var extents = glControl.MeasureString("fg");
            int height = Convert.ToInt32(extents.Height);
            int heightOff = height / 2;

            var horizonWidth = glControl.MeasureString(horizonLabel).Width;
            var encoderWidth = glControl.MeasureString(encoderLabel).Width;

            int halfWidth = Convert.ToInt32(Math.Max(horizonWidth, encoderWidth) / 2);
            // Example: "fg" 12 px wide and labels 40 and 56 px wide give halfWidth 28 and width
            // 12/4 + 28 = 31 px each side of the tip.
            int width = Convert.ToInt32(extents.Width) / 4 + halfWidth;

            // No tag is drawn when the location does not project onto the view.
            if (glControl.WorldToGLScreen(loc.X, loc.Y, loc.Z, out Point pt))
            {
                GL.Color3(col);
                GL.LineWidth(2);
                glControl.Prepare2DGraphics();
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Polygon);
                // The tip vertex sits on the hole. The other four vertices form a box offset in −Y
                // by heightOff to heightOff + 2·height, wide enough for both rows.
                GL.Vertex2(pt.X, pt.Y);
                GL.Vertex2(pt.X + width, pt.Y - heightOff);
                GL.Vertex2(pt.X + width, pt.Y - heightOff - height * 2);
                GL.Vertex2(pt.X - width, pt.Y - heightOff - height * 2);
                GL.Vertex2(pt.X - width, pt.Y - heightOff);
                GL.End();
                // Both labels are centred on the tip's X. The horizon row sits at heightOff and
                // the encoder row one text height further along −Y.
                glControl.DrawString(horizonLabel, new Point(pt.X - (int)horizonWidth / 2, pt.Y - heightOff), txtCol);
                glControl.DrawString(encoderLabel, new Point(pt.X - (int)encoderWidth / 2, pt.Y - heightOff - height), txtCol);
                glControl.End2DGraphics();
                GL.LineWidth(1);
            }
        }

        #endregion
        /// <summary>
        /// Draw the selection grips for the hole
        /// </summary>
        public override void ShowSelection()
        {
            // The grip sits on Coords when the best or actual collar is shown or there is no
            // design position, and on the design collar otherwise. This matches where Draw puts
            // the flags.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BestCollar) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar) || _Hole.DesignCoords == null)
            {
                glControl.DrawGrip(_Hole.Coords, Entity.Layer.Locked);
            }
            else
            {
                glControl.DrawGrip(_Hole.DesignCoords, Entity.Layer.Locked);
            }
        }

        /// <summary>
        /// Draw a line from the hole to a specified location, offset from the hole
        /// </summary>
        /// <param name="gripIndex">Number of grip being dragged</param>
        /// <param name="offset">Amount to offset hole by when showing outline</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.LineWidth(1);
            // Only the collar circle is drawn, at the hole position plus the offset, in the layer
            // colour on a white-based background. The empty mode set leaves out the
            // unassigned-detonator arrow.
            DrawHole(T3DVector.Add(_Hole.Coords, offset), new Set<ViewObjectMode>(), glControl.GetColor(_Hole.Layer.LayerColor), glControl.GetBackgroundColor(Color.White));
            return;
        }

        /// <summary>
        /// Draw a line from the hole to a specified location, offset from the hole
        /// </summary>
        /// <param name="offset">Amount to offset hole by when showing outline</param>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.LineWidth(1);
            // Same outline as for stretching: the collar circle moved by the drag offset.
            DrawHole(T3DVector.Add(_Hole.Coords, offset), new Set<ViewObjectMode>(), glControl.GetColor(_Hole.Layer.LayerColor), glControl.GetBackgroundColor(Color.White));
            return;
        }

        /// <summary>
        /// Expands rectangle to include the hole
        /// </summary>
        /// <param name="rect">Rectangle bounding the block</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Extents cover the collar, grade point and toe. Design, drilled and surveyed points
            // are not included, so a far-deviated track may fall outside a zoom-to-extents view.
            rect.Include(_Hole.Coords);
            rect.Include(_Hole.GradePt);
            rect.Include(_Hole.ToePt);
        }

        /// <summary>
        /// Test whether this object can join to another in the snapped direction
        /// </summary>
        /// <param name="mouseX">X coordinate of mouse position</param>
        /// <param name="mouseY">Y coordinate of mouse position</param>
        /// <param name="targetGrip">Grip to join</param>
        /// <param name="coords">Set to joined coordinates if object can join</param>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Grip 0 snaps to the collar and grip 1 to the toe. Any other value projects the mouse
            // onto the hole on screen.
            if (targetGrip == 0)
            {
                coords.AssignData(_Hole.Coords);
                return true;
            }
            // The toe is the design toe when one exists, otherwise ToePt. With the dipped track
            // shown and a measured length present, ToePt is used even when a design toe exists.
            var pt = _Hole.DesignToe ?? _Hole.ToePt;

            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack))
            {
                if (_Hole.MeasuredLength != null)
                {
                    pt = _Hole.ToePt;
                }
            }

            if (targetGrip == 1)
            {
                coords.AssignData(pt);
                return true;
            }
            // Get the ray
            T3DVector ray = new T3DVector(mouseX, mouseY, 0);
            Point glPt;
            // Collar and toe are projected to screen coordinates so the mouse position can be
            // compared with them in 2D.
            glControl.WorldToScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out glPt);
            Point endPt;
            glControl.WorldToScreen(pt.X, pt.Y, pt.Z, out endPt);
            T3DVector p1 = new T3DVector(glPt.X, glPt.Y, 0);
            T3DVector p2 = new T3DVector(endPt.X, endPt.Y, 0);
            T3DVector closest = new T3DVector();
            // dist is the fraction along the collar-to-toe segment on screen; it is turned into
            // the fraction along the 3D track whose projection lies there. 0 gives the collar, 1
            // the toe.
            EVGeometricAlgor.FindClosestApproachSegment(ray, p1, p2, closest, out double dist);
            dist = glControl.WorldFraction(_Hole.Coords, pt, dist);

            // Interpolate along the hole by the found distance
            coords.X = _Hole.Coords.X + dist * (pt.X - _Hole.Coords.X);
            coords.Y = _Hole.Coords.Y + dist * (pt.Y - _Hole.Coords.Y);
            coords.Z = _Hole.Coords.Z + dist * (pt.Z - _Hole.Coords.Z);
            return true;
        }

        /// <summary>
        /// Determine if a specific gripped port can be joined to
        /// </summary>
        /// <param name="grip">grep number (0=Start, 1=End)</param>
        public override bool CanJoin(int grip)
        {
            // Every grip index reports as joinable. Join decides where the snap lands.
            return true;
        }

        /// <summary>
        /// True if the view object can stretch
        /// </summary>
        public override bool Stretchable => false;
        #region Legends

        /// <summary>
        /// Draw map legend of hole colours
        /// </summary>
        /// <param name="blast">SPBlast</param>
        /// <param name="glControl">Control to draw on</param>
        /// <param name="leftTopLegendOffset">Height offset for next legend</param>
        public static void DrawHoleLegend(SPBaseBlast blast, EVOpenGLControl glControl, ref int leftTopLegendOffset)
        {
            // Any exception while building or drawing the legend is caught below, so a bad legend
            // cannot break the rest of the frame.
            try
            {
                // The legend circle sits 75 px from the left edge. Its Y is the control height
                // minus the offset accumulated by legends drawn before it.
                Point pt = new Point(75, glControl.Height - leftTopLegendOffset);

                TextBlock v1 = TextBlock.CreateLeftBlock();
                Color col = glControl.GetColor(Color.Black);
                // The left block lists, in this order, the rows that appear left of a hole when
                // each value is shown. Sequence and ChargeSequence both add the same sequence
                // text, so it appears twice when both are on.
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole))
                {
                    v1.Add(StrResources.stHoleLegendDeckWeight, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Sequence))
                {
                    v1.Add(StrResources.stHoleLegendSequence, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                {
                    v1.Add(StrResources.stHoleLegendDecks, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ChargeSequence))
                {
                    v1.Add(StrResources.stHoleLegendSequence, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                {
                    v1.Add(StrResources.stHoleLegendDelayNum, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                {
                    // Surface and program delay rows are red, and the in-hole rows are purple and
                    // blue. These match the colours Draw passes to GetLeftTextBlock.
                    v1.Add(StrResources.stHoleLegendSurfaceDelay, Color.Red, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ProgramTime))
                {
                    v1.Add(StrResources.stHoleLegendProgramDelay, Color.Red, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeNominal))
                {
                    v1.Add(StrResources.stHoleLegendInHole2, glControl.GetColor(Color.Purple), glControl.BackColor);
                    v1.Add(StrResources.stHoleLegendInHole, glControl.GetColor(Color.Blue), glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.IkonDetonatorIds))
                {
                    v1.Add(StrResources.stHoleLegendIkonID, col, glControl.BackColor);
                }
                // The three wireless id rows appear only when the blast's default values report a
                // wireless setup.
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDrxId) && blast.SPDefaultValues.IsWireless())
                {
                    v1.Add(StrResources.stHoleLegendWebsDrx, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessBoosterId) && blast.SPDefaultValues.IsWireless())
                {
                    v1.Add(StrResources.stHoleLegendWebsBooster, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDetId) && blast.SPDefaultValues.IsWireless())
                {
                    v1.Add(StrResources.stHoleLegendWebsDet, col, glControl.BackColor);
                }

                // The right block holds the values shown to the right of a hole, again in the
                // order they are added.
                TextBlock v2 = TextBlock.CreateRightBlock();
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleAngleFrontRow))
                {
                    v2.Add(StrResources.stHoleLegendHoleAngleFrontRow, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle))
                {
                    v2.Add(StrResources.stHoleLegendAngle, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                {
                    v2.Add(StrResources.stHoleLegendHoleID, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation))
                {
                    v2.Add(StrResources.stHoleLegendElevation, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleToeRL))
                {
                    v2.Add(StrResources.stHoleLegendToeRL, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter))
                {
                    v2.Add(StrResources.stHoleLegendDiam, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth))
                {
                    v2.Add(StrResources.stHoleLegendDepth, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing))
                {
                    v2.Add(StrResources.stHoleLegendBearing, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Subdrill))
                {
                    v2.Add(StrResources.stHoleLegendSubdrill, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Temperature))
                {
                    v2.Add(StrResources.stHoleLegendTemperature, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SpecificEnergy))
                {
                    v2.Add(StrResources.stSpecificEnergyLegend, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FragmentationPrediction))
                {
                    v2.Add(StrResources.stHoleLegendFragmentation, col, glControl.BackColor);
                }
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.StemmingAmt))
                {
                    v2.Add(StrResources.stHoleLegendStemming, col, glControl.BackColor);
                }

                RectangleF extents = glControl.MeasureString("A");

                // Both blocks are anchored at the same point with no offsets, one to each side, so
                // the key mirrors how labels sit around a real collar.
                v1.Draw(glControl, pt, 0, 0, 0);
                v2.Draw(glControl, pt, 0, 0, 0);

                // Color.Empty gives an outline-only circle between the two blocks.
                DrawHoleCircle(glControl, pt, Color.Empty);

                // Reserves the taller block plus two spare lines and 20 px. Example: 5 rows at 12
                // px give (5 + 2)·12 + 20 = 104.
                leftTopLegendOffset += Convert.ToInt32((Math.Max(v2.Items.Count, v1.Items.Count) + 2) * extents.Height) + 20;
            }
            catch (Exception e)
            {
                var now = DateTime.Now;
                // Logs on the first failure, then again only once more than
                // LEGEND_ERROR_SAMPLING_PERIOD has passed since the last logged one.
                if (lastHoleLegendErrorLogged == null || now.Subtract((DateTime)lastHoleLegendErrorLogged) > LEGEND_ERROR_SAMPLING_PERIOD)
                {
                    AppUtils.LogSession(string.Format("An error occurred drawing the Hole Legend:{0}{1}", Environment.NewLine, e));
                    lastHoleLegendErrorLogged = now;
                }
                // A red notice is drawn near the lower-left corner instead. If even that fails,
                // the empty catch swallows the error.
                try
                {
                    RectangleF size = glControl.MeasureString(StrResources.stErrorOccurredDrawingHoleLegend);
                    glControl.DrawString(StrResources.stErrorOccurredDrawingHoleLegend, new Point(10, glControl.Height - 10), Color.Red);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Clears both throttle timestamps so the next failure of either legend is logged at once.
        /// </summary>
        public static void ResetErrorSampling()
        {
            lastHoleLegendErrorLogged = null;
            lastHoleStateLegendErrorLogged = null;
        }

        /// <summary>
        /// A filled circle of HOLE_RADIUS in innerColor, then a black outline. Passing Color.Empty
        /// skips the fill.
        /// </summary>
        public static void DrawHoleCircle(EVOpenGLControl glControl, Point loc, Color innerColor)
        {
            glControl.Prepare2DGraphics();
            if (innerColor != Color.Empty)
            {
                GL.Color3(innerColor);
                glControl.DrawCircle2D(loc.X, loc.Y, HOLE_RADIUS, true);
            }
            GL.Color3(glControl.GetColor(Color.Black));
            glControl.DrawCircle2D(loc.X, loc.Y, HOLE_RADIUS, false);

            glControl.End2DGraphics();
        }

        /// <summary>
        /// Draw hole state legend
        /// </summary>
        /// <param name="glControl">Control to draw on</param>
        /// <param name="leftTopLegendOffset">Height offset for next legend</param>
        public static void DrawHoleStateLegend(SPBaseBlast blast, EVOpenGLControl glControl, ref int leftTopLegendOffset)
        {
            // Circles are drawn at x 45 and their text at x 55, starting at the shared offset.
            Point loc = new Point(45, glControl.Height - leftTopLegendOffset);
            Point textLoc = new Point(55, glControl.Height - leftTopLegendOffset);
            Rectangle extents = Rectangle.Truncate(glControl.MeasureString("A"));

            // Text is moved half a text height so each label lines up with its circle.
            textLoc.Offset(0, extents.Height / 2);
            try
            {
                DrawHoleCircle(glControl, loc, glControl.GetColor(Color.Aqua));
                glControl.DrawString(StrResources.stHoleStateLegend6, textLoc, glControl.GetColor(Color.Black));
                // Each following row moves by one text height in −Y.
                loc.Offset(0, -extents.Height);
                textLoc.Offset(0, -extents.Height);
                DrawHoleCircle(glControl, loc, glControl.GetColor(Color.Green));
                glControl.DrawString(StrResources.stHoleStateLegend9, textLoc, glControl.GetColor(Color.Black));
                loc.Offset(0, -extents.Height);
                textLoc.Offset(0, -extents.Height);
                DrawHoleCircle(glControl, loc, glControl.GetColor(Color.White));
                glControl.DrawString(StrResources.stHoleStateLegend7, textLoc, glControl.GetColor(Color.Black));

                // Reserves five text heights plus 20 px, although three rows are drawn.
                leftTopLegendOffset += 5 * extents.Height + 20;
            }
            catch (System.Exception e)
            {
                var now = DateTime.Now;
                if (lastHoleStateLegendErrorLogged == null || now.Subtract((DateTime)lastHoleStateLegendErrorLogged) > LEGEND_ERROR_SAMPLING_PERIOD)
                {
                    AppUtils.LogSession(string.Format("An error occurred drawing the Hole State Legend:{0}{1}", Environment.NewLine, e));
                    lastHoleStateLegendErrorLogged = now;
                }
                try
                {
                    RectangleF size = glControl.MeasureString(StrResources.stErrorOccurredDrawingHoleStateLegend);
                    // The error notice goes one row beyond the last circle position reached.
                    loc.Offset(0, -extents.Height);
                    glControl.DrawString(StrResources.stErrorOccurredDrawingHoleStateLegend, loc, Color.Red);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Draw hole flag legend
        /// </summary>
        /// <param name="glControl">Control to draw on</param>
        /// <param name="leftTopLegendOffset">Height offset for next legend</param>
        public static void DrawHoleFlagsLegend(SPBaseBlast blast, EVOpenGLControl glControl, ref int leftTopLegendOffset)
        {
            // Same layout as the state legend: circles at x 45, text at x 55.
            Point loc = new Point(45, glControl.Height - leftTopLegendOffset);
            Point textLoc = new Point(55, glControl.Height - leftTopLegendOffset);
            Rectangle extents = Rectangle.Truncate(glControl.MeasureString("A"));

            textLoc.Offset(0, extents.Height / 2);


            try
            {
                //Generic
                if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseGeneric))
                {
                    // The generic scheme shows one row per entry of FLAGS, with its configured
                    // colour and type name.
                    foreach (var flag in FLAGS)
                    {
                        DrawHoleCircle(glControl, loc, glControl.GetColor(blast.HoleVisibilityMgr.HoleColors[flag]));
                        glControl.DrawString(blast.HoleVisibilityMgr.TypeNames[flag], textLoc, glControl.GetColor(Color.Black));
                        loc.Offset(0, -extents.Height);
                        textLoc.Offset(0, -extents.Height);
                    }
                }
                //Hole Types
                else if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseHoleTypes))
                {
                    for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
                    {
                        // FlagsHoleType1 + i assumes the hole-type flags are consecutive enum values
                        // in hole-type order. Reordering the enum would mismatch colours and
                        // names.
                        SPHoleVisibilityType flag = SPHoleVisibilityType.FlagsHoleType1 + i;
                        DrawHoleCircle(glControl, loc, glControl.GetColor(blast.HoleVisibilityMgr.HoleColors[flag]));
                        glControl.DrawString(blast.HoleTypeNames[i], textLoc, glControl.GetColor(Color.Black));
                        loc.Offset(0, -extents.Height);
                        textLoc.Offset(0, -extents.Height);
                    }
                }
                //Material Type
                else if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseMaterialTypes))
                {
                    for (int i = 0; i < CDDefinitions.MAX_MATERIAL_TYPES; i++)
                    {
                        // FlagsMaterialType1 + i assumes the material-type flags are
                        // consecutive enum values in material-type index order.
                        var flag = SPHoleVisibilityType.FlagsMaterialType1 + i;
                        DrawHoleCircle(glControl, loc, glControl.GetColor(blast.HoleVisibilityMgr.HoleColors[flag]));
                        glControl.DrawString(blast.SPDefaultValues.MaterialTypes[i], textLoc, glControl.GetColor(Color.Black));
                        loc.Offset(0, -extents.Height);
                        textLoc.Offset(0, -extents.Height);
                    }
                }
                else if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseEbsExceptions))
                {
                    // One row per logging exception, coloured from HoleColors. The markers on the
                    // map use fixed colours chosen in DrawEbsExceptionsCircles.
                    foreach (var flag in EBS_EXCEPTIONS)
                    {
                        DrawHoleCircle(glControl, loc, glControl.GetColor(blast.HoleVisibilityMgr.HoleColors[flag]));
                        glControl.DrawString(blast.HoleVisibilityMgr.TypeNames[flag], textLoc, glControl.GetColor(Color.Black));
                        loc.Offset(0, -extents.Height);
                        textLoc.Offset(0, -extents.Height);
                    }
                }
                else if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseLoadingState))
                {
                    // index walks in step with LOADING_STATES, because the colours come from the
                    // array LoadingStateFlagColors rather than from HoleColors.
                    int index = 0;
                    foreach (var flag in LOADING_STATES)
                    {
                        DrawHoleCircle(glControl, loc, glControl.GetColor(SPHoleVisibility.LoadingStateFlagColors[index]));
                        glControl.DrawString(blast.HoleVisibilityMgr.TypeNames[flag], textLoc, glControl.GetColor(Color.Black));
                        loc.Offset(0, -extents.Height);
                        textLoc.Offset(0, -extents.Height);
                        index++;
                    }
                }

                // Always reserves five rows plus 20 px, whatever number of rows the chosen scheme
                // drew.
                leftTopLegendOffset += 5 * extents.Height + 20;
            }
            catch (System.Exception)
            {
            }
        }

        #endregion
        #region Private
        /// <summary>
        /// The order must match the hole's Flags array. DrawGenericFlags pairs the n-th entry with
        /// Flags[n], and CountSegments uses indices 0–3 in this order.
        /// </summary>
        private static SPHoleVisibilityType[] FLAGS = new SPHoleVisibilityType[]
                                                      { SPHoleVisibilityType.FlagBlue,
                                                        SPHoleVisibilityType.FlagGreen,
                                                        SPHoleVisibilityType.FlagOrange,
                                                        SPHoleVisibilityType.FlagRed };
        /// <summary>
        /// Order of the rows in the logging-exception legend, on screen and in print.
        /// </summary>
        private static SPHoleVisibilityType[] EBS_EXCEPTIONS = new SPHoleVisibilityType[]
                                                      {  SPHoleVisibilityType.LogExExtraHole,
                                                         SPHoleVisibilityType.LogExExtraDet,
                                                         SPHoleVisibilityType.LogExMissingDet,
                                                         SPHoleVisibilityType.LogExNotDrilled,
                                                         SPHoleVisibilityType.LogExBlockedHole,
                                                         SPHoleVisibilityType.LogExNoLog,
                                                         SPHoleVisibilityType.LogExDeleted };

        /// <summary>
        /// Position in this array is the index into SPHoleVisibility.LoadingStateFlagColors and
        /// into _Hole.LoadingStateByIndex, for drawing and for the legends.
        /// </summary>
        private static SPHoleVisibilityType[] LOADING_STATES = new SPHoleVisibilityType[]
                                                               {SPHoleVisibilityType.FlagsLoadingStateDesigned,
                                                                SPHoleVisibilityType.FlagsLoadingStateDrilled,
                                                                SPHoleVisibilityType.FlagsLoadingStateMeasured,
                                                                SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded,
                                                                SPHoleVisibilityType.FlagsLoadingStateLoaded,
                                                                SPHoleVisibilityType.FlagsLoadingStateStemmed,
                                                                SPHoleVisibilityType.FlagsLoadingStateNotDrilled,
                                                                SPHoleVisibilityType.FlagsLoadingStateAbandoned }; 

        /// <summary>
        /// Blue at alpha 64 of 255, about 25% opacity, blended over what is already drawn. Blending
        /// is switched off again afterwards.
        /// </summary>
        private void DrawWorldCircle(Vector3 p, float r)
        {
            // Draw the target circle
            Color col = Color.FromArgb(64, Color.Blue);
            GL.Color4(col);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            this.glControl.DrawWorldCircle(p, r);

            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// 2D burden marker: a line from the collar toward the slice direction, ending in a short
        /// perpendicular tick.
        /// </summary>
        private void DrawBurdenMarker(T3DVector coord, double burden)
        {
            glControl.Prepare2DGraphics();

            // The burden end point lies burden metres from coord along (sin SliceDir, cos
            // SliceDir), with SliceDir in radians measured from +Y toward +X.
            var X = coord + burden * new T3DVector(Math.Sin(_Hole.SliceDir), Math.Cos(_Hole.SliceDir), 0);

            Point p, C;
            if (glControl.WorldToGLScreen(X, out p) && glControl.WorldToGLScreen(coord, out C))
            {
                // When both points project onto the same pixel, the distance is zero and nothing
                // is drawn, which keeps the division below from running.
                double dist = Math.Sqrt(Math.Pow(p.X - C.X, 2) + Math.Pow(p.Y - C.Y, 2));
                if (dist > 0)
                {
                    // The screen direction is scaled to 2·HOLE_RADIUS = 6 px. Example: a marker
                    // pointing along +X gives normalX 6 and normalY 0, so the tick runs 6 px each
                    // way along Y.
                    int normalX = Convert.ToInt32((p.X - C.X) / dist * HOLE_RADIUS * 2);
                    int normalY = Convert.ToInt32((p.Y - C.Y) / dist * HOLE_RADIUS * 2);

                    // Colour rule shared with the 3D marker: red for hole type 0, green for a
                    // primary design, black otherwise.
                    if (_Hole.HoleType == 0)
                        GL.Color3(Color.Red);
                    else if (_Hole.GetDesignData().Primary == true)
                        GL.Color3(Color.Green);
                    else
                        GL.Color3(glControl.GetColor(Color.Black));

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex2(C.X, C.Y);
                    GL.Vertex2(p.X, p.Y);
                    // (normalY, −normalX) is the direction turned by a right angle, so this pair
                    // forms the tick across the end of the line.
                    GL.Vertex2(p.X + normalY, p.Y - normalX);
                    GL.Vertex2(p.X - normalY, p.Y + normalX);
                    GL.End();
                }
            }

            glControl.End2DGraphics();
        }

        /// <summary>
        /// 3D burden marker at a point on the hole: a line out to the burden distance, a crossbar
        /// and a translucent disc there.
        /// </summary>
        private void Draw3DBurdenMarker(T3DVector coord, double burden)
        {
            //draw hole diam at depth
            T3DVector p = new T3DVector(Math.Sin(_Hole.SliceDir), Math.Cos(_Hole.SliceDir), 0);
            // p starts as the unit slice direction and is scaled to the burden length.
            p.Scale(burden);

            // q lies perpendicular to the slice direction in the horizontal plane. Scaled to 0.5,
            // it gives a crossbar 1 m long in total.
            var q = new T3DVector(Math.Cos(_Hole.SliceDir), -Math.Sin(_Hole.SliceDir), 0);
            q.Scale(0.5);
            // Adding coord turns the offset into the absolute end point of the burden line.
            p.AddVector(coord);

            if (_Hole.HoleType == 0)
                GL.Color3(Color.Red);
            else if (_Hole.GetDesignData().Primary == true)
                GL.Color3(Color.Green);
            else
                GL.Color3(glControl.GetColor(Color.Black));

            GL.Begin(PrimitiveType.Lines);
            // Vertices are shifted by glControl.Origin by hand, in the same way the cone points
            // are.
            GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
            GL.Vertex3(p.X - glControl.Origin.X, p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
            // Both crossbar ends use p.Z, so the bar stays level at the marker's depth.
            GL.Vertex3(q.X + p.X - glControl.Origin.X, q.Y + p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
            GL.Vertex3(-q.X + p.X - glControl.Origin.X, -q.Y + p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
            GL.End();

            // Blending is turned on for the disc, which is drawn in the colour already set above.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            GL.MatrixMode(MatrixMode.Modelview);
            // The push/pop pair confines the translate and rotations to the disc, leaving the
            // modelview matrix unchanged for later drawing.
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3(p));
            // SliceDir is in radians and GL.Rotate wants degrees. The sign is negated because the
            // bearing runs from +Y toward +X, while a positive rotation about Z runs the other
            // way.
            GL.Rotate(-_Hole.SliceDir * 180 / Math.PI, Vector3d.UnitZ);
            GL.Rotate(90, Vector3d.UnitX);
            glControl.DrawWorldCircle(Vector3.Zero, INTERCEPT_RADIUS);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();

            GL.Disable(EnableCap.Blend);
        }

        // Draw a dot at the point the hole reaches its toe
        private void DrawToe(T3DVector p, Set<ViewObjectMode> mode)
        {

            // A 2D point of 2 px at the toe.
            glControl.Prepare2DGraphics();

            // Nothing is drawn when the toe does not project or while dragging. End2DGraphics is
            // still called on that path so the 2D setup is always undone.
            if (!(glControl.WorldToGLScreen(p.X, p.Y, p.Z, out Point pt)) || mode.Contains(ViewObjectMode.Drag))
            {
                glControl.End2DGraphics();
                return;
            }

            GL.Color3(Color.Black);
            GL.PointSize(2);
            GL.Begin(PrimitiveType.Points);
            // The half-pixel offset places the point on a pixel centre.
            GL.Vertex2(pt.X + 0.5, pt.Y + 0.5);
            GL.End();
            GL.PointSize(1);

            glControl.End2DGraphics();
        }

        /// <summary>
        /// Counts the generic flags that are both shown and set on the hole. Zero is returned when
        /// the generic scheme is off. DrawGenericFlags uses this count to size its pie slices.
        /// </summary>
        private int CountSegments()
        {
            if (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseGeneric))
            {
                return 0;
            }

            int result = 0;
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagBlue) && _Hole.Flags[0])
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagGreen) && _Hole.Flags[1])
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagOrange) && _Hole.Flags[2])
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagRed) && _Hole.Flags[3])
            {
                result++;
            }

            return result;
        }

        /// <summary>
        /// Same count for the loading-state scheme: a state counts only if its flag is shown and
        /// the hole is in that state.
        /// </summary>
        private int CountLoadingStateSegments()
        {
            if (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseLoadingState))
            {
                return 0;
            }

            int result = 0;
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateDesigned) && _Hole.LoadingStateDesigned)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateDrilled) && _Hole.LoadingStateDrilled)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateMeasured) && _Hole.LoadingStateMeasured)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStatePartiallyLoaded) && _Hole.LoadingStatePartiallyLoaded)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateLoaded) && _Hole.LoadingStateLoaded)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateStemmed) && _Hole.LoadingStateStemmed)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateNotDrilled) && _Hole.LoadingStateNotDrilled)
            {
                result++;
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLoadingStateAbandoned) && _Hole.LoadingStateAbandoned)
            {
                result++;
            }

            return result;

        }

        // Draw the hole flags in a different quadrant for each colour
        private void DrawHoleFlags(T3DVector coords)
        {
            if (!glControl.WorldToGLScreen(coords, out Point p) && glControl.PtInScreen(p))
                return;

            // The flag marker's world radius comes from the blast's user setting
            // HoleFlagsIndicatorSize.
            float radius = (float)Blast.UserSettings.HoleFlagsIndicatorSize;

            // Only one scheme is drawn. Generic flags take precedence, then hole types, material
            // types, logging exceptions and loading state.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseGeneric))
            {
                DrawGenericFlags(radius);
            }
            else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseHoleTypes))
            {
                DrawHoleTypeCircles(radius);
            }
            else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseMaterialTypes))
            {
                DrawMaterialTypeCircles(radius);
            }
            else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseEbsExceptions))
            {
                DrawEbsExceptionsCircles(radius, coords);
            }
            else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseLoadingState))
            {

                DrawLoadingStateFlags(radius);
            }
        }

        private void DrawGenericFlags(float radius)
        {
            // Nothing is drawn when no shown flag is set on the hole.
            int numSegments = CountSegments();
            if (numSegments != 0)
            {
                int segment = 0;
                int segmentDrawn = 0;
                foreach (var flag in FLAGS)
                {
                    if (Blast.HoleVisibilityMgr.IsVisible(flag) && _Hole.Flags[segment])
                    {
                        // With exactly one flag, a full stippled disc is drawn and the method
                        // returns.
                        if (numSegments == 1)
                        {
                            glControl.DrawSmoothWorldCircleFill(glControl.WorldToVector3(_Hole.Coords), radius, Blast.HoleVisibilityMgr.HoleColors[flag], OpenGLPolygonStipple.Stipple50);
                            return;
                        }
                        else
                        {
                            // Slices split the circle evenly. Example: three set flags give
                            // 0–2π/3, 2π/3–4π/3 and 4π/3–2π. segmentDrawn advances only for drawn
                            // flags, while segment follows FLAGS order to index Flags.
                            double start = Math.PI * 2.0 * (double)segmentDrawn / (double)numSegments;
                            double end = Math.PI * 2.0 * (double)(segmentDrawn + 1) / (double)numSegments;
                            glControl.DrawPie(_Hole.Coords, (double)radius, start, end, Blast.HoleVisibilityMgr.HoleColors[flag], OpenGLPolygonStipple.Stipple50);
                            segmentDrawn++;
                        }
                    }
                    segment++;
                }
            }
        }
        private void DrawLoadingStateFlags(float radius)
        {
            // A count of zero means nothing to draw. A count of one gives a full disc below.
            int numSegments = CountLoadingStateSegments();
            if (numSegments == 0)
            {
                return;
            }

            int segment = 0;
            int segmentDrawn = 0;
            foreach (var flag in LOADING_STATES)
            {
                // segment indexes both the hole's state and LoadingStateFlagColors. segmentDrawn
                // picks the pie slice, as in DrawGenericFlags.
                if (Blast.HoleVisibilityMgr.IsVisible(flag) && _Hole.LoadingStateByIndex(segment))
                {
                    if (numSegments == 1)
                    {
                        glControl.DrawSmoothWorldCircleFill(glControl.WorldToVector3(_Hole.Coords), radius, SPHoleVisibility.LoadingStateFlagColors[segment], OpenGLPolygonStipple.Stipple50);
                        return;
                    }
                    else
                    {
                        double start = Math.PI * 2.0 * (double)segmentDrawn / (double)numSegments;
                        double end = Math.PI * 2.0 * (double)(segmentDrawn + 1) / (double)numSegments;
                        glControl.DrawPie(_Hole.Coords, (double)radius, start, end, SPHoleVisibility.LoadingStateFlagColors[segment], OpenGLPolygonStipple.Stipple50);
                        segmentDrawn++;
                    }
                }
                segment++;
            }
        }

        private void DrawHoleTypeCircles(float radius)
        {
            // This assumes the hole-type flags are consecutive enum values after FlagsHoleType1,
            // so a hole type of 2 maps to FlagsHoleType1 + 2.
            var flag = SPHoleVisibilityType.FlagsHoleType1 + _Hole.HoleType;
            if (Blast.HoleVisibilityMgr.IsVisible(flag))
            {
                glControl.DrawSmoothWorldCircleFill(glControl.WorldToVector3(_Hole.Coords), radius, Blast.HoleVisibilityMgr.HoleColors[flag], OpenGLPolygonStipple.Stipple50);
            }
        }

        private void DrawMaterialTypeCircles(float radius)
        {
            // The same consecutive-enum assumption applies to material types, starting at
            // FlagsMaterialType1.
            var flag = SPHoleVisibilityType.FlagsMaterialType1 + _Hole.MaterialType;
            if (Blast.HoleVisibilityMgr.IsVisible(flag))
            {
                glControl.DrawSmoothWorldCircleFill(glControl.WorldToVector3(_Hole.Coords), radius, Blast.HoleVisibilityMgr.HoleColors[flag], OpenGLPolygonStipple.Stipple50);
            }
        }

        private void DrawEbsExceptionsCircles(float radius, T3DVector coords)
        {
            // Each exception is one bit of LoggingException. The bits tested here are 1, 2, 4, 8,
            // 16, 32 and 64, each paired with its visibility flag and a fixed colour.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExBlockedHole) && 0 != (_Hole.LoggingException & 8))
            {
                // The last argument steps from 0 to 120 by 20, so each exception's triangle is
                // drawn with its own value of it at the same centre.
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Purple, OpenGLPolygonStipple.Stipple50, 0f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExExtraDet) && 0 != (_Hole.LoggingException & 2))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Green, OpenGLPolygonStipple.Stipple50, 20f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExExtraHole) && 0 != (_Hole.LoggingException & 1))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.FromArgb(0, 64, 0), OpenGLPolygonStipple.Stipple50, 40f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExMissingDet) && 0 != (_Hole.LoggingException & 4))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Orange, OpenGLPolygonStipple.Stipple50, 60f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExNoLog) && 0 != (_Hole.LoggingException & 32))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Red, OpenGLPolygonStipple.Stipple50, 80f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExNotDrilled) && 0 != (_Hole.LoggingException & 16))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Blue, OpenGLPolygonStipple.Stipple50, 100f);
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.LogExDeleted) && 0 != (_Hole.LoggingException & 64))
            {
                glControl.DrawWorldTriangleFill(glControl.WorldToVector3(coords), radius, Color.Red, OpenGLPolygonStipple.Stipple50, 120f);
            }
        }

        // Draw a hole
        private void DrawHole(T3DVector p, Set<ViewObjectMode> mode, Color holeCol, Color innerCol, double depthRange = 1)
        {
            // The depth range passed in lets callers layer collar circles: 0.999 for the best and
            // design collars, 0.998 for the actual collar. The full range is restored right after.
            GL.DepthRange(0, depthRange);
            // HOLE_RADIUS pixels converted to metres, so the circle keeps its screen size at any
            // zoom.
            glControl.DrawPerpendicularCircle(p, HOLE_RADIUS / glControl.PixelsPerMetre(), holeCol, innerCol);
            GL.DepthRange(0, 1);

            // The arrow appears only in Full plus Highlighted mode, and only when the hole has an
            // unassigned detonator. Passing null asks without naming a particular detonator.
            if (mode.Contains(ViewObjectMode.Full) && mode.Contains(ViewObjectMode.Highlighted) && _Hole.GetUnassignedGolddet(null) != null)
            {
                glControl.Prepare2DGraphics();
                // Off-screen, unprojectable or dragged holes get no arrow. End2DGraphics is still
                // called before returning.
                if (!(glControl.WorldToGLScreen(p.X, p.Y, p.Z, out Point pt)) || mode.Contains(ViewObjectMode.Drag) || !glControl.PtInScreen(pt))
                {
                    glControl.End2DGraphics();
                    return;
                }
                GL.Color3(glControl.GetColor(Color.Black));
                // The arrow runs from the hole to a point 10 px along +X and +Y. With d = (5,5)
                // and n = (2.5,−2.5), the head's back corners sit at (−2.5,−7.5) and (−7.5,−2.5)
                // from the tip.
                Point start = new Point(pt.X + 10, pt.Y + 10);
                var d = new PointF(5, 5);
                var n = new PointF(d.Y / 2, -d.X / 2);
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(pt.X, pt.Y);
                GL.Vertex2(start.X, start.Y);
                GL.End();
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Polygon);
                GL.Vertex2(start.X, start.Y);
                GL.Vertex2(start.X - d.X + n.X, start.Y - d.Y + n.Y);
                GL.Vertex2(start.X - d.X - n.X, start.Y - d.Y - n.Y);
                GL.End();
                glControl.End2DGraphics();
            }

            #region Burden marker lines (3d)
            // Draw the burden
            var burden = _Hole.GetDesignData().Burden;
            // Burden precedence: the design burden first, then the row's burden for holes beyond
            // the first row, with the row's average front burden overriding both when averages
            // have been calculated.
            if (_Hole.RowNum > 1 && _Hole.Row is SPRow)
                burden = (_Hole.Row as SPRow).Burden;
            //draw row average if applicable
            if (_Hole.AverageCalculated)
            {
                burden = _Hole.AverageData.FrontBurden;
            }
            // A burden of zero or less draws no marker.
            if (burden > 0 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.BurdenMarker))
            {
                // The 3D form is used when the design track or deviation is shown. Otherwise a
                // flat 2D marker is drawn at the design collar, or the collar.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation))
                {
                    // Despite its name, this variable holds a horizon mask, chosen by the same
                    // strata-timing rule as the deck masks.
                    int leftTopLegendOffset = ALL_HORIZONS_MASK;

                    if (Blast?.SPDesignData.EBSStrataTiming == true && SPFeatures.StrataBlasting)
                    {
                        leftTopLegendOffset = Blast.HorizonCalculationMask;
                    }
                    // With charges shown, markers are drawn per charge along the design track.
                    // Otherwise they go at the design collar and at the design point at full hole
                    // length.
                    if (_Hole.Charges.Length != 0 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
                    {
                        DrawChargeBurdenMarkers(leftTopLegendOffset, burden, true);
                    }
                    else
                    {
                        Draw3DBurdenMarker(_Hole.DesignCoords ?? _Hole.Coords, burden);
                        // Each point falls back to the collar when the design position is
                        // unavailable.
                        Draw3DBurdenMarker(_Hole.GetDesignPointDownHole(_Hole.Length, true) ?? _Hole.Coords, burden);
                    }

                }
                else
                {
                    DrawBurdenMarker(_Hole.DesignCoords ?? _Hole.Coords, burden);
                }
            }

            // The actual burden marker uses the same burden value but places markers on the actual
            // collar and track.
            if (burden > 0 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualBurdenMarker))
            {
                // The 3D form is used when the drilled track or deviation is shown.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) || Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation))
                {
                    int leftTopLegendOffset = ALL_HORIZONS_MASK;

                    if (Blast?.SPDesignData.EBSStrataTiming == true && SPFeatures.StrataBlasting)
                    {
                        leftTopLegendOffset = Blast.HorizonCalculationMask;
                    }
                    if (_Hole.Charges.Length != 0 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
                    {
                        DrawChargeBurdenMarkers(leftTopLegendOffset, burden, false);
                    }
                    else
                    {
                        Draw3DBurdenMarker(_Hole.Coords, burden);
                        // The bottom marker sits at full hole length along the actual track, with
                        // deviation followed.
                        Draw3DBurdenMarker(_Hole.GetPointDownHole(_Hole.Length, true), burden);
                    }

                }
                else
                {
                    DrawBurdenMarker(_Hole.Coords, burden);
                }
            }
            #endregion

            // The hole colour is left as the current colour, and any pending GL error is checked
            // and reported under this label.
            GL.Color3(holeCol);
            EVOpenGLControl.CheckError("end hole view object");
        }

        /// <summary>
        /// For each charge whose horizon passes the mask, markers are drawn at its start and end
        /// depths, joined by a red 2 px line offset by the burden, so the charge's burden span
        /// reads as a bar.
        /// </summary>
        private void DrawChargeBurdenMarkers(int showHorizons, double burden, bool useDesign)
        {
            for (int i = 0; i < _Hole.Charges.Length; i++)
            {
                if ((showHorizons & SPBlast.GetHorizonMask(_Hole.Charges[i].Horizon)) != 0)
                {
                    T3DVector start, end;
                    // useDesign picks the design track or the actual (deviated) track for both
                    // ends.
                    start = useDesign ? _Hole.GetDesignPointDownHole(_Hole.Charges[i].StartDepth, true) : _Hole.GetPointDownHole(_Hole.Charges[i].StartDepth, true);
                    end = useDesign ? _Hole.GetDesignPointDownHole(_Hole.Charges[i].EndDepth, true) : _Hole.GetPointDownHole(_Hole.Charges[i].EndDepth, true);
                    Draw3DBurdenMarker(start, burden);
                    Draw3DBurdenMarker(end, burden);

                    // The same burden offset as the markers use, so the red line joins their outer
                    // ends.
                    T3DVector p = burden * new T3DVector(Math.Sin(_Hole.SliceDir), Math.Cos(_Hole.SliceDir), 0);

                    GL.LineWidth(2);
                    GL.Color3(Color.Red);

                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(start + p));
                    GL.Vertex3(glControl.WorldToVector3(end + p));
                    GL.End();
                    GL.LineWidth(1);
                }
            }
        }
        // Draw a crosshair at the hole about grade point
        private void DrawGrade(T3DVector p)
        {
            // Black crosshair, 2.5 px each way from the grade point's screen position. It is
            // skipped when the point does not project.
            GL.Color3(Color.Black);
            glControl.Prepare2DGraphics();
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out Point pt))
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(pt.X - 2.5, pt.Y);
                GL.Vertex2(pt.X + 2.5, pt.Y);
                GL.Vertex2(pt.X, pt.Y - 2.5);
                GL.Vertex2(pt.X, pt.Y + 2.5);
                GL.End();
            }
            glControl.End2DGraphics();
        }

        private void DrawBitmap()
        {
            // Without a texture provider there is no overlay texture, so nothing is drawn.
            if (glControl.TextureProvider == null)
            {
                return;
            }

            Point p;
            // The quad is drawn only when the collar projects and falls inside the screen.
            bool toRun = glControl.WorldToGLScreen(this._Hole.Coords, out p);
            toRun = toRun && glControl.PtInScreen(p);

            if (!toRun)
            {
                return;
            }

            // White leaves the texture's own colours unchanged, and blending applies the texture's
            // alpha.
            GL.Color3(Color.White);
            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, glControl.TextureProvider.GetTexture(GRID_TEXTURE));

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            glControl.Prepare2DGraphics();
            GL.Begin(PrimitiveType.Quads);
            // The corner at the smaller screen Y takes texture v = 1, so the image is not drawn
            // upside down in the 2D setup.
            GL.TexCoord2(0.0f, 1.0f);
            // The quad is centred on the collar and sized by CollarBitmapSize. Integer halving
            // drops the odd pixel, so a 15-px bitmap spans ±7.
            GL.Vertex2(p.X - (SPHoleBitmaps.CollarBitmapSize.Width / 2), p.Y - (SPHoleBitmaps.CollarBitmapSize.Height / 2));

            GL.TexCoord2(1.0f, 1.0f);
            GL.Vertex2(p.X + (SPHoleBitmaps.CollarBitmapSize.Width / 2), p.Y - (SPHoleBitmaps.CollarBitmapSize.Height / 2));

            GL.TexCoord2(1.0f, 0.0f);
            GL.Vertex2(p.X + (SPHoleBitmaps.CollarBitmapSize.Width / 2), p.Y + (SPHoleBitmaps.CollarBitmapSize.Height / 2));

            GL.TexCoord2(0.0f, 0.0f);
            GL.Vertex2(p.X - (SPHoleBitmaps.CollarBitmapSize.Width / 2), p.Y + (SPHoleBitmaps.CollarBitmapSize.Height / 2));
            GL.End();
            glControl.End2DGraphics();

            // Blend and texturing are switched off so later drawing is not textured.
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Texture2D);
        }

        // Draw the horizon crosses
        private void DrawIntercepts(bool drawCoal)
        {
            #region Intercepts
            // Six intercepts by default. The 12 and 24 features raise it, and 24 wins when both
            // are on. The hole's intercept arrays and the strata colour list must hold that many
            // entries.
            int numIntercepts = 6; // max number of intercepts
            if (SPFeatures.Allow12Intercepts)
            {
                numIntercepts = 12;
            }
            if (SPFeatures.Allow24Intercepts)
            {
                numIntercepts = 24;
            }


            // Draw intercepts
            for (int i = 0; i < numIntercepts; ++i)
            {
                // Intercepts flagged as cosmos intercepts get a trailing star on their label.
                string cosmos = "";
                if (_Hole.CosmosIntercepts[i] == true)
                    cosmos = "*";
                // The visibility types run A–L from InterceptA and M onward from InterceptM, so
                // the index is rebased at 12. Each run is assumed to be consecutive in the enum.
                if (i < 12)
                {
                    DrawIntercept((SPHoleVisibilityType.InterceptA + i), _Hole.Intercepts[i],
                      (Blast.SPDefaultValues as DefaultValues).StrataDefinedColours[i],
                      ((char)(65 + i)) + cosmos);
                }
                else
                {
                    DrawIntercept((SPHoleVisibilityType.InterceptM + i - 12), _Hole.Intercepts[i],
                          (Blast.SPDefaultValues as DefaultValues).StrataDefinedColours[i],
                          ((char)(65 + i)) + cosmos);
                }
            }

            #endregion
            // Coal intervals are drawn as thick near-black lines along the straight collar-to-toe
            // track.
            if (drawCoal)
            {
                #region Coal intervals
                GL.LineWidth(5);
                GL.Color3(Color.FromArgb(20, 20, 20));
                // The loop runs one past the last intercept. Interval i lies between intercept i−1
                // and intercept i, with the first starting at the collar and the last ending at
                // the toe, so HorizonIsCoal needs numIntercepts + 1 entries.
                for (int i = 0; i <= numIntercepts; ++i)
                {
                    // A negative intercept marks a horizon the hole does not reach, and its
                    // interval is skipped. The final interval, which has no closing intercept, is
                    // always considered.
                    if (i < numIntercepts && _Hole.Intercepts[i] < 0)
                        continue;
                    // Draw intercept solid for coal intercept
                    if (Galmevo.CommonDesign.BlastContext.Context.SPDefaultValues.HorizonIsCoal[i] == true)
                    {
                        // Get coal interval
                        double start, end;
                        // −1000 stands for "above the collar" and is clamped to 0 just below.
                        if (i == 0)
                            start = -1000;
                        else
                            start = _Hole.Intercepts[i - 1];
                        if (start < 0) start = 0;
                        // 1000 stands for "below the toe" and is clamped to the hole length.
                        if (i == numIntercepts)
                            end = 1000;
                        else
                            end = _Hole.Intercepts[i];
                        if (end > _Hole.Length) end = _Hole.Length;
                        // Example: intercepts 3 and 7 on a 10 m hole. Interval 1 runs 3–7 and the
                        // last runs 7–10. An interval whose start passes its end after clamping is
                        // skipped.
                        if (start > end) continue;
                        var intervalTop = GetPointDownHole(start);
                        var intervalBottom = GetPointDownHole(end);
                        // Depth test is off so the coal line shows over the hole's other geometry,
                        // then it is turned back on.
                        GL.Disable(EnableCap.DepthTest);
                        GL.Begin(PrimitiveType.Lines);
                        GL.Vertex3(glControl.WorldToVector3(intervalTop));
                        GL.Vertex3(glControl.WorldToVector3(intervalBottom));
                        GL.End();
                        GL.Enable(EnableCap.DepthTest);
                    }
                }
                GL.LineWidth(1);
                #endregion Solid coal intervals
            }
        }

        // Draw an intercept
        private void DrawIntercept(SPHoleVisibilityType interceptType, double depth, Color color, string label)
        {
            // Only visible intercept types with a depth strictly between −1000 and 1000 are drawn,
            // which excludes the ±1000 values used as open ends.
            if (Blast.HoleVisibilityMgr.IsVisible(interceptType) && depth > -1000 && depth < 1000)
            {
                // Get its position
                var p = GetPointDownHole(depth);

                if (p != null)
                {
                    // Draw it
                    GL.Color3(glControl.GetColor(color));
                    glControl.DrawWorldCircleFill(glControl.WorldToVector3(p), INTERCEPT_RADIUS);

                    GL.LineWidth(2);
                    GL.Begin(PrimitiveType.Lines);
                    // Cross arms run along world X and Y through the intercept point, each
                    // INTERCEPT_RADIUS long on either side.
                    GL.Vertex3(glControl.WorldToVector3(p - new T3DVector(INTERCEPT_RADIUS, 0, 0)));
                    GL.Vertex3(glControl.WorldToVector3(p + new T3DVector(INTERCEPT_RADIUS, 0, 0)));
                    GL.Vertex3(glControl.WorldToVector3(p - new T3DVector(0, INTERCEPT_RADIUS, 0)));
                    GL.Vertex3(glControl.WorldToVector3(p + new T3DVector(0, INTERCEPT_RADIUS, 0)));
                    GL.End();
                    GL.LineWidth(1);

                    // Dislay Label
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InterceptLabels))
                    {
                        DrawInterceptLabel(label, p, color);
                    }
                }
            }
        }

        // Draw the labels next to the horizon crosses
        protected virtual void DrawInterceptLabel(string label, T3DVector p, Color color)
        {
            // Label text sits at the intercept's world position in the intercept colour. Derived
            // views can override this placement.
            glControl.DrawString(label, p.X, p.Y, p.Z, glControl.GetColor(color));
        }

        // Give a point down the hole at the depth requested
        private T3DVector GetPointDownHole(double depth)
        {
            // Interpolates along the straight line from collar to toe, so intercepts ignore any
            // surveyed deviation.
            return T3DVector.FindIntermediateAtStepFull(_Hole.Coords, _Hole.ToePt, depth);
        }
        #endregion
        #region Report Rendering
        /// <summary>
        /// Draw report legends for Hole Colours.
        /// </summary>
        /// <param name="gr">Graphic to draw on</param>
        /// <param name="rect">Client area in document coords</param>
        /// <param name="startY"></param>
        public static void PrintRenderHoleLegend(Graphics gr, RectangleF rect, SPBlast Blast, bool blackAndWhite, float fontHeight, bool screenPrint, ref int startY)
        {
            // Errors are logged on every failure here, with no throttle, and the legend is simply
            // left out of the report.
            try
            {
                // One millimetre in document units for a printed report. Screen prints use 1, so
                // sizes are taken as pixels.
                float scaleToDoc = DefaultReportViewport.MMToDocument(1);
                if (screenPrint)
                    scaleToDoc = 1;

                float lineSep = 2 * scaleToDoc;
                float lineWidth = 6 * scaleToDoc;

                // Starts 5 mm below the top of the client area, after the space earlier legends
                // used.
                float y = rect.Top + 5 * scaleToDoc + startY;

                using (var viewport = new IdentityViewport())
                {
                    // A new font of the requested height is built on the viewport's font family,
                    // so the legend text matches the report size.
                    viewport.TextPrintFont = new Font(viewport.TextPrintFont.FontFamily, fontHeight);
                    viewport.BlackAndWhite = blackAndWhite;

                    SizeF extents = gr.MeasureString("X", viewport.TextPrintFont);

                    TextBlock v1 = TextBlock.CreateLeftBlock();
                    Color col = Color.Black;
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole))
                    {
                        v1.Add(StrResources.stHoleLegendDeckWeight, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Sequence))
                    {
                        v1.Add(StrResources.stHoleLegendSequence, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                    {
                        v1.Add(StrResources.stHoleLegendDecks, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ChargeSequence))
                    {
                        v1.Add(StrResources.stHoleLegendSequence, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                    {
                        v1.Add(StrResources.stHoleLegendDelayNum, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                    {
                        v1.Add(StrResources.stHoleLegendSurfaceDelay, Color.Red, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ProgramTime))
                    {
                        v1.Add(StrResources.stHoleLegendProgramDelay, Color.Red, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeNominal))
                    {
                        v1.Add(StrResources.stHoleLegendInHole2, Color.Purple, Color.White);
                        v1.Add(StrResources.stHoleLegendInHole, Color.Blue, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.IkonDetonatorIds))
                    {
                        v1.Add(StrResources.stHoleLegendIkonID, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDrxId) && Blast.SPDefaultValues.IsWireless())
                    {
                        v1.Add(StrResources.stHoleLegendWebsDrx, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessBoosterId) && Blast.SPDefaultValues.IsWireless())
                    {
                        v1.Add(StrResources.stHoleLegendWebsBooster, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.WirelessDetId) && Blast.SPDefaultValues.IsWireless())
                    {
                        v1.Add(StrResources.stHoleLegendWebsDet, col, Color.White);
                    }

                    TextBlock v2 = TextBlock.CreateRightBlock();
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleAngleFrontRow))
                    {
                        v2.Add(StrResources.stHoleLegendHoleAngleFrontRow, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle))
                    {
                        v2.Add(StrResources.stHoleLegendAngle, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                    {
                        v2.Add(StrResources.stHoleLegendHoleID, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation))
                    {
                        v2.Add(StrResources.stHoleLegendElevation, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleToeRL))
                    {
                        v2.Add(StrResources.stHoleLegendToeRL, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter))
                    {
                        v2.Add(StrResources.stHoleLegendDiam, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth))
                    {
                        v2.Add(StrResources.stHoleLegendDepth, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing))
                    {
                        v2.Add(StrResources.stHoleLegendBearing, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Subdrill))
                    {
                        v2.Add(StrResources.stHoleLegendSubdrill, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Temperature))
                    {
                        v2.Add(StrResources.stHoleLegendTemperature, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SpecificEnergy))
                    {
                        v2.Add(StrResources.stSpecificEnergyLegend, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FragmentationPrediction))
                    {
                        v2.Add(StrResources.stHoleLegendFragmentation, col, Color.White);
                    }
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.StemmingAmt))
                    {
                        v2.Add(StrResources.stHoleLegendStemming, col, Color.White);
                    }
                    // maxWidth is the widest left-block label. DefaultIfEmpty keeps Max from
                    // throwing when the left block is empty.
                    int itemCount = Math.Max(v2.Items.Count, v1.Items.Count);
                    float maxWidth = v1.Items.Select(x => gr.MeasureString(x.Text, viewport.TextPrintFont).Width).DefaultIfEmpty(0).Max();
                    float radius = extents.Height / 2;
                    // The circle goes just right of the widest left label and is centred on the
                    // taller block. Example: lineSep 2, maxWidth 40, radius 5 and X width 8 give X
                    // = left + 55.
                    PointF circleLoc = new PointF(rect.Left + lineSep + maxWidth + radius + extents.Width, y + (itemCount * extents.Height) / 2);
                    gr.DrawEllipse(Pens.Black, new RectangleF(circleLoc.X - radius, circleLoc.Y - radius, extents.Height, extents.Height));
                    // The left block ends at the circle's left edge and the right block starts at
                    // its right edge, both vertically centred on it.
                    v1.PrintRender(gr, viewport, new Point((int)(circleLoc.X - radius), (int)circleLoc.Y), 0, 0, 0, 1);
                    v2.PrintRender(gr, viewport, new Point((int)(circleLoc.X + radius), (int)circleLoc.Y), 0, 0, 0, 1);
                    // startY advances by the rows used, without the top margin.
                    startY += Convert.ToInt32(itemCount * extents.Height);
                }
            }
            catch (Exception e)
            {
                AppUtils.LogSession(string.Format("An error occurred printing the Hole Legend:{0}{1}", Environment.NewLine, e));
            }
        }
        /// <summary>
        /// Draw report legends for Hole Colours.
        /// </summary>
        /// <param name="gr">Graphic to draw on</param>
        /// <param name="rect">Client area in document coords</param>
        /// <param name="startY"></param>
        public static void PrintRenderHoleFlagsLegend(Graphics gr, RectangleF rect, SPBlast Blast, bool blackAndWhite, float fontHeight, bool screenPrint, ref int startY)
        {
            try
            {

                float scaleToDoc = DefaultReportViewport.MMToDocument(1);
                if (screenPrint)
                    scaleToDoc = 1;

                float lineSep = 2 * scaleToDoc;
                float lineWidth = 6 * scaleToDoc;

                float y = rect.Top + 5 * scaleToDoc + startY;

                using (var viewport = new IdentityViewport())
                {
                    viewport.TextPrintFont = new Font(viewport.TextPrintFont.FontFamily, fontHeight);
                    viewport.BlackAndWhite = blackAndWhite;

                    SizeF extents = gr.MeasureString("X", viewport.TextPrintFont);
                    // Each row is a circle one text height wide, with the text 2 units to its
                    // right. Rows are spaced by text height + 3.
                    RectangleF loc = new RectangleF(new PointF(rect.Left + lineSep, y), new SizeF(extents.Height, extents.Height));
                    PointF textLoc = new PointF(loc.Left + loc.Width + 2, y);
                    float offset = extents.Height + 3;
                    //Generic
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseGeneric))
                    {
                        foreach (var flag in FLAGS)
                        {
                            PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Blast.HoleVisibilityMgr.HoleColors[flag],
                                            Blast.HoleVisibilityMgr.TypeNames[flag], viewport.TextPrintFont);
                            loc.Offset(0, offset);
                            textLoc.Y += offset;
                        }
                    }
                    else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseHoleTypes))
                    {
                        for (int i = 0; i < CDDefinitions.MAX_HOLE_TYPES; i++)
                        {
                            SPHoleVisibilityType flag = SPHoleVisibilityType.FlagsHoleType1 + i;
                            PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Blast.HoleVisibilityMgr.HoleColors[flag],
                              Blast.HoleTypeNames[i], viewport.TextPrintFont);
                            loc.Offset(0, offset);
                            textLoc.Y += offset;
                        }
                    }
                    else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseMaterialTypes))
                    {
                        for (int i = 0; i < CDDefinitions.MAX_MATERIAL_TYPES; i++)
                        {
                            SPHoleVisibilityType flag = SPHoleVisibilityType.FlagsMaterialType1 + i;
                            PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Blast.HoleVisibilityMgr.HoleColors[flag],
                              Blast.SPDefaultValues.MaterialTypes[i], viewport.TextPrintFont);
                            loc.Offset(0, offset);
                            textLoc.Y += offset;
                        }
                    }
                    else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseEbsExceptions))
                    {
                        foreach (var flag in EBS_EXCEPTIONS)
                        {
                            PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Blast.HoleVisibilityMgr.HoleColors[flag],
                                            Blast.HoleVisibilityMgr.TypeNames[flag], viewport.TextPrintFont);
                            loc.Offset(0, offset);
                            textLoc.Y += offset;
                        }
                    }

                    else if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsUseLoadingState))
                    {
                        // i tracks the position in LOADING_STATES, which indexes
                        // LoadingStateFlagColors in the same way as on screen.
                        int i = 0;
                        foreach (var flag in LOADING_STATES)
                        {
                            PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, SPHoleVisibility.LoadingStateFlagColors[i],
                                            Blast.HoleVisibilityMgr.TypeNames[flag], viewport.TextPrintFont);
                            loc.Offset(0, offset);
                            textLoc.Y += offset;
                            i++;
                        }
                    }
                    // startY becomes the final row position, which already includes rect.Top and
                    // the 5 mm margin.
                    startY = (int)textLoc.Y;
                }
            }
            catch (Exception e)
            {
                AppUtils.LogSession(string.Format("An error occurred printing the Hole Legend:{0}{1}", Environment.NewLine, e));
            }
        }
        /// <summary>
        /// Draw report legends for Hole Colours.
        /// </summary>
        /// <param name="gr">Graphic to draw on</param>
        /// <param name="rect">Client area in document coords</param>
        /// <param name="startY"></param>
        public static void PrintRenderHoleStateLegend(Graphics gr, RectangleF rect, bool blackAndWhite, float fontHeight, bool screenPrint, ref int startY)
        {
            // Prints the three loading-state rows (aqua, green, white), matching the fill colours
            // Draw uses for the collar.
            try
            {

                float scaleToDoc = DefaultReportViewport.MMToDocument(1);
                if (screenPrint)
                    scaleToDoc = 1;

                float lineSep = 2 * scaleToDoc;
                float lineWidth = 6 * scaleToDoc;

                float y = rect.Top + 5 * scaleToDoc + startY;

                using (var viewport = new IdentityViewport())
                {
                    viewport.TextPrintFont = new Font(viewport.TextPrintFont.FontFamily, fontHeight);
                    viewport.BlackAndWhite = blackAndWhite;

                    SizeF extents = gr.MeasureString("X", viewport.TextPrintFont);
                    RectangleF loc = new RectangleF(new PointF(rect.Left + lineSep, y), new SizeF(extents.Height, extents.Height));
                    PointF textLoc = new PointF(loc.Left + loc.Width + 2, y);
                    float offset = extents.Height + 3;
                    PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Color.Aqua, StrResources.stHoleStateLegend6, viewport.TextPrintFont);
                    loc.Offset(0, offset);
                    textLoc.Y += offset;

                    PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Color.Green, StrResources.stHoleStateLegend9, viewport.TextPrintFont);
                    loc.Offset(0, offset);
                    textLoc.Y += offset;

                    PrintRenderHoleStateOneLine(gr, viewport, loc, textLoc, Color.White, StrResources.stHoleStateLegend7, viewport.TextPrintFont);
                    loc.Offset(0, offset);
                    textLoc.Y += offset;
                    // As in the flags legend, startY is set to the final absolute row position.
                    startY = (int)textLoc.Y;
                }

            }
            catch (Exception e)
            {
                AppUtils.LogSession(string.Format("An error occurred printing the Hole Legend:{0}{1}", Environment.NewLine, e));
            }
        }
        /// <summary>
        /// Prints one legend row: a filled circle, a black outline and black text at p2.
        /// </summary>
        private static void PrintRenderHoleStateOneLine(Graphics gr, IScalePrintViewport viewport,
          RectangleF r1, PointF p2, Color color, string s, Font font)
        {
            // The fill colour goes through the viewport's CheckPrintColor, so the BlackAndWhite
            // setting made by the caller can take effect. The brush is disposed once the ellipse
            // is drawn.
            using (var brush = new SolidBrush(viewport.CheckPrintColor(color)))
            {
                gr.FillEllipse(brush, r1);
                gr.DrawEllipse(Pens.Black, r1);
            }

            gr.DrawString(s, font, Brushes.Black, p2);
        }
        #endregion
    }
}
