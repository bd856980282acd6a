using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Blast entity connection point view object class.  Drawn as a circle.
    /// Contains both blast entity and view data.  Derived from BaseEntityViewObj.
    /// </summary>
    public class SPConnPointViewObj : EVBaseViewObject, IViewObject
    {
        /// Private radius of the hole view object
        private const int HOLE_RADIUS = 3;

        /// <summary>
        ///  Private blast object access
        /// </summary>
        private SPBaseBlast Blast
        {
            // Null when the connection point has no owner or its owner is not an SPBaseBlast; Draw
            // then draws nothing.
            get
            {
                if (Entity.Owner == null)
                {
                    return null;
                }

                return Entity.Owner as SPBaseBlast;
            }
        }

        /// <summary>
        /// Private Convenience Property
        /// </summary>
        private SPConnectionPoint _ConnPt => (SPConnectionPoint)Entity;

        /// <summary>
        /// Constructor.  Initialises the base class and input variables.
        /// </summary>
        /// <param name="entity">The blast entity which owns this view object.</param>
        /// <param name="viewer">The viewer which will display this view object.</param>
        public SPConnPointViewObj(SPConnectionPoint entity, IDataView viewer)
            : base()
        {
            Entity = entity;
            Viewer = viewer;
        } // SPConnPointViewObj


        /// <summary>
        /// Virtual function for drawing the entity for picking.  Draws the wide
        /// hitbox so that we don't have to be pin point accurate with the mouse.
        /// </summary>
        public override void DrawForPicking()
        {
            // Frozen layers add no pick name, so the point cannot be selected.
            if (Entity.Layer.Frozen) return;

            {
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.Points);
                // Picks a single point at the connection point's position relative to the view
                // origin, the same shift WorldToVector3 applies elsewhere.
                GL.Vertex3(
                    _ConnPt.Coords.X - glControl.Origin.X,
                    _ConnPt.Coords.Y - glControl.Origin.Y,
                    _ConnPt.Coords.Z - glControl.Origin.Z);
                GL.End();
            }
        }  // DrawForPicking


        /// <summary>
        /// Virtual function for drawing the connection point - drawn as a circle.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Without an owning blast there are no visibility settings or timing data, so nothing
            // is drawn.
            if (Blast == null || !Entity.IsVisible()) return;

            GL.Color3(glControl.GetColor(Entity.Layer.LayerColor));
            GL.LineWidth(1);

            // Point smoothing is turned off before the circle is drawn; it is not turned back on
            // here.
            GL.Disable(EnableCap.PointSmooth);
            DrawConnPt(_ConnPt.Coords);

            // Hole Variable text display
            if (Entity.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Clone))
            {
                //Draw the Nominal Time as Centre Left Text
                TextBlock LeftBlock = TextBlock.CreateLeftBlock();
                Color color = glControl.GetColor(Entity.Layer.LayerColor);
                // The timing label follows the surface nominal visibility setting of the blast.
                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
                {
                    //Gem 1612 - Print to Map Drawback
                    if (Blast.SPDesignData.UseNomTimesOnly)
                    {
                        // A time at or above MAX_FIRING_TIME is shown as " - " instead of a
                        // number.
                        if ((_ConnPt.NominalTime < BaseNode.MAX_FIRING_TIME))
                        {
                            LeftBlock.Add(_ConnPt.NominalTime.ToString("F0"), Color.Red, glControl.BackColor);
                        }
                        else
                        {
                            LeftBlock.Add(" - ", Color.Red, glControl.BackColor);
                        }
                    }
                    else //Previous functionality when design is based on mean times.
                    {
                        // Mean time is used when the design does not work on nominal times only;
                        // the same firing-time limit applies.
                        if ((_ConnPt.MeanTime < BaseNode.MAX_FIRING_TIME))
                        {
                            LeftBlock.Add(_ConnPt.MeanTime.ToString("F0"), Color.Red, glControl.BackColor);
                        }
                        else
                        {
                            LeftBlock.Add(" - ", Color.Red, glControl.BackColor);
                        }
                    }
                }

                //Draw the Elevation as Centre Right Text
                TextBlock RightBlock = TextBlock.CreateRightBlock();

                if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Elevation))
                {
                    // Elevation is formatted with the metric coordinate format for its value, and
                    // drawn in the layer colour, not red.
                    RightBlock.Add(_ConnPt.Coords.Z.ToString(UIEditControlsMgr.DecimalFormatStr("COORD", _ConnPt.Coords.Z, UnitType.Length)), color, glControl.BackColor);
                }

                //Present the blocks around the hole location
                System.Drawing.Point p = System.Drawing.Point.Empty;
                glControl.WorldToGLScreen(_ConnPt.Coords.X, _ConnPt.Coords.Y, _ConnPt.Coords.Z, out p);
                var s1 = glControl.MeasureString("A");
                // The text offsets are half of the "A" character size scaled by the blast's offset
                // factors. For example, a width of 8 and a TextXOffset of 3 gives 12 pixels.
                var xoffset = Convert.ToInt32((s1.Width * Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset)) / 2);
                var yoffset = Convert.ToInt32((s1.Height * Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset)) / 2);
                LeftBlock.Draw(glControl, p, xoffset, yoffset, Blast.HoleVisibilityMgr.TextAngle);
                // The right block gets the negated x offset so the two blocks sit on opposite
                // sides of the point.
                RightBlock.Draw(glControl, p, -xoffset, yoffset, Blast.HoleVisibilityMgr.TextAngle);
            }

            // Called even when no labels were drawn; DrawConnPt has already ended 2D mode once in
            // this method.
            glControl.End2DGraphics();
        }  // Draw


        /// <summary>
        /// Show the entity with selected highlighting.
        /// </summary>
        public override void ShowSelection()
        {
            // The grip marker should be the same colour as the hole
            glControl.DrawGrip(_ConnPt.Coords, Entity.Layer.Locked);
        } // ShowSelection


        /// <summary>
        /// Draw the outline of the entity to indicate the result of a stretch edit.
        /// To be overriden.
        /// </summary>
        /// <param name="gripIndex">Index of the grip being moved around.</param>
        /// <param name="offset">Offset from the entity's position to be shown.</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.Layer.LayerColor));
            GL.LineWidth(1);

            // A connection point has a single position, so a stretch is drawn as the whole point
            // moved by the offset, whatever the grip.
            DrawConnPt(T3DVector.Add(_ConnPt.Coords, offset));
        } // DrawStretchOutline


        /// <summary>
        /// Draw the 'carried around' connection point at its new position when
        /// it is part of a selection which is a dragged.
        /// </summary>
        public override void DrawDragOutline(T3DVector offset)
        {
            // Draw the new shifted connection point
            GL.Color3(glControl.GetColor(Entity.Layer.LayerColor));
            GL.LineWidth(1);

            DrawConnPt(T3DVector.Add(_ConnPt.Coords, offset));
        } // DrawDragOutline


        /// <summary>
        /// Virtual function for including the entity in the given set of extents.
        /// To be overriden by derived classes.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_ConnPt.Coords);
        } // GetExtents


        //draw the CONN_PT
        private void DrawConnPt(T3DVector p)
        {
            glControl.Prepare2DGraphics();
            Point pt = Point.Empty;
            // Nothing is drawn when the point does not map to the screen.
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out pt))
            {
                // The radius is a fixed number of pixels, so the circle stays the same size at any
                // zoom.
                glControl.DrawCircle2D(pt.X, pt.Y, HOLE_RADIUS, false);
            }
            glControl.End2DGraphics();
            
        } // drawConnPt
    } // SPConnPointViewObj
} // Galmevo.SPCommon
