using System;
using System.Linq;
using System.Text;

using Galmevo.EVLibrary;
using QuateLio;

using Calnoza.Utils;
using System.Drawing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Provides the view definition for drawing SPEncoderLink entities
    /// </summary>
    public class SPEncoderPathViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Link Thickness
        /// </summary>
        const float LINK_THICKNESS = 5.0f;

        /// <summary>
        /// Link the view is attached to
        /// </summary>
        private SPEncoderLink _Link
        {
            get
            {
                return (SPEncoderLink)this.Entity;
            }
        }

        /// <summary>
        /// blast instance the link is attached to
        /// </summary>
        private SPBlast Blast // Obtain the Blast through the Owner of the Link
        {
            get
            {
                if (Entity.Owner == null)
                    return null;

                return Entity.Owner as SPBlast;
            }
        }

        /// <summary>
        /// Create a link view object.
        /// </summary>
        /// <param name="entity">The link</param>
        /// <param name="viewer">The data viewer</param>
        public SPEncoderPathViewObj(SPEncoderLink entity, IDataView viewer)
        {
            this.Entity = entity;
            this.Viewer = viewer;
        }

        /// <summary>
        /// Draws the link in pick mode, and registers with the PickBuffer
        /// </summary>
        public override void DrawForPicking()
        {
            // A frozen layer is never registered for picking, so its links cannot be selected.
            if (Layer.Frozen) return;

            // Links are only pickable when the blaster model is BlastBox or ProShot. The first
            // test reads the blast's defaults and the second reads the shared context, so both
            // must fail before this returns.
            if (Blast.SPDefaultValues.EBSBlasterModel != CommonDesign.CDDefinitions.EBSBlasterType.BlastBox &&
                CommonDesign.BlastContext.Context.SPDefaultValues.EBSBlasterModel != CommonDesign.CDDefinitions.EBSBlasterType.ProShot)
            {
                return;
            }               

            if (_Link.Node1 == null || _Link.Node2 == null) return;

            // This mask accepts every horizon bit. It is narrowed to the blast's calculation mask
            // only when strata timing is on for the design and the feature is enabled.
            int MaskFilter = 0x1FFFFFF;
            if (Blast != null && Blast.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting)
                MaskFilter = Blast.HorizonCalculationMask;
            if ((SPBlast.GetHorizonMask(_Link.Horizon) & MaskFilter) == 0)
                return;

            // An ActiveChargeNum of zero or less means all charge decks. Any positive value keeps
            // only links on that deck.
            if (Blast.ActiveChargeNum > 0 && Blast.ActiveChargeNum != _Link.ChargeNum)
                return;


            // Draw the link between the 2 holes
            T3DVector position1 = new T3DVector(_Link.Node1.Coords);
            T3DVector position2 = new T3DVector(_Link.Node2.Coords);

            // Links are drawn at charge-deck positions only when all encoders are shown and
            // charges are visible. Otherwise they run between hole collars.
            if (Blast.EncoderFilter == -1 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                SPHole h1 = _Link.Node1;
                position1 = h1.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);

                SPHole h2 = _Link.Node2;
                position2 = h2.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);
            }

            Point p1, p2;
            if (glControl.WorldToGLScreen(position1, out p1) && glControl.WorldToGLScreen(position2, out p2))
            {
                // These locals hide the dx/dy fields. The perpx/perpy used in the bent branch are
                // the fields left by the most recent DrawTie call, not values computed from this
                // segment.
                float dx = p2.X - p1.X,
                      dy = p2.Y - p1.Y;

                glControl.AddSelectName(this, null);

                OpenTK.Graphics.OpenGL.GL.LineWidth(LINK_THICKNESS);
                OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);

                OpenTK.Vector3 vec;

                if (_Link.Bent != SPTie.BendType.None)
                {
                    // if tie is bent then add a few intermediates along way
                    int n = 6;

                    for (int i = 0; i < n; i++)
                    {
                        // t takes the values 0, 1/6 … 5/6 and never reaches 1, so the pick strip
                        // stops short of node2.
                        float t = i * 1.0f / n;
                        float bend_disp = _Link.GetBendDisp(t);

                        glControl.GLScreenToClipPlane(
                            p1.X + Convert.ToInt32(t * dx + bend_disp * perpx),
                            p1.Y + Convert.ToInt32(t * dy + bend_disp * perpy),
                            out vec);
                        OpenTK.Graphics.OpenGL.GL.Vertex3(vec);
                    }
                }
                else
                {
                    // This trims a fifth of the segment from each end. For example, a 100 px link
                    // is pickable only over its middle 60 px, from 20 px to 80 px.
                    dx /= 5.0f;
                    dy /= 5.0f;

                    // Slightly shorten the segment to avoid overlapping cross selection/informaton tools
                    glControl.GLScreenToClipPlane(p1.X + (int)dx, p1.Y + (int)dy, out vec);
                    OpenTK.Graphics.OpenGL.GL.Vertex3(vec);

                    glControl.GLScreenToClipPlane(p2.X - (int)dx, p2.Y - (int)dy, out vec);
                    OpenTK.Graphics.OpenGL.GL.Vertex3(vec);
                }
                OpenTK.Graphics.OpenGL.GL.End();

                // Width is restored so that later drawing is not affected by the thick pick line.
                OpenTK.Graphics.OpenGL.GL.LineWidth(1.0f);
            }
        }

        // horizontal perpendicular line segments
        float dx, dy;               // Line
        float dirx, diry, perpx, perpy;
        float dist;                 // Holes separation distance

        /// <summary>
        /// Draw the view object.
        /// </summary>
        /// <param name="mode">A set of modes (selected, inverted, line color, etc.)</param>
        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {

            if (Blast.SPDefaultValues.EBSBlasterModel != CommonDesign.CDDefinitions.EBSBlasterType.BlastBox &&
                CommonDesign.BlastContext.Context.SPDefaultValues.EBSBlasterModel != CommonDesign.CDDefinitions.EBSBlasterType.ProShot)
            {
                return;
            }

            if (_Link.Node1 == null || _Link.Node2 == null) return;

            // A link is hidden whenever either end hole is hidden.
            if (!_Link.Node1.IsVisible() || !_Link.Node2.IsVisible()) return;

            // With all encoders shown, links are filtered by horizon, charge deck and per-encoder
            // visibility. With an encoder filter set, only the filtered horizon and charge pass,
            // and links of other encoders are still drawn in grey by DrawTie.
            if (Blast.EncoderFilter == -1) // all encoders in the blast
            {
                int MaskFilter = 0x1FFFFFF;
                if (Blast != null && Blast.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting)
                    MaskFilter = Blast.HorizonCalculationMask;
                if ((SPBlast.GetHorizonMask(_Link.Horizon) & MaskFilter) == 0)
                    return;

                if (Blast.ActiveChargeNum > 0 && Blast.ActiveChargeNum != _Link.ChargeNum)
                    return;

                if (!Blast.HoleVisibilityMgr.IsGIDVisible(_Link.Encoder))
                    return;
            }
            else if (Blast.HorizonFilter != _Link.Horizon || Blast.ChargeFilter != _Link.ChargeNum)
                return;

            // Draw the link between the 2 holes
            T3DVector position1 = new T3DVector(_Link.Node1.Coords);
            T3DVector position2 = new T3DVector(_Link.Node2.Coords);

            if (Blast.EncoderFilter == -1 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                SPHole h1 = _Link.Node1;
                position1 = h1.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);

                SPHole h2 = _Link.Node2;
                position2 = h2.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);
            }

            Point p1, p2;
            if (glControl.WorldToGLScreen(position1, out p1) && glControl.WorldToGLScreen(position2, out p2))
            {
                DrawTie(mode, p1, p2);
            }

        }


        /// <summary>
        /// Draws the tie between the two holes
        /// </summary>
        /// <param name="mode">A set of modes (selected, inverted, line colour, etc.)</param>
        /// <param name="node1">The screen position of the first node</param>
        /// <param name="node2">The screen position of the second node</param>
        public void DrawTie(Calnoza.Utils.Set<ViewObjectMode> mode, Point node1, Point node2)
        {
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Invisible);

            dx = node2.X - node1.X;
            dy = node2.Y - node1.Y;

            // When the two screen points coincide, dist is zero, the direction becomes zero, and
            // nothing is drawn below.
            dist = (float)Math.Sqrt(Convert.ToDouble(dx * dx) + Convert.ToDouble(dy * dy));
            if (dist != 0)
            {
                dirx = dx / dist;
                diry = dy / dist;
            }
            else
            {
                dirx = 0;
                diry = 0;
            }

            // The perpendicular is not normalised, so its length equals dist and a bend
            // displacement scales with the link's screen length. For example, dx=30 and dy=40 give
            // perp (-40, 30), with length 50.
            perpx = -dy;
            perpy = dx;

            // node1 plus n vertices gives n segments in the bent strip.
            int n = 6; // Drawing the tie as set of seven segments - start a node1, six are plotted to node2           

            if (dist != 0)
            {
                // =============DRAW THE END OF HOLE WIRES FOR BENT TIE
                int nSpacers = 0; // The set of spacers drawn at end of cutdown tie
                int nMarks = 1;  // The number of marks drawns near middle of tie
                SPTie._LineStyle preferredLineStyle = SPTie._LineStyle.Wire;
                bool isOpenMarks = false; // Are the marks drawn as closed triangles or open V's
                float distFromEnd = 10; // The space between the end of hole wire and the first spacer mark on the tie
                glControl.Prepare2DGraphics();

                // Draw spacers at end of cutdown
                System.Drawing.Color col = System.Drawing.Color.Black;
               
                // Links belonging to an encoder other than the filtered one are greyed out rather
                // than hidden.
                if (Blast.EncoderFilter != -1 && _Link.Encoder != Blast.EncoderFilter)
                {
                    col = System.Drawing.Color.LightGray;
                }

                OpenTK.Graphics.OpenGL.GL.Color3(glControl.GetColor(col));

                float drawPortion = 1.0f;

                for (int i = 0; i < nSpacers; i++)
                {
                    PointF p1 = new PointF(node2.X - distFromEnd * i * dirx, node2.Y - distFromEnd * i * diry);
                    PointF p2 = new PointF(node2.X - distFromEnd * (i + 1) * dirx, node2.Y - distFromEnd * (i + 1) * diry);
                    // drawPortion is the fraction of the wire left before the spacers. For
                    // example, with dist=100 and two spacers, this is 1 - 20/100 = 0.8.
                    drawPortion = 1 - distFromEnd * (i + 1) / dist;

                    PointF perp = new PointF(p2.X - p1.X, p2.Y - p1.Y);
                    PointF mark = new PointF(perp.Y / 2, -(perp.X) / 2);

                    OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X, p1.Y);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(p2.X + mark.X, p2.Y + mark.Y);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(p2.X - mark.X, p2.Y - mark.Y);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X, p1.Y);
                    OpenTK.Graphics.OpenGL.GL.End();

                }
                // The wire style is chosen before the strip is drawn. The style is reset to
                // Invisible afterwards so that the marks are drawn solid.
                if (preferredLineStyle == SPTie._LineStyle.Wire)
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.UserStyle2);
                else
                    glControl.SetLineStyle(BaseLayer.LayerLineStyle.Invisible);

                // default draw the tie from hole to hole
                float dX = dx, dY = dy;


                float lineWidth = 1f;

                OpenTK.Graphics.OpenGL.GL.LineWidth(lineWidth);
                OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                OpenTK.Graphics.OpenGL.GL.Vertex2(node1.X, node1.Y);

                if (_Link.Bent != SPTie.BendType.None)
                {
                    for (int i = 1; i <= n; i++)
                    {
                        // Here t runs from drawPortion/n up to drawPortion, so the last bent
                        // vertex lands at node2 when drawPortion is 1.
                        float t = i * drawPortion / n;
                        float bend_disp = _Link.GetBendDisp(t);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(node1.X + t * dX + bend_disp * perpx, node1.Y + t * dY + bend_disp * perpy);
                    }
                }
                else
                {
                    OpenTK.Graphics.OpenGL.GL.Vertex2(node1.X + drawPortion * dX, node1.Y + drawPortion * dY);
                }
                OpenTK.Graphics.OpenGL.GL.End();
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Invisible);

                // =============DRAW MARKS ON TIE                
                PointF firstMark = new PointF((node1.X + node2.X) / 2f - nMarks * distFromEnd * dirx / 4.0f,
                                              (node1.Y + node2.Y) / 2f - nMarks * distFromEnd * diry / 4.0f);

                for (int i = 0; i < nMarks; i++)
                {
                    PointF mark = new PointF(firstMark.X + i * distFromEnd * dirx / 2.0f, firstMark.Y + i * distFromEnd * diry / 2.0f);

                    if (_Link.Bent != SPTie.BendType.None)
                    {
                        // Marks follow the bend at its midpoint, t=0.5, so they sit on the curved
                        // wire.
                        float bend_disp = _Link.GetBendDisp(0.5f);
                        mark.X += Convert.ToInt32(bend_disp * perpx);
                        mark.Y += Convert.ToInt32(bend_disp * perpy);
                    }

                    // xSep and ySep are half of distFromEnd along the direction, a 5 px step. The
                    // triangle tip points toward node2, which marks the link direction.
                    float xSep = distFromEnd * dirx / 2.0f;
                    float ySep = distFromEnd * diry / 2.0f;
                    OpenTK.Graphics.OpenGL.GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                    // A closed triangle repeats its first vertex. An open mark is drawn as a
                    // single stroke across the wire.
                    if (!isOpenMarks)
                    {
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X - xSep + ySep, mark.Y - xSep - ySep);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X, mark.Y);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X - xSep - ySep, mark.Y + xSep - ySep);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X - xSep + ySep, mark.Y - xSep - ySep);
                    }
                    else
                    {
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X + xSep - ySep, mark.Y + xSep + ySep);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(mark.X - xSep + ySep, mark.Y - xSep - ySep);
                    }
                    OpenTK.Graphics.OpenGL.GL.End();

                }
                // The 2D state is ended only when it was prepared, because both calls sit inside
                // the dist != 0 block.
                glControl.End2DGraphics();
                OpenTK.Graphics.OpenGL.GL.LineWidth(1.0f);
            }

        }

        /// <summary>
        /// Display the selection grips.
        /// </summary>
        public override void ShowSelection()
        {
            bool is_highlight = false;

            if (_Link.Node1 == null || _Link.Node2 == null) return;


            // Draw the link between the 2 holes
            T3DVector position1 = new T3DVector(_Link.Node1.Coords);
            T3DVector position2 = new T3DVector(_Link.Node2.Coords);

            if (Blast.EncoderFilter == -1 && Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Charges))
            {
                SPHole h1 = _Link.Node1;
                position1 = h1.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);

                SPHole h2 = _Link.Node2;
                position2 = h2.GetEncoderPathPosition(_Link.Horizon, _Link.ChargeNum);
            }

            T3DVector mid_point = T3DVector.FindIntermediate(position1, position2, 0.5);

            Point p;
            // The grip sits at the link midpoint. It uses the same charge-deck positions as
            // drawing, so the grip stays on the drawn wire.
            if (glControl.WorldToGLScreen(mid_point.X, mid_point.Y, mid_point.Z, out p))
            {
                if (_Link.Bent != SPTie.BendType.None)
                {
                    // The bend offset uses the perpx/perpy fields left by the last DrawTie call,
                    // matching the bent mark drawn there.
                    float bend_disp = _Link.GetBendDisp(0.5f);
                    p.X += Convert.ToInt32(bend_disp * perpx);
                    p.Y += Convert.ToInt32(bend_disp * perpy);
                }
                glControl.DrawGrip(p, is_highlight);
            }
        }

        /// <summary>
        /// Draws the outline of the view object when it is being stretched.
        /// </summary>
        /// <param name="gripIndex">Which grip is being stretched.</param>
        /// <param name="offset">The position offset from the original position.</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        { }

        /// <summary>
        /// Draws the outline of the view object when it is being translated.
        /// </summary>
        /// <param name="offset">The position offset from the original position.</param>
        public override void DrawDragOutline(T3DVector offset)
        { }

        /// <summary>
        /// Get the 3D extents of the link between the 2 nodes
        /// </summary>
        /// <param name="rect">Rectangle that the extents will be added to</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Node1 and Node2 each add to the extents only when present.
            if (_Link.Node1 != null)
                rect.Include(_Link.Node1.Coords);

            if (_Link.Node2 != null)
                rect.Include(_Link.Node2.Coords);
        }
    }

}
