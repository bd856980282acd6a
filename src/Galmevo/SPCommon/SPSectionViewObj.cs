/*
 * Displays and edits a section line, which is a single segment from StartCoords to EndCoords. The
 * object registers the segment for picking and draws it in the layer colour and style. When the
 * layer shows labels, it writes the ID at the start and the ID with a prime mark at the end. Grips
 * 0 and 1 stand for the start and end points throughout, for stretching, selection and snapping.
 * Drag previews move both ends by the same offset, and Join snaps a point either to an endpoint or
 * to the spot on the line nearest the mouse.
 */
using System.Drawing;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// View object for section line
    /// </summary>
    public class SPSectionViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Casts Entity on each access, so Entity must be an SPSectionClass or the cast throws.
        /// </summary>
        SPSectionClass _Section { get { return (SPSectionClass)Entity; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="section">Section that this view object is related to</param>
        /// <param name="viewer">interface to viewer</param>
        public SPSectionViewObj(SPSectionClass section, IDataView viewer) 
        {
            Entity = section;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            // Lines on frozen layers are not pickable. The select name is added before the line is
            // emitted so pick hits map to this object.
            if(_Section.Layer.Frozen)
                return;
            glControl.AddSelectName(this);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(_Section.StartCoords));
            GL.Vertex3(glControl.WorldToVector3(_Section.EndCoords));
            GL.End();
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // DrawSection sets the line style again and replaces this width with 2, then restores
            // a solid style and width 1 afterwards.
            GL.Color3(glControl.GetColor(_Section.Layer.LayerColor));
            GL.LineWidth(1);
            glControl.SetLineStyle(Entity.Layer.LineStyle);
            DrawSection();
        }

        public override void ShowSelection()
        {         
            // The start grip is drawn before the end grip, matching grip indices 0 and 1 used by
            // DrawStretchOutline and Join.
            glControl.DrawGrip(_Section.StartCoords, Entity.Layer.Locked);
            glControl.DrawGrip(_Section.EndCoords, Entity.Layer.Locked);
        }

        /// <summary>
        /// A gripIndex of 0 moves only the start and 1 moves only the end. Any other value draws
        /// the line at its current position. The offset is added to new vectors built from the
        /// endpoints.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Section.Layer.LayerColor));
            GL.LineWidth(1);
            var v1 = new T3DVector(_Section.StartCoords);
            if (gripIndex == 0) 
            {
                v1.AddVector(offset);
            }
            var v2 = new T3DVector(_Section.EndCoords);
            if (gripIndex == 1) 
            {
                v2.AddVector(offset);
            }
            // draw the line
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(v1));
            GL.Vertex3(glControl.WorldToVector3(v2));
            GL.End();
        }

        /// <summary>
        /// Translates both ends by the same offset. For example, (0,0,0) to (10,0,0) with offset
        /// (5,5,0) previews the line from (5,5,0) to (15,5,0).
        /// </summary>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Section.Layer.LayerColor));
            GL.LineWidth(1);
            var v1 = new T3DVector(_Section.StartCoords);
            v1.AddVector(offset);
            var v2 = new T3DVector(_Section.EndCoords);
            v2.AddVector(offset);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(v1));
            GL.Vertex3(glControl.WorldToVector3(v2));
            GL.End();
        }

        /// <summary>
        /// Grows the given box to cover both endpoints; the box is not reset first.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Section.StartCoords);
            rect.Include(_Section.EndCoords);
        }

        /// <summary>
        /// Grips 0 and 1 snap exactly to the endpoints. Any other value projects the mouse onto the
        /// segment on screen. The method returns true in every case, and CanJoin accepts every
        /// grip.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {

            if (targetGrip == 0)
            {
                coords.AssignData(_Section.StartCoords);
            }
            else if (targetGrip == 1)
            {
                coords.AssignData(_Section.EndCoords);
            }
            else
            {
                // find the joining point coords using screen coodinates, as this is easier
                // than by using world coordinates
                Point r1, r2;
                glControl.WorldToScreen(_Section.StartCoords.X, _Section.StartCoords.Y, _Section.StartCoords.Z, out r1);
                glControl.WorldToScreen(_Section.EndCoords.X, _Section.EndCoords.Y, _Section.EndCoords.Z, out r2);
                // now determine the point 
                T3DVector p1 = new T3DVector(r1.X, r1.Y, 0.0);
                T3DVector p2 = new T3DVector(r2.X, r2.Y, 0.0);
                T3DVector pickPoint = new T3DVector(mouseX, mouseY, 0.0);
                T3DVector closestApproach = new T3DVector(0.0, 0.0, 0.0);
                // compute the closest approach
                double t;
                // The world fraction whose projection lies at t is applied to the world
                // endpoints. For example, t = 0.25 on a line from (0,0,0) to (100,0,20) gives
                // (25,0,5), including the interpolated Z.
                EVGeometricAlgor.FindClosestApproachSegment(pickPoint, p1, p2, closestApproach, out t);
                // Converts t, the fraction along the screen segment, into the fraction along the
                // world segment used by the interpolation below.
                t = glControl.WorldFraction(_Section.StartCoords, _Section.EndCoords, t);
                // assign the joining point to the correct location
                coords.X = _Section.StartCoords.X + t * (_Section.EndCoords.X - _Section.StartCoords.X);
                coords.Y = _Section.StartCoords.Y + t * (_Section.EndCoords.Y - _Section.StartCoords.Y);
                coords.Z = _Section.StartCoords.Z + t * (_Section.EndCoords.Z - _Section.StartCoords.Z);
            }
            return true;
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }

        private void DrawSection()
        {
            // Draw the line
            glControl.SetLineStyle(_Section.Layer.LineStyle);
            GL.LineWidth(2);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(_Section.StartCoords));
            GL.Vertex3(glControl.WorldToVector3(_Section.EndCoords));
            GL.End();
            // Restores a solid style and width 1 so later drawing does not inherit this width-2
            // style, since GL line state is global.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            GL.LineWidth(1);
            if (_Section.Layer.ShowLabels) 
            {
                // Labels take the layer colour and sit exactly on the endpoints.
                glControl.DrawString(_Section.ID, _Section.StartCoords.X, _Section.StartCoords.Y, _Section.StartCoords.Z, glControl.GetColor(_Section.Layer.LayerColor));
                glControl.DrawString(_Section.ID + "'", _Section.EndCoords.X, _Section.EndCoords.Y, _Section.EndCoords.Z, glControl.GetColor(_Section.Layer.LayerColor));
            }
        }

    }
}
