using System;
using System.Drawing;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Blast entity baseline view object class.  Drawn as a solid line.
    /// Contains both blast entity and view data.  Derived from BaseEntityViewObj.
    /// </summary>
    public class SPBaselineViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Cast on each access; Entity must be an SPBaseline, as the constructor ensures, or this
        /// throws.
        /// </summary>
        private SPBaseline _Baseline => (SPBaseline)Entity;

        /// <summary>
        /// Constructor.  Initialises the base class and input variables.
        /// </summary>
        /// <param name="baseline">The blast entity which owns this view object.</param>
        /// <param name="viewer">The viewer which will display this view object.</param>
        public SPBaselineViewObj(SPBaseline baseline, IDataView viewer)
            : base()
        {
            Entity = baseline;
            Viewer = viewer;
        } // SPBaselineViewObj


        /// <summary>
        /// Virtual function for drawing the entity for picking.
        /// </summary>
        public override void DrawForPicking()
        {
            // Frozen layers add no pick name and so cannot be selected.
            if (!_Baseline.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);

                // Picking uses the same start-to-end segment as the drawn row, so a click on the
                // visible line hits it.
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Baseline.StartCoords));
                GL.Vertex3(glControl.WorldToVector3(_Baseline.EndCoords));
                GL.End();
            }
        } // DrawForPicking


        /// <summary>
        /// Virtual function for drawing the entity.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Baseline.Layer.LayerColor));
            GL.LineWidth(1);

            glControl.SetLineStyle(Entity.Layer.LineStyle);

            // Row only
            DrawRow();

            if (_Baseline.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Clone))
            {
                // Reused for both labels; each WorldToGLScreen call writes over it.
                Point p1 = Point.Empty;

                string leftAsterisk = "*";
                string rightAsterisk = "";
                // The asterisk marks the end the baseline is referred from: the left marker by
                // default, the right one when ReferFromRight is set.
                if (_Baseline.ReferFromRight)
                {
                    leftAsterisk = "";
                    rightAsterisk = "*";
                }

                //Note the right marker first because we need its location relative to the left marker to work out its position
                Color color = glControl.GetColor(Color.Black);
                // The right label is placed at the end point's screen position without any shift,
                // and is skipped when that point does not map to the screen.
                if (glControl.WorldToGLScreen(_Baseline.EndCoords.X, _Baseline.EndCoords.Y, _Baseline.EndCoords.Z, out p1))
                {
                    glControl.DrawString(_Baseline.RightMarkerID + rightAsterisk, p1, color);
                }

                RectangleF labelSize = glControl.MeasureString(_Baseline.LeftMarkerID + leftAsterisk);
                // Shifts the left label fully to the left of the start point: its measured width
                // plus BaselineOffset. For example, a 30 pixel label with an offset of 5 is drawn
                // 35 pixels to the left.
                int labelLength = Convert.ToInt32(labelSize.Width) + (_Baseline.Owner as SPBlast).SPDefaultValues.BaselineOffset;

                //Draw the Marker number at the baseline's start position
                if (glControl.WorldToGLScreen(_Baseline.StartCoords.X, _Baseline.StartCoords.Y, _Baseline.StartCoords.Z, out p1))
                {
                    // Moving left by the full length makes the text end just short of the start
                    // point, so it does not cover the line.
                    p1.X = p1.X - labelLength;
                    glControl.DrawString(_Baseline.LeftMarkerID + leftAsterisk, p1, color);
                }
            }
        } // Draw


        /// <summary>
        /// Show the entity with selected highlighting.
        /// </summary>
        public override void ShowSelection()
        {
            // Grip 0 is the start and grip 1 is the end, matching the indices used by
            // DrawStretchOutline and Join.
            glControl.DrawGrip(_Baseline.StartCoords, Entity.Layer.Locked);
            glControl.DrawGrip(_Baseline.EndCoords, Entity.Layer.Locked);
        } // ShowSelection


        /// <summary>
        /// Draw the outline of the entity to indicate the result of a stretch edit.
        /// To be overriden.
        /// </summary>
        /// <param name="gripIndex">Index of the grip being moved around.</param>
        /// <param name="offset">Offset from the entity's position to be shown.</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // Row only - get the translated start and end row points
            GL.Color3(glControl.GetColor(_Baseline.Layer.LayerColor));
            GL.LineWidth(1);
            T3DVector start = new T3DVector(_Baseline.StartCoords);
            // Only the dragged end moves; grip 0 moves the start and grip 1 moves the end, and any
            // other index draws the line unchanged.
            if (gripIndex == 0)
            {
                start.AddVector(offset);
            }

            T3DVector end = new T3DVector(_Baseline.EndCoords);
            if (gripIndex == 1)
            {
                end.AddVector(offset);
            }

            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(start));
            GL.Vertex3(glControl.WorldToVector3(end));
            GL.End();

            // The line style is set back to solid so the layer's dash pattern does not carry over
            // to later drawing.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        } // DrawStretchOutline


        //draw move edit during move
        /// <summary>
        /// Draw the outline of the entity in its old location to indicate the target location.
        /// There should not be any for stationary entities.
        /// </summary>
        /// <param name="offset">Offset from the entity's position to be shown.</param>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Baseline.Layer.LayerColor));
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.LineWidth(1);

            // Row only - get the translated start and end row points
            T3DVector start = new T3DVector(_Baseline.StartCoords);
            // A drag moves the whole line, so both ends get the same offset.
            start.AddVector(offset);
            T3DVector end = new T3DVector(_Baseline.EndCoords);
            end.AddVector(offset);

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(start));
            GL.Vertex3(glControl.WorldToVector3(end));
            GL.End();

            // Sets the style back to solid, as in DrawStretchOutline.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        } // DrawDragOutline


        /// <summary>
        /// Virtual function for including the entity in the given set of extents.
        /// To be overriden by derived classes.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Row only
            rect.Include(_Baseline.StartCoords);
            rect.Include(_Baseline.EndCoords);

        } // GetExtents


        /// <summary>
        /// Join to a different point on a polygon by passing the coordinates in the given
        /// output parameter.
        /// </summary>
        /// <param name="mouseX">Screen position of the mouse (x-coordinate).</param>
        /// <param name="mouseY">Screen position of the mouse (y-coordinate).</param>
        /// <param name="coords">Returned world coordinates of the new join point.</param>
        /// <returns>True if the entity was able to join at the given position.</returns>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Screen positions of the two ends, used only when joining somewhere along the line.
            Point SP = Point.Empty, EP = Point.Empty;

            // Grips 0 and 1 snap to the exact end points; any other value joins at the point on
            // the line nearest the mouse.
            if (targetGrip == 0)
            {
                coords.AssignData(_Baseline.StartCoords);
            }
            else if (targetGrip == 1)
            {
                coords.AssignData(_Baseline.EndCoords);
            }
            else
            {
                // The closest point is found in screen space, with z set to zero, so the mouse is
                // matched against the line as it appears on screen.
                glControl.WorldToScreen(_Baseline.StartCoords.X, _Baseline.StartCoords.Y, _Baseline.StartCoords.Z,
                    out SP);
                glControl.WorldToScreen(_Baseline.EndCoords.X, _Baseline.EndCoords.Y, _Baseline.EndCoords.Z,
                    out EP);

                T3DVector SPV = new T3DVector(SP.X, SP.Y, 0.0);
                T3DVector EPV = new T3DVector(EP.X, EP.Y, 0.0);
                T3DVector MouseV = new T3DVector(mouseX, mouseY, 0.0);
                T3DVector NewPointV = new T3DVector(0.0, 0.0, 0.0);

                double NewPointGrade;
                // NewPointGrade is the fraction along the screen segment; the world fraction whose
                // projection lies there is applied to the world coordinates: 0.25 on a line from
                // (0,0,0) to (100,40,8) gives (25,10,2).
                EVGeometricAlgor.FindClosestApproachSegment(MouseV,SPV,EPV,NewPointV,out NewPointGrade);
                NewPointGrade = glControl.WorldFraction(_Baseline.StartCoords, _Baseline.EndCoords, NewPointGrade);

                //update position
                coords.X = _Baseline.StartCoords.X + NewPointGrade * (_Baseline.EndCoords.X - _Baseline.StartCoords.X);
                coords.Y = _Baseline.StartCoords.Y + NewPointGrade * (_Baseline.EndCoords.Y - _Baseline.StartCoords.Y);
                coords.Z = _Baseline.StartCoords.Z + NewPointGrade * (_Baseline.EndCoords.Z - _Baseline.StartCoords.Z);
            }
            // Always true; a baseline accepts a join at any grip and any point.
            return true;
        } // Join


        /// <summary>
        /// Virtual function for checking whether a join is possibe at the given grip.
        /// </summary>
        /// <param name="grip">The grip to be tested.</param>
        /// <returns>Whether a join is possible at the given grip.</returns>
        public override bool CanJoin(int grip)
        {
            // Every grip of a baseline accepts a join.
            return true;
        } // CanJoin


        /// <summary>
        /// Draw this baseline's row extends to see if it comes through properly
        /// </summary>
        private void DrawRow()
        {
            // The ends are projected to screen space and drawn in 2D, so the line width and dash
            // pattern stay constant in pixels at any zoom.
            glControl.Prepare2DGraphics();
            T3DVector p = new T3DVector(_Baseline.StartCoords);
            Point p1 = Point.Empty;
            glControl.WorldToGLScreen(p.X, p.Y, p.Z, out p1);
            p = new T3DVector(_Baseline.EndCoords);
            Point p2 = Point.Empty;
            glControl.WorldToGLScreen(p.X, p.Y, p.Z, out p2);

            glControl.SetLineStyle(Entity.Layer.LineStyle);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex2(p1.X, p1.Y);
            GL.Vertex2(p2.X, p2.Y);
            GL.End();
            // The 2D mode is ended before the line style is set back.
            glControl.End2DGraphics();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        } // DrawRow
    } // SPBaselineViewObj
} // Galmevo.SPCommon
