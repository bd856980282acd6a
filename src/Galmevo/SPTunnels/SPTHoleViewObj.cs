/*
 * Draws one tunnel blast hole in an OpenGL view and provides the legends that explain hole colours
 * and labels. Draw is the main entry point and returns at once when the owning blast hides the
 * hole. Otherwise it either emits pickable geometry, when the mode includes Selection, or paints
 * the hole circle, the design or as-drilled track with its charges, the text labels, the selection
 * grips and a firing-overlap bitmap. RealHoleRadius gives one world radius that is shared by the
 * hole circle, the track cylinder and the pixel size used for selection rectangles and label
 * offsets. The owner's ViewHolesReversed flag swaps which end of the hole (collar or toe) is
 * drawn, gripped and joined to. The static legend methods read the owner's hole-type colours and
 * visibility flags and draw either into the GL control or, for printing, into a System.Drawing
 * Graphics.
 */
using System;
using System.Drawing;
using System.Linq;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels;
using Calnoza.Utils;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Forms;
using System.Drawing.Printing;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Entities;
using System.Drawing.Drawing2D;
using Galmevo.RMLibrary;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// View object for a single SPTHole. The base class holds the hole as Entity and the data view
    /// as Viewer, and the GL drawing goes through glControl.
    /// </summary>
    public class SPTHoleViewObj : EVBaseViewObject
    {
        #region Constants

        private const string UNKNOWN_VALUE = "";
        private const string UNASSIGNED_TIME = "-";
        private const string UNPROGRAMMED_DET = "";
        private const string TEXT_SEPARATOR = ",";
        private const string TEXT_SEPARATOR2 = "/";

        #endregion

        #region Variables/Properties
        
        // an easy way to cast entity to a SPTHole
        private SPTHole _Hole
        {
            // This cast throws if Entity is not an SPTHole. The constructor only accepts an
            // SPTHole, so the cast holds as long as Entity keeps the value set there.
            get { return (SPTHole)Entity; }
        }

        private IBaseTunnelOwner Blast
        {
            // Yields null when the owner does not implement IBaseTunnelOwner. Draw tests for null
            // before it uses anything else through this property.
            get { return Entity.Owner as IBaseTunnelOwner; }
        }

        #endregion

        public SPTHoleViewObj(SPTHole entity, IDataView viewer)
        {
            // Both references must be set before Draw runs, because every drawing path reads the
            // entity through _Hole and Blast.
            Entity = entity;
            Viewer = viewer;
        }


        //============================ Utilities ==============================

        private double RealHoleRadius()
        {
            // Zoomed out (150 pixels per metre or fewer) the radius is doubled so the hole stays
            // visible. A Diameter of 100 gives 2*10/200 = 0.1 at 100 px/m and 1*10/200 = 0.05 at
            // 200 px/m, which is 10 pixels either way. The 0.020 floor lifts tiny results:
            // Diameter 1 at high zoom gives 0.005, which is raised to 0.02.
            var ratioAdj = glControl.PixelsPerMetre() > 150 ? 1.0 : 2.0;
            //can draw really small, so try to draw with something sensible at least
            return Math.Max(0.020, ratioAdj*Math.Sqrt(_Hole.Diameter)/200);
        }

        //============================ Drawing Functions ==============================

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // The check runs before any GL state is touched or any selection name is added. A
            // hidden hole, or an owner that is not an IBaseTunnelOwner, therefore leaves no trace
            // in either the drawing pass or the picking pass.
            if(Blast == null || !Blast.HoleVisibilityMgr.IsHoleVisible(_Hole.HoleType, _Hole.MaterialType, false, 0, Galmevo.SPCommon.Classes.CosmosHoleStateFlags.All))
                return;

            double realHoleRadius = RealHoleRadius();
            double radiusPixels = glControl.PixelsPerMetre() * realHoleRadius;
            // This is the screen radius in whole pixels, rounded by Convert.ToInt32 and clamped to
            // at least 2. For example, 0.02 m at 50 px/m is 1 pixel and becomes 2. It sizes the
            // selection rectangles and the horizontal offset of the labels from the hole.
            int innerRadius = Math.Max(2, Convert.ToInt32(radiusPixels));

            //work out the colour the hole would normally be
            Color holeCol = glControl.GetColor(Layer.LayerColor);
            Color trueHoleCol = holeCol;
            //then see if its selected or locked. This modify affects collar only
            if (Layer.Locked)
                holeCol = Color.Red;
            // Green is applied after the locked red, so a void hole on a locked layer shows green.
            // Both changes affect only the outline colour, not innerCol.
            if (_Hole.IsVoidHole())
                holeCol = Color.Green;

            // The fill colour has three sources. With colour-coded collars it is the per-type
            // colour. Otherwise a loaded hole gets aqua, and anything else keeps the
            // background-derived white. DrawHole only fills the circle when the hole is loaded or
            // colour coding is on, so the white default is not painted by DrawHole.
            Color innerCol = glControl.GetBackgroundColor(Color.White);
            if (SPTUserSettings.User_ColourCodeCollars)
            {
                // HoleTypeColor is indexed by the hole type. The legend methods walk the same
                // table from 0 to NUM_HOLE_TYPES - 1.
                innerCol = Blast.HoleTypeColor[_Hole.HoleType];
            }
            else
                if (_Hole.Loading.IsHoleLoaded())
                    innerCol = glControl.GetBackgroundColor(Color.Aqua);

            GL.LineWidth(1.0f);

            //actual holes
            if (mode.Contains(ViewObjectMode.Selection))
            {
                //NOTE: don't display selected holes for locked layers
                if (!Layer.Frozen)
                {
                    // Registers this object for picking before any of the selection geometry below
                    // is emitted. On a frozen layer nothing is registered or drawn, so the hole
                    // cannot be picked.
                    glControl.AddSelectName(this, null);

                    // In reversed view only a rectangle around the toe is pickable. No track lines
                    // are emitted in that case.
                    if (Blast.ViewHolesReversed)
                    {
                        Point toePt = new Point();
                        if (glControl.WorldToGLScreen(_Hole.ToePt, out toePt))
                        {
                            // The rectangle is centred on the projected point with side
                            // 2*innerRadius. For example, innerRadius 5 at (100,80) gives x 95, y
                            // 75, width 10, height 10. When WorldToGLScreen returns false nothing
                            // is added.
                            Rectangle rect = new Rectangle(toePt.X - innerRadius, toePt.Y - innerRadius, innerRadius * 2, innerRadius * 2);
                            glControl.DrawSelectionRectangle(rect);
                        }
                    }
                    else
                    {

                        //sloped hole
                        if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack))
                        {
                            // The design track is emitted as a plain line here so that clicking
                            // anywhere along it can pick the hole.
                            GL.Begin(PrimitiveType.Lines);
                            GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                            GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
                            GL.End();
                        }

                        // The collar visibility test below has no braces, so it guards only the
                        // projection and the rectangle drawn from it.
                        Point gridPt = new Point();
                        //actual collar position
                        if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar))

                            if (glControl.WorldToGLScreen(_Hole.Coords, out gridPt))
                            {
                                Rectangle rect = new Rectangle(gridPt.X - innerRadius, gridPt.Y - innerRadius, innerRadius * 2, innerRadius * 2);
                                glControl.DrawSelectionRectangle(rect);
                            }

                        //as-drilled
                        if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.AsDrilled != null)
                        {
                            // The as-drilled track is pickable only when it is visible and the
                            // hole actually has AsDrilled data.
                            GL.Begin(PrimitiveType.Lines);
                            GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.Coords));
                            GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.ToePt));
                            GL.End();
                        }
                    }
                }
            }
            else
            {
                //if actual drill tracking data, then use the drilled track
                T3DVector collarPt;
                T3DVector toePt;
                // As-drilled endpoints replace the design ones only when drilled tracks are shown
                // and data exists. The circle and the track cylinder below then follow the drilled
                // position.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.AsDrilled != null)
                {
                    collarPt = _Hole.AsDrilled.Coords;
                    toePt = _Hole.AsDrilled.ToePt;
                }
                else
                {
                    collarPt = _Hole.Coords;
                    toePt = _Hole.ToePt;
                }

                // Stipple is turned off so the hole circle comes out solid whatever line style
                // earlier drawing left enabled.
                GL.Disable(EnableCap.LineStipple);

                // The TOE_POSITION flag decides whether the hole circle is drawn at all. It is
                // also read again below to choose where the labels are anchored.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TOE_POSITION))
                {
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                    if (Blast.ViewHolesReversed)
                    {
                        DrawHole(toePt, mode, holeCol, innerCol);
                    }
                    else
                    {
                        // The target circle that follows is centred on the design collar
                        // _Hole.Coords, even when collarPt came from as-drilled data. It is drawn
                        // only when HoleTargetRadius is greater than zero, and never in reversed
                        // view.
                        DrawHole(collarPt, mode, holeCol, innerCol);

                        //if a target radius has been set, then draw the target circle
                        if (BlastContext.Context.HoleTargetRadius > 0)
                            DrawWorldCircle(glControl.WorldToVector3(_Hole.Coords), (float)BlastContext.Context.HoleTargetRadius);          
                    }
                }

                // DrawHole can leave the polygon mode at Line, so Fill is restored before the
                // tracks and labels are drawn.
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

                // As-drilled data is drawn as a blue cylinder, and its charges are placed along
                // the actual track (useActualTrack true). The design track is then overlaid as a
                // dotted centre line if it is also visible.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.AsDrilled != null)
                {
                    if (Blast.ViewHolesReversed)
                    {
                        DrawHoleTrack(toePt, collarPt, Color.Blue, realHoleRadius, true);
                    }
                    else
                    {
                        DrawHoleTrack(collarPt, toePt, Color.Blue, realHoleRadius, true);
                    }

                    //sloped hole
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack))
                    {
                        // The dotted style applies only to this line and is set back to solid
                        // right after, so later drawing is not stippled.
                        glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
                        GL.Begin(PrimitiveType.Lines);
                        GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                        GL.Vertex3(glControl.WorldToVector3(_Hole.ToePt));
                        GL.End();
                        glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
                    }                
                }
                else
                {
                    // Without drilled data the design track is drawn as a grey cylinder, and its
                    // charges are placed with useActualTrack false.
                    if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack))
                    {
                        //2022-08-10 as-drilled now replaces the sloped plan object
                        if (Blast.ViewHolesReversed)
                        {
                            DrawHoleTrack(toePt, collarPt, Color.Gray, realHoleRadius, false);
                        }
                        else
                        {
                            DrawHoleTrack(collarPt, toePt, Color.Gray, realHoleRadius, false);
                        }
                    }                   
                }

                // Labels are drawn only when the layer shows them and the view is not a thumbnail.
                if (Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail) && !mode.Contains(ViewObjectMode.Thumbnail))
                {
                    //draw hole info...
                    Color holeInfoColRight = glControl.GetColor(Color.Blue);
                    // The left block is built in blue and drawn to the left of the anchor point.
                    // The right block is built in black and drawn to its right. Each uses the
                    // control's background colour.
                    TextBlock centreHoleInfo = _Hole.GetLeftTextBlock(holeInfoColRight, glControl.BackColor);
                    Color holeInfoColLeft = glControl.GetColor(Color.Black);
                    TextBlock holeInfo = _Hole.GetRightTextBlock(holeInfoColLeft, glControl.BackColor);

                    //if the hole isn't being draw, then see if we should show the grade point 
                    Point textPt = new Point();
                    bool foundPt;
                    // When the hole circle is hidden but the grade point is shown, the labels hang
                    // off the grade point. Otherwise they use the design collar, even if the
                    // circle was drawn at the drilled collar or at the toe.
                    if (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TOE_POSITION) && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                    {
                        foundPt = glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out textPt);
                    }
                    else
                    {
                        foundPt = glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out textPt);
                    }

                    //must do this test, because hovering the mouse over a text block causes the mouse position to be passed in 
                    if (foundPt || mode.Contains(ViewObjectMode.MouseIsHovering))
                    {
                        // draw centre info...
                        glControl.PrintFontSize = (float) ((_Hole.Owner as IBaseTunnelOwner).HoleInfoFontSizeLeft);
                        // PrintFontSize is shared state on the control, so it is set right before
                        // each block is drawn. Each block is shifted innerRadius pixels sideways
                        // so the text clears the circle: for example, at anchor (200,150) with
                        // innerRadius 6, the left block starts at x 194 and the right block at x
                        // 206.
                        centreHoleInfo.Draw(glControl, new Point(textPt.X - innerRadius, textPt.Y), 0, 0, 0.0);

                        // draw info below hole...
                        glControl.PrintFontSize = (float) ((_Hole.Owner as IBaseTunnelOwner).HoleInfoFontSizeRight);
                        holeInfo.Draw(glControl, new Point(textPt.X + innerRadius, textPt.Y), 0, 0, 0.0);
                    }
                }

                // A solid blue centre line is added over the dotted drilled cylinder whenever
                // drilled data is visible. This happens regardless of the TOE_POSITION and
                // reversed settings.
                if((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.AsDrilled != null)
                {
                    GL.Color3(Color.Blue);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.Coords));
                    GL.Vertex3(glControl.WorldToVector3(_Hole.AsDrilled.ToePt));
                    GL.End();
                }

                //-----------------------------------------------------------------------------------
                // Show visual feedback for operations, e.g. the user has selected part of it...
                if (Entity.Selected) ShowSelection();

                //now show the firing overlap (if applicable)
                if (_Hole.HoleFiringOverlap)
                    DrawBitmap();
            }
        }

        /// <summary>
        /// Grips are drawn in 2D with depth testing off so they appear over the 3D geometry. Depth
        /// testing is turned back on and 2D mode is ended afterwards. With drilled data visible the
        /// grip sits on the drilled end, and a second grip marks the design end if the design track
        /// is also shown. Reversed view moves each grip to the toe.
        /// </summary>
        public override void ShowSelection()
        {
            glControl.Prepare2DGraphics();
            GL.Disable(EnableCap.DepthTest);

            if ((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && _Hole.AsDrilled != null)
            {
                glControl.DrawGripFilled(Blast.ViewHolesReversed ? _Hole.AsDrilled.ToePt : _Hole.AsDrilled.Coords, Layer.Locked);

                if((_Hole.Owner as IHoleVisibilityOwner).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack))
                    glControl.DrawGripFilled(Blast.ViewHolesReversed ? _Hole.ToePt : _Hole.Coords, Layer.Locked);
            }
            else
            {
                glControl.DrawGripFilled(Blast.ViewHolesReversed ? _Hole.ToePt : _Hole.Coords, Layer.Locked);
            }

            GL.Enable(EnableCap.DepthTest);
            glControl.End2DGraphics();
        }

        /// <summary>
        /// Shows where the hole would land while a grip is dragged. The hole circle is drawn at the
        /// offset end, with the layer colour and a white fill. The empty mode set keeps DrawHole
        /// from drawing its selection arrow.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.LineWidth(1.0f);
            DrawHole(T3DVector.Add((Blast.ViewHolesReversed ? _Hole.ToePt : _Hole.Coords), offset), new Set<ViewObjectMode>(), glControl.GetColor(Entity.Layer.LayerColor), glControl.GetBackgroundColor(Color.White));
        }
        /// <summary>
        /// Same preview as the stretch outline, used while the whole object is dragged.
        /// </summary>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.LineWidth(1.0f);
            DrawHole(T3DVector.Add((Blast.ViewHolesReversed ? _Hole.ToePt : _Hole.Coords), offset), new Set<ViewObjectMode>(), glControl.GetColor(Entity.Layer.LayerColor), glControl.GetBackgroundColor(Color.White));
        }

        /// <summary>
        /// The extents cover the design collar, grade point and toe. As-drilled points are not
        /// added, so a drilled track that strays outside these points is not counted in the
        /// extents.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Hole.Coords);
            rect.Include(_Hole.GradePt);
            rect.Include(_Hole.ToePt);
        }

        /// <summary>
        /// The snap point depends only on the view direction: the toe when the owner is an SPTBlast
        /// with reversed view, otherwise the collar. The mouse position and grip index are not
        /// used, and the result is always true. An owner that implements IBaseTunnelOwner but is
        /// not an SPTBlast always joins at the collar.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            if (Entity.Owner is SPTBlast && (Entity.Owner as SPTBlast).ViewHolesReversed)
                coords.AssignData(_Hole.ToePt);
            else
                coords.AssignData(_Hole.Coords);
            return true;
        }

        /// <summary>
        /// Every grip index is reported as joinable.
        /// </summary>
        public override bool CanJoin(int grip)
        {
            return true;
        }

        //============================ Drawing Functions ==============================

        private void DrawHoleTrack(T3DVector collarPt, T3DVector toePt, Color color, double realHoleRadius, bool useActualTrack)
        {
            // The hole is drawn as a dotted cylinder: NUM_CIRCLE_SEGMENTS lines, each joining a
            // point on a circle around the collar to the matching point around the toe. The circle
            // is offset only in X and Y, so each ring is horizontal whatever the hole's slope. The
            // coordinates are taken relative to glControl.Origin.
            GL.Color3(color);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
            GL.Begin(PrimitiveType.Lines);
            {
                double originX = collarPt.X - glControl.Origin.X;
                double topX = toePt.X - glControl.Origin.X;
                double originY = collarPt.Y - glControl.Origin.Y;
                double topY = toePt.Y - glControl.Origin.Y;

                // If NUM_CIRCLE_SEGMENTS were 36, the step would be 10 degrees, and roughly 36
                // lines would be drawn as theta runs from 0 up to just under 2*PI.
                double step = 2 * Math.PI / EVOpenGLControl.NUM_CIRCLE_SEGMENTS;
                for (double theta = 0; theta < 2 * Math.PI; theta = theta + step)
                {
                    double dx = realHoleRadius * Math.Cos(theta);
                    double dy = realHoleRadius * Math.Sin(theta);
                    GL.Vertex3(originX + dx, originY + dy, collarPt.Z - glControl.Origin.Z);
                    GL.Vertex3(topX + dx, topY + dy, toePt.Z - glControl.Origin.Z);
                }
            }
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            var blast = _Hole.Owner as SPTBlast;
            // Charges are drawn only when the hole has at least one charge and the Charges flag is
            // visible. Each charge becomes a red line strip, two pixels wide, running down the
            // same track that was just drawn.
            if (_Hole.Charges.Length > 0 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                //default display is using the plan plot and we need to use planned dpeth down plan hole
                //otherwise if we are doing a design at real depth on a real surface, we can use real depth on a real surface hole
                double chargeResolutionFt = 1;
                // The loop below always advances the depth by 1, so the resolution only sets how
                // close to EndDepth the intermediate points stop. With 100, a charge shorter than
                // 100 gets just its start and end points. For example, StartDepth 2 and EndDepth 5
                // at resolution 1 emit points at depths 2, 2, 3 and 5.
                if (!useActualTrack)
                    chargeResolutionFt = 100;

                GL.Color3(glControl.GetColor(Color.Red));
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(2.0f);

                for (int j = 0; j < _Hole.Charges.Length; j++)
                {
                    // useActualTrack is passed straight through, so charge positions follow the
                    // drilled path or the design path to match the cylinder the caller chose.
                    var c = _Hole.GetPointDownHole(_Hole.Charges[j].StartDepth, useActualTrack);

                    //using a chargeResolutionFt display, we get a smoother transition
                    double d = _Hole.Charges[j].StartDepth;
                    GL.Begin(PrimitiveType.LineStrip);
                    {
                        GL.Vertex3(glControl.WorldToVector3(c));

                        while(d+chargeResolutionFt < _Hole.Charges[j].EndDepth)
                        {
                            var cc = _Hole.GetPointDownHole(d, useActualTrack);
                            GL.Vertex3(glControl.WorldToVector3(cc));
                            d = d + 1;
                            c = cc;
                        }

                        c = _Hole.GetPointDownHole(_Hole.Charges[j].EndDepth, useActualTrack);
                        GL.Vertex3(glControl.WorldToVector3(c));
                    }
                    GL.End();
                }

                // The line width is set back to 1 so later drawing is not left two pixels wide.
                GL.LineWidth(1.0f);
            }
        }

        /// <summary>
        /// The legend strings, brushes and colours are parallel arrays: index 0 is loaded/aqua and
        /// index 1 is empty/white. They match the fill Draw uses for loaded holes when collars are
        /// not colour coded.
        /// </summary>
        private static string[] ColorLegendStrings()
        {
            return new string[]{
                SPTunnels.Properties.strResources.stLoaded, 
                SPTunnels.Properties.strResources.stEmpty};
        }

        private static Brush[] ColorLegendBrushes()
        {
            return new Brush[]{
                Brushes.Aqua,
                Brushes.White};
        }

        /// <summary>
        /// Array of colors of the Pen colors of the legend in the draw.
        /// </summary>
        private static Color[] ColorLegendColors()
        {
            return new Color[]{
                Color.Aqua,
                Color.White};
        }

        /// <summary>
        /// Prints one row per hole type only when colour-coded collars are on, sized in document
        /// units from MMToDocument. Each row is a filled circle of 2 mm diameter with a black
        /// outline, its left edge 2 mm left of offsetCorner.X, and the name starts 2 mm to its
        /// right. Rows step down by 4 mm.
        /// </summary>
        public static void PrintHoleColorLegend(System.Drawing.Graphics gr, RectangleF rect, PointF offsetCorner, SPTBlast blast, Font textFont)
        {
            if (!SPTUserSettings.User_ColourCodeCollars)
                return;

            float unit = DefaultReportViewport.MMToDocument(1.0f);
            float pad = 20.0f*unit;
            float size = 2.0f*unit;
            float gap = 4.0f*unit;
            float strokeWidth = 2.0f*unit;

            float xMin = offsetCorner.X;
            float yCurrent = offsetCorner.Y;

            using (var legendFormatter = new IdentityViewport())
            {
                legendFormatter.TextPrintFont = new Font(textFont, FontStyle.Regular);
                // The height of a single "X" is used to centre each label vertically on its
                // circle: text top = yCurrent - height/2 + strokeWidth/2.
                SizeF stringSize = gr.MeasureString("X", legendFormatter.TextPrintFont);

                for (int row = 0; row < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; row++)
                {
                    // A new brush is created and disposed for each row because each hole type has
                    // its own colour.
                    using (Brush sb = new SolidBrush(blast.HoleTypeColor[row]))
                    {
                        gr.FillEllipse(sb, new RectangleF(xMin - size, yCurrent, strokeWidth, strokeWidth));
                    }

                    gr.DrawEllipse(System.Drawing.Pens.Black, new RectangleF(xMin - size, yCurrent, strokeWidth, strokeWidth));

                    gr.DrawString(blast.SPTHoleTypeNames(row), legendFormatter.TextPrintFont, Brushes.Black, 
                        new PointF(xMin + size, yCurrent - stringSize.Height / 2.0f + strokeWidth / 2.0f));
                    yCurrent += gap;
                }
            }
        }

        /// <summary>
        /// Display legend on lower right side of the GLControl indicating what color each hole type is for this bench
        /// </summary>
        /// <param name="blast"></param>
        /// <param name="glControl"></param>
        public static void DrawHoleColorLegend(IBaseTunnelOwner blast, EVOpenGLControl glControl)
        {
            // Draws the screen version of the colour legend only when colour-coded collars are on.
            // It starts 95 pixels from the right edge at y = 15 + NUM_HOLE_TYPES*15 and moves 15
            // pixels toward the top for each row. With four types the rows sit at y 75, 60, 45 and
            // 30.
            if (!SPTUserSettings.User_ColourCodeCollars)
                return;

            float radius = 3.0f;
            float pad = 15.0f;
            PointF offsetCorner = new PointF(glControl.Width - 95, 15.0f + ucSPTHoleTypesPrefs.NUM_HOLE_TYPES * pad);

            // The font size is read from user data under the left-info key, defaulting to 8. It
            // must be set before the labels are drawn inside the 2D section.
            glControl.PrintFontSize = (float)AppUtils.UserData.asInteger("HoleInfoFontSizeLeft", 8);
            glControl.Prepare2DGraphics();

            for(int j = 0; j < ucSPTHoleTypesPrefs.NUM_HOLE_TYPES; j++)
            {
                GL.Color3(blast.HoleTypeColor[j]);
                // Each entry is a filled circle in the type colour with a black outline 0.5 pixel
                // wider. The type name is placed 10 pixels right of the centre and offset 8 pixels
                // in Y.
                glControl.DrawCircle2D(offsetCorner.X, offsetCorner.Y, radius, true);

                GL.Color3(System.Drawing.Color.Black);
                glControl.DrawCircle2D(offsetCorner.X, offsetCorner.Y, radius + 0.5f, false);
                glControl.DrawString(blast.SPTHoleTypeNames(j), Point.Truncate(new PointF(offsetCorner.X + 10, offsetCorner.Y + 8)), System.Drawing.Color.Black);

                offsetCorner.Y += -pad;
            }

            glControl.End2DGraphics();
        }

        /// <summary>
        /// Display legend on lower left side of the GLControl describing the information shown beside each hole
        /// </summary>
        /// <param name="blast"></param>
        /// <param name="glControl"></param>
        public static void DrawHoleLegend(IBaseTunnelOwner blast, EVOpenGLControl glControl)
        {
            // Builds two text blocks whose lines name, in a fixed order, each label field the
            // owner currently shows. The left block covers charge and timing fields, and the
            // surface delay line is red. The right block covers geometry fields.
            TextBlock txt = new TextBlock();
            Color info = glControl.GetColor(Color.Blue);

            txt.LeftBox = true;

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendDeckWeight, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Sequence))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendSequence, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.NUMBER_DECKS))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendDecks, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.NUMBER_OF_CHARGES))
                txt.Add(SPCommon.Properties.StrResources.stCharges, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendDelayNum, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendSurfaceDelay, Color.Red, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.InholeNominal))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendInHole, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ItemCount))
                txt.Add(SPTunnels.Properties.strResources.stHoleLegendItemCount, info, glControl.BackColor);

            TextBlock txtRight = new TextBlock();
            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Angle))
                txtRight.Add(SPTUserSettings.User_DisplayAnglesHorizontalVertical ? SPTunnels.Properties.strResources.stHoleLegendHorizontalAngle : SPTunnels.Properties.strResources.stHoleLegendAngle, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                txtRight.Add(SPTunnels.Properties.strResources.stHoleLegendHoleID, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Diameter))
                txtRight.Add(SPTunnels.Properties.strResources.stHoleLegendDiam, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Depth))
                txtRight.Add(SPTunnels.Properties.strResources.stHoleLegendDepth, info, glControl.BackColor);

            if (blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Bearing))
                txtRight.Add(SPTUserSettings.User_DisplayAnglesHorizontalVertical ? SPTunnels.Properties.strResources.stHoleLegendVerticalAngle : SPTunnels.Properties.strResources.stHoleLegendBearing, info, glControl.BackColor);

            // Both blocks are drawn at the same origin, 75 pixels from the left and 50 above the
            // bottom, each with its own font size. The small black circle drawn after them at that
            // origin marks the hole between the two blocks.
            Point holeLegendOrigin = new Point(75, glControl.Height - 50);
            glControl.PrintFontSize = (float)AppUtils.UserData.asInteger("HoleInfoFontSizeLeft", 8);
            txt.Draw(glControl, holeLegendOrigin, 0, 0, 0.0);
            glControl.PrintFontSize = (float)AppUtils.UserData.asInteger("HoleInfoFontSizeRight", 8);
            txtRight.Draw(glControl, holeLegendOrigin, 0, 0, 0.0);

            // draw circle for holes.
            float circleRadius = 3.0f;
            glControl.Prepare2DGraphics();
            GL.Color3(glControl.GetColor(Color.Black));
            glControl.DrawCircle2D(holeLegendOrigin.X, holeLegendOrigin.Y , circleRadius, false);
            glControl.End2DGraphics();
        }

        /// <summary>
        /// Draw a translucent target circle around the hole in world coordinates
        /// </summary>
        /// <param name="p"></param>
        /// <param name="r"></param>
        private void DrawWorldCircle(Vector3 p, float r)
        {
            // Alpha 64 of 255 makes the fill about 25% opaque with standard alpha blending.
            // Blending is switched off again afterwards, but the polygon mode is left at Fill.
            Color clr = Color.FromArgb(64, Color.Blue);
            GL.Color4(clr);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            glControl.DrawWorldCircle(p, r);
            GL.Disable(EnableCap.Blend);
        }

        /// <summary>
        /// The outline is drawn in line mode. A filled circle in innerCol is added over it only for
        /// loaded holes or when collars are colour coded, so other holes stay hollow.
        /// </summary>
        private void DrawHole(T3DVector p, Set<ViewObjectMode> mode, Color holeCol, Color innerCol)
        {
            float r = (float)RealHoleRadius();

            //hole outer edge
            GL.Color3(holeCol);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            glControl.DrawWorldCircle(glControl.WorldToVector3(p), r);

            if (_Hole.Loading.IsHoleLoaded() || SPTUserSettings.User_ColourCodeCollars)
            {
                //hole inner edge
                GL.Color3(innerCol);
                glControl.DrawWorldCircleFill(glControl.WorldToVector3(p), r);
            }

            Point textPt = new Point();
            // The arrow is drawn only in selection mode with ShowUnassignedGolddet set and when
            // the hole reports an unassigned item. It is drawn in 2D screen coordinates.
            if (mode.Contains(ViewObjectMode.Selection) && mode.Contains(ViewObjectMode.ShowUnassignedGolddet) && _Hole.GetUnassignedGolddet(null) != null)
            {
                glControl.Prepare2DGraphics();

                if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out textPt) || mode.Contains(ViewObjectMode.MouseIsHovering))
                {
                    // draw arrow from current hole to potential hole
                    Point arrowPt = new Point(textPt.X + 10, textPt.Y + 10);
                    PointF wingPt = new PointF(5, 5);
                    PointF normal = new PointF(wingPt.Y / 2, -wingPt.X / 2);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex2(textPt.X, textPt.Y);
                    GL.Vertex2(arrowPt.X, arrowPt.Y);
                    GL.End();

                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    GL.Begin(PrimitiveType.Triangles);
                    GL.Vertex2(arrowPt.X, arrowPt.Y);
                    GL.Vertex2(arrowPt.X - wingPt.X + normal.X, arrowPt.Y - wingPt.Y + normal.Y);
                    GL.Vertex2(arrowPt.X - wingPt.X - normal.X, arrowPt.Y - wingPt.Y - normal.Y);
                    GL.End();
                }

                // update back color
                GL.Color3(holeCol);
                glControl.End2DGraphics();
            }
        }
        /// <summary>
        /// Draws the firing-overlap icon as a screen-aligned textured quad centred on the design
        /// collar, sized by CollarBitmapSize. It does nothing when the control has no texture
        /// provider, and it turns blending and texturing off again at the end.
        /// </summary>
        private void DrawBitmap()
        {
            if (glControl.TextureProvider == null) return;

            // White is set so the texture's own colours are not tinted by a colour left over from
            // earlier drawing.
            GL.Color3(Color.White);

            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, glControl.TextureProvider.GetTexture(9));
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);

            glControl.Prepare2DGraphics();
            float x, y;
            if (glControl.WorldToGLScreen(_Hole.Coords, out x, out y))
            {
                GL.Begin(PrimitiveType.Quads);
                // must go counter-clockwise
                GL.TexCoord2(0, 1);
                GL.Vertex2(x - SPHoleBitmaps.CollarBitmapSize.Width / 2, y - SPHoleBitmaps.CollarBitmapSize.Height / 2);
                GL.TexCoord2(1, 1);
                GL.Vertex2(x + SPHoleBitmaps.CollarBitmapSize.Width / 2, y - SPHoleBitmaps.CollarBitmapSize.Height / 2);
                GL.TexCoord2(1, 0);
                GL.Vertex2(x + SPHoleBitmaps.CollarBitmapSize.Width / 2, y + SPHoleBitmaps.CollarBitmapSize.Height / 2);
                GL.TexCoord2(0, 0);
                GL.Vertex2(x - SPHoleBitmaps.CollarBitmapSize.Width / 2, y + SPHoleBitmaps.CollarBitmapSize.Height / 2);
                GL.End();
            }

            glControl.End2DGraphics();
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Texture2D);
        }

    }
}
