using System;
using System.Drawing;

using OpenTK.Graphics.OpenGL;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels;
using Galmevo.CommonDesign;

namespace Galmevo.SPTunnels
{
    /// <summary>
    /// Represents a baseline view object
    /// </summary>
    public class SPTBaselineViewObj : EVBaseViewObject, IViewObject
    {
        #region Properties
        /// <summary>
        /// Represents the same entity as parent, only casted as a SPTBaseline
        /// </summary>
        private SPTBaseline _Baseline { get { return (SPTBaseline)(base.Entity); } }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Constructs a new view object
        /// </summary>
        /// <param name="baseline"></param>
        /// <param name="viewer"></param>
        public SPTBaselineViewObj(SPTBaseline baseline, IDataView viewer)
        {
           // _Baseline casts Entity on every read, so the entity passed in must stay an
           // SPTBaseline.
           Entity = baseline;
           Viewer = viewer;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Method used by the viewing area to render this entity
        /// </summary>
        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            // Set color and line attributes
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1f);

            // In the selection pass, only the raw segment is drawn under this object's pick name.
            // Frozen layers are left out so they cannot be picked.
            if (mode.Contains(ViewObjectMode.Selection))
            {
                if (Layer.Frozen == false)
                {
                    // Add this entity to the select name stack of the drawing area
                    glControl.AddSelectName(this);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(_Baseline.StartCoords));
                    GL.Vertex3(glControl.WorldToVector3(_Baseline.EndCoords));
                    GL.End();
                }
            }
            else
            {

                // Set line style
                glControl.SetLineStyle(Layer.LineStyle);

                // Draw the row
                DrawRow();
                // Labels are drawn only on screen. They are skipped in label and print passes.
                if (Layer.ShowLabels == true && mode.Contains(ViewObjectMode.Label) == false && mode.Contains(ViewObjectMode.Thumbnail) == false)
                {
                    // Get color
                    Color color = glControl.GetColor(Color.Black);

                    //
                    // Do end point labels
                    //
                    Point point = new Point();

                    // Right Label
                    if (glControl.WorldToGLScreen(_Baseline.EndCoords.X,_Baseline.EndCoords.Y,_Baseline.EndCoords.Z, out point))
                    {
                        // Draw
                        glControl.DrawString(_Baseline.RightMarkerID, point, color);
                    }

                    // Left label - needs to be right justified
                    RectangleF sz = glControl.MeasureString(_Baseline.LeftMarkerID);
                    // The left label is shifted left by its own measured width so it ends at the
                    // start point. Example: a label 40 px wide drawn at x=200 starts at x=160.
                    int offset = Convert.ToInt32(sz.Width);

                    // The label is skipped when the point does not project onto the screen.
                    if (glControl.WorldToGLScreen(_Baseline.StartCoords.X, _Baseline.StartCoords.Y, _Baseline.StartCoords.Z, out point))
                    {
                        // Adjust for right justification
                        point.X = (point.X - offset);

                        // Draw
                        glControl.DrawString(_Baseline.LeftMarkerID, point, color);
                    }
                }

                // Was this entity selected ?
                if (_Baseline.Selected)
                {
                    // show the selection
                    ShowSelection();
                }
            }
        }

        /// <summary>
        /// Method to draw the selection for this entity in the viewing area
        /// </summary>
        public override void ShowSelection()
        {

            // Prepare for some 2D drawing
            glControl.Prepare2DGraphics();
            // Start Point
            glControl.DrawGrip(_Baseline.StartCoords, Layer.Locked);
            // End Point
            glControl.DrawGrip(_Baseline.EndCoords, Layer.Locked);
            // Finish 2D drawing
            glControl.End2DGraphics();

        }

        /// <summary>
        /// This routine is called when this entity is being stretched interactively 
        /// </summary>
        /// <param name="gripIndex">The ordinal of the grip to stretch</param>
        /// <param name="offset">The 3d model space offset from the grip's current position to where it should be stretched to</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // Set row colour
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1f);

            // Copies are used so the preview never moves the real baseline. Grip 0 moves the start
            // and grip 1 moves the end.
            T3DVector saveStart = new T3DVector(_Baseline.StartCoords);
            if (gripIndex == 0)
            {
                saveStart.AddVector(offset);
            }
            T3DVector saveEnd = new T3DVector(_Baseline.EndCoords);
            if (gripIndex == 1)
            {
                saveEnd.AddVector(offset);
            }

            // Set line style
            glControl.SetLineStyle(Layer.LineStyle);

            // Draw the baseline outline
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(saveStart));
            GL.Vertex3(glControl.WorldToVector3(saveEnd));
            GL.End();

            // Restore default line
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// Called right after we begin to drag this baseline node
        /// </summary>
        /// <param name="offset"></param>
        public override void DrawDragOutline(T3DVector offset)
        {
            // Set row colour
            GL.Color3(glControl.GetColor(Layer.LayerColor));

            // Set line style
            glControl.SetLineStyle(Layer.LineStyle);

            // Line Width
            GL.LineWidth(1f);

            // Offset the vectors
            T3DVector saveStart = new T3DVector(_Baseline.StartCoords);
            // A drag moves the whole segment, so both ends take the same offset.
            saveStart.AddVector(offset);

            T3DVector saveEnd = new T3DVector(_Baseline.EndCoords);
            saveEnd.AddVector(offset);

            // Draw the row outline
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(saveStart));
            GL.Vertex3(glControl.WorldToVector3(saveEnd));
            GL.End();

            // Restore default line
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// Virtual method called by the editview to set the min and max (x,y,z) range for all entities contained in this EV.
        /// </summary>
        /// <param name="rect">Reference (an input/output) parameter that holds the max and min values for (x,y,z)</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Both ends are included so zoom-to-extents covers the whole segment.
            rect.Include(_Baseline.StartCoords);
            rect.Include(_Baseline.EndCoords);
        }


        /// <summary>
        /// Called to determin if one of the editable points on this entity was hit by the cursor, in which case it can be
        /// joined to the closest point, based on mouse cursor location. This is important for site entities which need to
        /// be connected - eg row to holes or holes to report design. Use this method to examine all points on the entity which
        /// are marked as Joind instead and determine if any of them are under the cursor If so, return true. The calling object
        /// will then query GetSiteIndex to locate the joining point and draw an approriate contact mark.
        /// </summary>
        /// <param name="mouseX">mouseX is the screen X coordinate of the mouse</param>
        /// <param name="mouseY">mouseY is the screen Y coordinate of the mouse. As the coordinates are screen coordinates
        ///  it's worth noting that the origin is in the top left corner, so that in north-up orientation, +y is south.</param>
        /// <param name="targetGrip">if targetGrip is specified to be an actual grip index, its position must be 
        ///returned as the target site position. If -1, indicating any joinable position anywhere on this entity can be
        ///joined, it must analyze and find the closest joinable point to the cursor and fill in the position </param>
        ///<param name="coords">coords is a dimension-less position to be filled in if a join was possible at the current
        ///cursor location.  The X and Y values are the only parts of the vector which should be filled in. Some objects
        ///that are joined may have a value in the Z coordinate, but they are only used to draw the join contact indicators at
        ///a height offset above the terrain, and must not interfer with the join process.</param>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            Point start = new Point(), end = new Point();

            // A specific grip snaps to its exact end point. Any other index, such as -1, snaps to
            // the closest point along the line.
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
                // Convert to viewing area coords
                glControl.WorldToScreen(_Baseline.StartCoords.X, _Baseline.StartCoords.Y, _Baseline.StartCoords.Z, out start);
                glControl.WorldToScreen(_Baseline.EndCoords.X, _Baseline.EndCoords.Y, _Baseline.EndCoords.Z, out end);

                // Create utility positions for calculations
                T3DVector sp = new T3DVector(start.X, start.Y, 0);
                T3DVector ep = new T3DVector(end.X, end.Y, 0);
                T3DVector mp = new T3DVector(mouseX, mouseY, 0);
                T3DVector cp = new T3DVector(0, 0, 0);

                // Closest approach
                double u;
                // u is the position along the segment in screen space; the world fraction whose
                // projection lies there is used to interpolate in world space. Example: with 0.5
                // and X going from 0 to 10, X becomes 5.
                EVGeometricAlgor.FindClosestApproachSegment(mp, sp, ep, cp, out u);
                u = glControl.WorldFraction(_Baseline.StartCoords, _Baseline.EndCoords, u);
                coords.X = _Baseline.StartCoords.X + (u * (_Baseline.EndCoords.X - _Baseline.StartCoords.X));
                coords.Y = _Baseline.StartCoords.Y + (u * (_Baseline.EndCoords.Y - _Baseline.StartCoords.Y));
                coords.Z = _Baseline.StartCoords.Z + (u * (_Baseline.EndCoords.Z - _Baseline.StartCoords.Z));
            }
            // A join is always reported, however far the cursor is from the line.
            return true;
        }

        /// <summary>
        ///Called to determin whether the end points of this entity can be joined to other entities' join points.
        /// </summary>
        /// <param name="grip">grip is the end point index to test: 0=start, 1=end</param>
        public override bool CanJoin(int grip)
        {
            return true;
        }

        /// <summary>
        /// Draws in 2D screen space, so the line width stays constant in pixels.
        /// </summary>
        private void DrawRow()
        {
            Point pt = new Point();

            // Set up 2d graphics
            glControl.Prepare2DGraphics();

            // Convert the start point to screen coords
            T3DVector p = new T3DVector(_Baseline.StartCoords);
            // pt is reused for both ends; the value is copied to start before it is overwritten.
            // The return value is ignored, so off-screen ends still draw.
            glControl.WorldToGLScreen(p.X, p.Y, p.Z, out pt);
            Point start = pt;

            // Convert the end point to screen coords
            p = new T3DVector(_Baseline.EndCoords);
            glControl.WorldToGLScreen(p.X, p.Y, p.Z, out pt);
            Point end = pt;

            // Set the line style
            glControl.SetLineStyle(Layer.LineStyle);

            // Draw the row
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex2(start.X, start.Y);
            GL.Vertex2(end.X, end.Y);
            GL.End();

            // Restore the projection matrices to what they were before Prepare2DGraphics
            glControl.End2DGraphics();

            // Restore default line
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

        }
        #endregion Methods
    }
}
