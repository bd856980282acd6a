/*
 * Draws a merge-zone hole in the OpenGL view from state the entity already holds. The Voronoi cell
 * is drawn as a half-transparent fill or outline. A gray circle marks the source hole's position
 * and a gray line joins it to the current position. The current position gets a black circle with
 * a red centre if locked, or green otherwise. An optional ID label follows, then either a lime
 * selection outline or a black border when the hole's VoronoiBorder flag is set. Drag and stretch
 * outlines reuse the same marker drawing, shifted by the offset.
 */
using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon.MergeZone
{
    /// <summary>
    /// view class for SPMergeZoneHole
    /// </summary>
    internal class SPMergeZoneHoleViewObject : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Radius in screen pixels, shared by the picking box, both marker circles and the centre
        /// point size.
        /// </summary>
        public static int HOLE_RADIUS = 3;
        /// <summary>
        /// The cast throws if Entity is not an SPMergeZoneHole; the constructor always sets one.
        /// </summary>
        protected SPMergeZoneHole _Hole { get { return (SPMergeZoneHole)Entity; } }

        public SPMergeZoneHoleViewObject(SPMergeZoneHole entity, IDataView viewer)
        {
            Entity = entity;
            Viewer = viewer;
        }

        #region overridden methods*****************************************************************
        public override void DrawForPicking()
        {
            Point pt;

            //watch out these might have been derived from the dropped point class
            if (Layer.Frozen)
                return;

            // The name is registered before the rectangle is drawn, so the rectangle drawn next is
            // picked as this object.
            glControl.AddSelectName(this, null);

            // If the hole does not project to the screen, no rectangle is drawn.
            if (glControl.WorldToGLScreen(_Hole.Coords, out pt))
            {
                // With radius 3, a hole at screen (100,50) gives a 6 by 6 box from (97,47) to
                // (103,53).
                Rectangle r = new Rectangle(pt.X - HOLE_RADIUS, pt.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(r);
            }
        }

        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            //Annoying that opengl's clear sets this and then annoying that the graphics flips it for some reason
            GL.DepthMask(true);

            // draw main hole marker
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, true)));
            GL.LineWidth(Layer.LineWeight);

            if(_Hole.Voronoi.Count != 0)
            {
                //draw blend
                glControl.SetBlendOn();

                // Alpha 128 out of 255 draws the cell at about half opacity over whatever lies
                // beneath.
                GL.Color4(Color.FromArgb(128, _Hole.VoronoiColor));

                // The form's flag switches between an outline of each cell and a filled cell.
                if (frmMergeZoneCalculator.SHOW_DELAUNAY)
                {
                    GL.Begin(PrimitiveType.LineLoop);
                }
                else
                {
                    GL.Begin(PrimitiveType.Polygon);
                }

                for (int index = 0; index < _Hole.Voronoi.Count; index++)
                {
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Voronoi[index]));
                }

                GL.End();
                glControl.SetBlendOff();
            }

            //outer surround circle
            DrawHole();

            if (_Hole.Layer.ShowLabels)
            {
                Color col = glControl.GetColor(System.Drawing.Color.Blue);
                TextBlock textBox = _Hole.GetLeftTextBlock(col, glControl.BackColor);
                if (!ReferenceEquals(textBox, null))
                {
                    Point pt;
                    bool ret = glControl.WorldToGLScreen(_Hole.Coords, out pt);

                    // In thumbnail mode the label is drawn even when projection failed, using
                    // whatever point was returned.
                    if (ret || mode.Contains(ViewObjectMode.Thumbnail))
                    {
                        RectangleF r = glControl.MeasureString("A");
                        textBox.Draw(glControl, pt, 0, 0, 0);
                    }
                }
            }

            // A selected hole gets the lime outline instead of the border, so the two are never
            // drawn together.
            if (_Hole.Selected)
            {
                ShowSelection3D();
            }
            else
            {
                ShowBorder();
            }
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Hole.Coords, Entity.Layer.Locked);
        }

        private void ShowSelection3D()
        {
            // A nonzero area means Metrics gave this hole a cell.
            if (_Hole.VoronoiArea != 0)
            {
                
                // Depth testing is turned off so the outline shows over other geometry, and line
                // width and depth test are put back afterwards.
                GL.Disable(EnableCap.DepthTest);
                GL.LineWidth(2.0f);

                GL.Color4(Color.FromArgb(128, Color.Lime));

                GL.Begin(PrimitiveType.LineLoop);
                for (int index = 0; index < _Hole.Voronoi.Count; index++)
                {
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Voronoi[index]));
                }
                GL.End();

                GL.LineWidth(1.0f);
                GL.Enable(EnableCap.DepthTest);
            }
        }

        private void ShowBorder()
        {
            if (_Hole.VoronoiBorder)
            {

                GL.Disable(EnableCap.DepthTest);
                GL.LineWidth(2.0f);

                GL.Color4(Color.Black);

                GL.Begin(PrimitiveType.LineLoop);
                for (int index = 0; index < _Hole.Voronoi.Count; index++)
                {
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Voronoi[index]));
                }
                GL.End();

                GL.LineWidth(1.0f);
                GL.Enable(EnableCap.DepthTest);
            }
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1f);

            DrawHole(offset);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1f);

            DrawHole(offset);
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Hole.Coords);
            // The source position is included so the trail line between the two markers falls
            // within the extents.
            rect.Include(_Hole.OriginalCoords);
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }

        private void DrawHole()
        {
            DrawHole(_Hole.Coords, _Hole.OriginalCoords);
        }

        private void DrawHole(T3DVector offset)
        {
            // The offset moves only the current marker; the source marker and the far end of the
            // trail stay put.
            DrawHole(_Hole.Coords.Add(offset), _Hole.OriginalCoords);
        }

        /// <summary>
        /// centre color coded to state
        /// outer surround cirlce is corresponding position
        /// trail line drawn between the two
        /// </summary>
        private void DrawHole(T3DVector coords, T3DVector originalCoords)
        {
            GL.Disable(EnableCap.DepthTest);
            glControl.Prepare2DGraphics();
            Point pt;

            try
            {
                if (originalCoords != null)
                {
                    // If the source position does not project to the screen, the routine returns
                    // before drawing the current marker and the trail.
                    if (!glControl.WorldToGLScreen(originalCoords, out pt))
                    {
                        return;
                    }

                    GL.Color3(glControl.GetColor(Color.Gray));
                    glControl.DrawCircle2D(pt.X, pt.Y, HOLE_RADIUS, false);
                }

                if (!glControl.WorldToGLScreen(coords, out pt))
                {
                    return;
                }

                GL.Color3(glControl.GetColor(Color.Black));
                glControl.DrawCircle2D(pt.X, pt.Y, HOLE_RADIUS, false);

                Color holeColor = _Hole.IsLocked ? Color.Red : Color.Green;
                GL.Color3(holeColor);
                // Twice the radius minus one gives 5 pixels, which keeps the filled centre inside
                // the radius 3 circle.
                GL.PointSize(2 * HOLE_RADIUS - 1);
                GL.Begin(PrimitiveType.Points);
                // Adding half a pixel puts the point on the pixel centre rather than its corner.
                GL.Vertex2(pt.X + .5, pt.Y + .5);
                GL.End();
                GL.PointSize(1f);
            }
            finally
            {
                // The finally block pairs the 2D setup with its teardown on every exit, including
                // the early returns.
                glControl.End2DGraphics();
            }

            // The trail is drawn in world coordinates after leaving 2D mode, so it runs between
            // the true positions.
            if (originalCoords != null)
            {
                GL.Color3(glControl.GetColor(Color.Gray));
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(coords));
                GL.Vertex3(glControl.WorldToVector3(originalCoords));
                GL.End();
            }

            GL.Enable(EnableCap.DepthTest);
        }

        #endregion
    }
}
