/*
 * Draws one line segment through OpenGL in three ways: pick geometry in selection mode, styled
 * geometry with grips otherwise, and solid one-pixel previews while it is stretched or dragged.
 * Draw chooses between these by mode, calling DrawLine and then ShowSelection when the entity is
 * selected. Preview and snap code copies the endpoints before changing them, so the entity itself
 * is never moved here. Join snaps to an endpoint by grip index, or otherwise measures the mouse
 * against the segment's screen projection and maps the result back to world space.
 */
using Calnoza.Utils;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using Color = System.Drawing.Color;


namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Renders a SimpleLineClass segment. Grip 0 is StartCoords and grip 1 is EndCoords.
    /// </summary>
    public class EVSimpleLineViewObj : EVBaseViewObject, IViewObject
    {
        #region Private properties

        /// <summary>
        /// The cast runs on every access, so an Entity that is not a SimpleLineClass throws
        /// InvalidCastException the first time any member uses it.
        /// </summary>
        private SimpleLineClass _SimpleLine
        {
            get { return (SimpleLineClass)this.Entity; }
        }

        #endregion // Private properties
        #region Construction

        public EVSimpleLineViewObj(SimpleLineClass circle, IDataView viewer)
        {
            this.Entity = circle;
            this.Viewer = viewer;
        }

        #endregion // Construction
        #region IViewObject Members

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // All modes draw in the layer colour; the entity's own colour is not consulted
            // anywhere in this class.
            GL.Color3(glControl.GetColor(this.Layer.LayerColor));
            // Selection geometry is drawn at width 1; DrawLine replaces this with the layer weight
            // for normal drawing.
            GL.LineWidth(1);

            // In selection mode a segment on a frozen layer draws nothing, so it cannot be picked.
            if (mode.Contains(ViewObjectMode.Selection))
            {
                if (!Layer.Frozen)
                {
                    // The select name is registered before Begin, so it is already in place when
                    // the segment's two vertices are emitted.
                    glControl.AddSelectName(this, null);
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(_SimpleLine.StartCoords));
                    GL.Vertex3(glControl.WorldToVector3(_SimpleLine.EndCoords));
                    GL.End();
                }
            }
            else
            {
                DrawLine();
                if (_SimpleLine.Selected)
                {
                    // Grips are drawn after the line, so they come later in draw order than the
                    // segment they mark.
                    ShowSelection();
                }
            }
        }

        public override void ShowSelection()
        {
            // The 2D projection is set and ended here rather than by the caller, so Draw can call
            // this directly after DrawLine.
            glControl.Prepare2DGraphics();
            glControl.DrawGrip(_SimpleLine.StartCoords, Layer.Locked);
            glControl.DrawGrip(_SimpleLine.EndCoords, Layer.Locked);
            glControl.End2DGraphics();
        }

        /// <summary>
        /// Copies the endpoints before adding offset, so the entity's own coordinates are not
        /// changed by the preview. Only the grip matching gripIndex moves.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(this.Layer.LayerColor));
            GL.LineWidth(1);

            T3DVector startCoords = new T3DVector(_SimpleLine.StartCoords);
            // With start (1,1,0), offset (2,0,0) and gripIndex 0, the preview runs from (3,1,0) to
            // the unchanged end. An index such as -1 draws the segment where it already is.
            if (gripIndex == 0)
            {
                startCoords.AddVector(offset);
            }
            T3DVector endCoords = new T3DVector(_SimpleLine.EndCoords);
            if (gripIndex == 1)
            {
                endCoords.AddVector(offset);
            }
            GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(startCoords));
            GL.Vertex3(glControl.WorldToVector3(endCoords));
            GL.End();
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(this.Layer.LayerColor));
            GL.LineWidth(1);

            // Both endpoints get the same offset, so the preview keeps the segment's length and
            // direction.
            T3DVector startCoords = new T3DVector(_SimpleLine.StartCoords);
            startCoords.AddVector(offset);
            T3DVector endCoords = new T3DVector(_SimpleLine.EndCoords);
            endCoords.AddVector(offset);

            GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(startCoords));
            GL.Vertex3(glControl.WorldToVector3(endCoords));
            GL.End();
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            // The two endpoints are enough, because every point of a straight segment lies between
            // them.
            rect.Include(_SimpleLine.StartCoords);
            rect.Include(_SimpleLine.EndCoords);
        }

        /// <summary>
        /// Any grip other than 0 or 1 snaps to the closest point of the segment as it appears on
        /// screen. This always returns true.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Grips 0 and 1 copy an endpoint exactly, with no projection and no rounding to screen
            // pixels.
            if (targetGrip == 0)
            {
                coords.AssignData(_SimpleLine.StartCoords);
            }
            else if (targetGrip == 1)
            {
                coords.AssignData(_SimpleLine.EndCoords);
            }
            else
            {
                System.Drawing.Point start;
                // The endpoints are projected to screen pixels and given z 0, so the distance to
                // the mouse is a flat 2D measure.
                this.glControl.WorldToScreen(_SimpleLine.StartCoords.X, _SimpleLine.StartCoords.Y, _SimpleLine.StartCoords.Z, out start);
                System.Drawing.Point end;
                this.glControl.WorldToScreen(_SimpleLine.EndCoords.X, _SimpleLine.EndCoords.Y, _SimpleLine.EndCoords.Z, out end);
                T3DVector pt1 = new T3DVector(start.X, start.Y, 0);
                T3DVector pt2 = new T3DVector(end.X, end.Y, 0);
                T3DVector test_pt = new T3DVector(mouseX, mouseY, 0);
                double t;
                // Only t is used from this call. coords is overwritten right after with the world
                // point at t.
                EVGeometricAlgor.FindClosestApproachSegment(test_pt, pt1, pt2, coords, out t);
                // The screen parameter becomes a world fraction before interpolating. A fraction
                // of 0.25 from (0,0,0) to (8,4,0) gives (2,1,0).
                t = glControl.WorldFraction(_SimpleLine.StartCoords, _SimpleLine.EndCoords, t);
                coords.X = _SimpleLine.StartCoords.X + t * (_SimpleLine.EndCoords.X - _SimpleLine.StartCoords.X);
                coords.Y = _SimpleLine.StartCoords.Y + t * (_SimpleLine.EndCoords.Y - _SimpleLine.StartCoords.Y);
                coords.Z = _SimpleLine.StartCoords.Z + t * (_SimpleLine.EndCoords.Z - _SimpleLine.StartCoords.Z);
            }
            return true;
        }

        public override bool CanJoin(int grip)
        {
            // Every grip index is accepted; Join treats anything other than 0 or 1 as a snap onto
            // the segment.
            return true;
        }

        /// <summary>
        /// Restores line style and width afterwards, so the layer's settings do not carry over to
        /// the next object drawn.
        /// </summary>
        private void DrawLine()
        {
            glControl.SetLineStyle(Layer.LineStyle);
            GL.LineWidth((float)Layer.LineWeight);
            GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);
            // Both vertices subtract glControl.Origin, the same shift applied to vertices
            // elsewhere in this document.
            GL.Vertex3(_SimpleLine.StartCoords.X - glControl.Origin.X,
                       _SimpleLine.StartCoords.Y - glControl.Origin.Y,
                       _SimpleLine.StartCoords.Z - glControl.Origin.Z);
            GL.Vertex3(_SimpleLine.EndCoords.X - glControl.Origin.X,
                       _SimpleLine.EndCoords.Y - glControl.Origin.Y,
                       _SimpleLine.EndCoords.Z - glControl.Origin.Z);
            GL.End();
            glControl.ResetLineStyle();
            GL.LineWidth(1.0f);
        }

        #endregion // IViewObject Members
    }
}
