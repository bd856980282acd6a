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
    /// For the SimpleText class, 
    /// this class defines a text object view with constant size
    /// </summary>
    public class EVSimpleTextViewObj : EVBaseViewObject, IViewObject
    {
        private SimpleText _Text { get { return (SimpleText)Entity; } }

        private T3DVector[] _LastCorners = new T3DVector[4];

        /// <summary>
        /// Constructor for EVSimpleTextViewObj
        /// </summary>
        /// <param name="text"></param>
        /// <param name="viewer"></param>
        public EVSimpleTextViewObj(SimpleText text, IDataView viewer)
        {
            this.Entity = text;
            this.Viewer = viewer;
            for (int i=0; i<4; i++)
                _LastCorners[i] = new T3DVector();
        }

        #region IViewObject Members
            /// <summary>
            /// Send the commands to OpenGL to draw the entity
            /// </summary>
            /// <param name="mode">Mode</param>
            public override void Draw(Set<ViewObjectMode> mode)
            {
                if (mode.Contains(ViewObjectMode.Selection))
                {
                    if (Layer.Frozen == false)
                    {
                        glControl.AddSelectName(this);
                        GL.Color3(glControl.GetColor(Layer.LayerColor));
                        GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                        glControl.SaveTextPrintFont();
                        glControl.SetTextPrintFont(_Text.TextSize, _Text.TextStyle);
                        RectangleF size = glControl.MeasureString(_Text.Text);
                        glControl.RestoreTextPrintFont();

                        GL.Begin(PrimitiveType.Quads);
                        foreach (T3DVector vec in _LastCorners)
                            GL.Vertex3(vec.X, vec.Y, vec.Z);
                        GL.End();
                    }
                }
                else
                {
                    RenderText();

                    if (_Text.Selected)
                        ShowSelection();
                }
            }
            
            /// <summary>
            /// Draws the selected entity. When entity selected, grips
            /// show at both ends of the text.
            /// </summary>
            public override void ShowSelection()
            {
                if (Layer.Locked)
                    GL.Color3(glControl.GetColor(glControl.GRIP_LOCKED_COLOR));
                else
                    GL.Color3(glControl.GetColor(glControl.GRIP_COLOR));

                DrawGrips();
            }
			
            public override void DrawStretchOutline(int gripIndex, T3DVector offset)
            {
                if (gripIndex == 0)
                    DrawDragOutline(offset);
            }

            public override void DrawDragOutline(T3DVector offset)
            {
                T3DVector Coords = T3DVector.Add(_Text.Coords, offset);

                glControl.SaveTextPrintFont();
                glControl.SetTextPrintFont(_Text.TextSize, _Text.TextStyle);
                RectangleF size = glControl.MeasureString(_Text.Text);
                glControl.RestoreTextPrintFont();

                GL.Color3(glControl.GetColor(Layer.LayerColor));
                GL.LineWidth(1);
                glControl.SetLineStyle(LayerLineStyle.Dashed);
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

                GL.Enable(EnableCap.PolygonOffsetFill);
                GL.PolygonOffset(-1, -1);

                glControl.Prepare2DGraphics();
                // obtain a screen point
                System.Drawing.Point screenPt;
                glControl.WorldToGLScreen(Coords, out screenPt);
        
                GL.Begin(PrimitiveType.Quads);
                GL.Vertex2(screenPt.X, screenPt.Y);
                GL.Vertex2(screenPt.X+size.Width, screenPt.Y);
                GL.Vertex2(screenPt.X+size.Width, screenPt.Y+size.Height);
                GL.Vertex2(screenPt.X, screenPt.Y+size.Height);
                GL.End();

                glControl.End2DGraphics();
                glControl.SetLineStyle(LayerLineStyle.Solid);

                GL.Disable(EnableCap.PolygonOffsetFill);
            }

            /// <summary>
            /// Obtains the extents of the entity (eg for the purposes of 
            /// zooming to a particular item).
            /// </summary>
            /// <param name="rect">Rectangle to expand to include this entity.</param>
            public override void GetExtents(T3DRectPrism rect)
            {
                rect.Include(_Text.Coords);
            }
        #endregion // IViewObject Members

        private void DrawGrips()
        {
            glControl.Prepare2DGraphics();

            GL.DepthRange(0, 0.9);
            glControl.DrawGrip(_Text.Coords, Entity.Layer.Locked);

            glControl.SaveTextPrintFont();
            glControl.SetTextPrintFont(_Text.TextSize, _Text.TextStyle);
            
            RectangleF size = glControl.MeasureString(_Text.Text);
            glControl.RestoreTextPrintFont();

            System.Drawing.Point rightCoords;
            glControl.WorldToGLScreen(_Text.Coords, out rightCoords);
            rightCoords.Offset(Convert.ToInt32(size.Size.Width), 0);

            glControl.DrawGrip(rightCoords, Entity.Layer.Locked);
            GL.DepthRange(0, 1);
            glControl.End2DGraphics();         
        }

        private void RenderText()
        {
            glControl.SaveTextPrintFont();
            glControl.SetTextPrintFont(_Text.TextSize, _Text.TextStyle);
                    
            RectangleF size = glControl.MeasureString(_Text.Text);
            glControl.DrawString(_Text.Text, _Text.Coords.X, _Text.Coords.Y, _Text.Coords.Z, glControl.GetColor(_Text.Layer.LayerColor));
            Rectangle intSize = Rectangle.Truncate(size);
            glControl.RestoreTextPrintFont();
            System.Drawing.Point pt;
            glControl.WorldToGLScreen(_Text.Coords, out pt);
            _LastCorners[0].AssignData(_Text.Coords);
            glControl.GLScreenToWorld(pt.X + intSize.Width, pt.Y, _LastCorners[1]);
            glControl.GLScreenToWorld(pt.X + intSize.Width, pt.Y - intSize.Height, _LastCorners[2]);
            glControl.GLScreenToWorld(pt.X, pt.Y - intSize.Height, _LastCorners[3]);
        }    
    }
}
