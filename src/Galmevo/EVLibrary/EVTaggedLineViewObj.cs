using System;
using System.Windows.Forms;
using System.Drawing;

#if USE_DIRECTX
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
#else
using OpenTK;
using OpenTK.Graphics.OpenGL;
#endif

using Calnoza.Utils;
using static Galmevo.EVLibrary.BaseLayer;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// For the TaggedLineClass class, 
    /// this class defines a line view with constant screen size eg for callouts
    /// </summary>
    public class EVTaggedLineViewObj : EVBaseViewObject, IViewObject
    {
        private TaggedLineClass _TaggedLine { get { return (TaggedLineClass)Entity; } }

        /// <summary>
        /// Constructor for the EVTaggedLineViewObj
        /// </summary>
        public EVTaggedLineViewObj(TaggedLineClass line, IDataView viewer)
        {
            this.Entity = line;
            this.Viewer = viewer;
        }

        /// <summary>
        /// Send the commands to OpenGL to draw the entity
        /// </summary>
        /// <param name="mode">Mode</param>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1);

            if (mode.Contains(ViewObjectMode.Selection))
            {
                if (Layer.Frozen == false)
                {
                    glControl.AddSelectName(this);
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(_TaggedLine.Coords));
                    GL.Vertex3(glControl.WorldToVector3(_TaggedLine.EndCoords));
                    GL.End();
                }
            }
            else
            {
                glControl.SetLineStyle(Layer.LineStyle);
                DrawTaggedLine();
                glControl.ResetLineStyle();

                if (_TaggedLine.Selected)
                    ShowSelection();
            }
        }
        
        /// <summary>
        /// Draws the selected entity. When entity selected, grips
        /// show at both ends of the line.
        /// </summary>
        public override void ShowSelection()
        {         
            GL.Disable(EnableCap.DepthTest);           
            glControl.Prepare2DGraphics();
            glControl.DrawGrip(_TaggedLine.Coords, Layer.Locked);
            glControl.DrawGrip(_TaggedLine.EndCoords, Layer.Locked);          
            glControl.End2DGraphics();
            GL.Enable(EnableCap.DepthTest);
        }
        
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1);

            T3DVector Coords = new T3DVector(_TaggedLine.Coords);
            if (gripIndex == 0)
                Coords.AddVector(offset);

            T3DVector EndCoords = new T3DVector(_TaggedLine.EndCoords);
            if (gripIndex == 1)
                EndCoords.AddVector(offset);

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(Coords));
            GL.Vertex3(glControl.WorldToVector3(EndCoords));
            GL.End();
        }
        
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.LineWidth(1);

            T3DVector Coords = new T3DVector(_TaggedLine.Coords);
            Coords.AddVector(offset);

            T3DVector EndCoords = new T3DVector(_TaggedLine.EndCoords);
            EndCoords.AddVector(offset);

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(Coords));
            GL.Vertex3(glControl.WorldToVector3(EndCoords));
            GL.End();
        }

        /// <summary>
        /// Obtains the extents of the entity (eg for the purposes of 
        /// zooming to a particular item).
        /// </summary>
        /// <param name="rect">Rectangle to expand to include this entity.</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_TaggedLine.Coords);
            rect.Include(_TaggedLine.EndCoords);            
        }

        /// <summary>
        /// Sets coords to the given grip, or otherwise to the point on the line
        /// closest to the mouse position.
        /// </summary>
        /// <param name="mouseX">Mouse X in screen coordinates</param>
        /// <param name="mouseY">Mouse Y in screen coordinates</param>
        /// <param name="targetGrip">Grip to join to</param>
        /// <param name="coords">Receives the join point</param>
        /// <returns>True</returns>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            if (targetGrip == 0)
                coords.AssignData(_TaggedLine.Coords);
            else if (targetGrip == 1)
                coords.AssignData(_TaggedLine.EndCoords);
            else
            {
                System.Drawing.Point screen1;
                glControl.WorldToScreen(_TaggedLine.Coords.X, _TaggedLine.Coords.Y, _TaggedLine.Coords.Z, out screen1);

                System.Drawing.Point screen2;
                glControl.WorldToScreen(_TaggedLine.EndCoords.X, _TaggedLine.EndCoords.Y, _TaggedLine.EndCoords.Z, out screen2);

                T3DVector start = new T3DVector(screen1.X, screen1.Y, 0);
                T3DVector end = new T3DVector(screen2.X, screen2.Y, 0);
                T3DVector current = new T3DVector(mouseX, mouseY, 0);
                double ratio;
                EVGeometricAlgor.FindClosestApproachSegment(current, start, end, coords, out ratio);
                ratio = glControl.WorldFraction(_TaggedLine.Coords, _TaggedLine.EndCoords, ratio);

                // now have ratio, so record it
                coords.X = _TaggedLine.Coords.X + ratio * (_TaggedLine.EndCoords.X - _TaggedLine.Coords.X);
                coords.Y = _TaggedLine.Coords.Y + ratio * (_TaggedLine.EndCoords.Y - _TaggedLine.Coords.Y);
                coords.Z = _TaggedLine.Coords.Z + ratio * (_TaggedLine.EndCoords.Z - _TaggedLine.Coords.Z);
            }
            return true;
        }

        /// <summary>
        /// Get whether this entity can be joined or not.
        /// </summary>
        /// <param name="grip">Grip to check</param>
        /// <returns>True for this line.</returns>
        public override bool CanJoin(int grip)
        {
            return true;
        }

        /// <summary>
        /// Draw a tagged line
        /// </summary>
        private void DrawTaggedLine()
        {
            float aSize = 4;
            string text = _TaggedLine.DisplayText;
            RectangleF textSize = glControl.MeasureString(text);

            System.Drawing.Point screen1;
            glControl.WorldToGLScreen(_TaggedLine.Coords.X, _TaggedLine.Coords.Y, _TaggedLine.Coords.Z, out screen1);

            System.Drawing.Point screen2;
            glControl.WorldToGLScreen(_TaggedLine.EndCoords.X, _TaggedLine.EndCoords.Y, _TaggedLine.EndCoords.Z, out screen2);

            float deltaX = screen2.X-screen1.X;
            float deltaY = screen2.Y-screen1.Y;
            float mag = (float)System.Math.Sqrt(deltaX*deltaX + deltaY*deltaY);

            // fix up any odd segments 
            if (mag == 0)
                return;

            GL.Color3(glControl.GetColor(_TaggedLine.DrawColor ?? Layer.LayerColor));

            if (textSize.Width < System.Math.Sqrt(deltaX*deltaX+deltaY*deltaY))
            {
                // enough room for the text, so draw sections of line
                double deltaXOffset = deltaX*textSize.Width/(2*mag);
                double deltaYOffset = deltaY*textSize.Width/(2*mag);
                
                glControl.Prepare2DGraphics();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(screen1.X,screen1.Y);
                GL.Vertex2(screen1.X+0.5*deltaX-deltaXOffset, screen1.Y+0.5*deltaY-deltaYOffset);
                GL.Vertex2(screen1.X+0.5*deltaX+deltaXOffset, screen1.Y+0.5*deltaY+deltaYOffset);
                GL.Vertex2(screen2.X,screen2.Y);

                if (_TaggedLine.EndMarks == true)
                { 
                    GL.Vertex2(screen2.X - aSize*deltaY/mag, screen2.Y + aSize*deltaX/mag);
                    GL.Vertex2(screen2.X + aSize*deltaY/mag, screen2.Y - aSize*deltaX/mag);
                    GL.Vertex2(screen1.X - aSize*deltaY/mag, screen1.Y + aSize*deltaX/mag);
                    GL.Vertex2(screen1.X + aSize*deltaY/mag, screen1.Y - aSize*deltaX/mag);
                }
                GL.End();
                double angle = System.Math.Sign(deltaY)*System.Math.Sign(deltaX)* System.Math.Atan2(System.Math.Abs(deltaY),System.Math.Abs(deltaX));

                if (_TaggedLine.IsBold)
                {
                    glControl.SaveTextPrintFont();
                    glControl.SetTextPrintFont(glControl.PrintFontSize, FontStyle.Bold);
                }
                glControl.DrawStringCentredAbsAngle(text, (screen1.X+screen2.X)/2, (screen1.Y+screen2.Y)/2, 
                    glControl.GetColor(Layer.LayerColor),-angle);
                if (_TaggedLine.IsBold)
                {
                    glControl.RestoreTextPrintFont();
                }
                glControl.End2DGraphics();
            }
            else
            {
                // draw the full line
                glControl.Prepare2DGraphics();
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(screen1.X,screen1.Y);
                GL.Vertex2(screen2.X,screen2.Y);

                if (_TaggedLine.EndMarks == true)
                {
                    GL.Vertex2(screen2.X - aSize*deltaY/mag, screen2.Y + aSize*deltaX/mag);
                    GL.Vertex2(screen2.X + aSize*deltaY/mag, screen2.Y - aSize*deltaX/mag);
                    GL.Vertex2(screen1.X - aSize*deltaY/mag, screen1.Y + aSize*deltaX/mag);
                    GL.Vertex2(screen1.X + aSize*deltaY/mag, screen1.Y - aSize*deltaX/mag);
                }
                GL.End();
                glControl.End2DGraphics();
            }
        }
    }
}
