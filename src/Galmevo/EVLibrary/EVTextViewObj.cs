using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

#if USE_DIRECTX
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
#else
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary.Classes;
#endif

using Calnoza.Utils;
using static Galmevo.EVLibrary.BaseLayer;

namespace Galmevo.EVLibrary
{   
    /// <summary>
    /// For the TextClass class, 
    /// this class defines a text object view
    /// </summary>
    public class EVTextViewObj : EVBaseViewObject, IViewObject
    {
        private TextClass _Text { get { return (TextClass)Entity; } }
        
        private int _TextTexture;
        
        private Size _BitmapSize;
        
        /// <summary>
        /// Constructor for EVTextViewObj
        /// </summary>
        /// <param name="text"></param>
        /// <param name="viewer"></param>
        public EVTextViewObj(TextClass text, IDataView viewer)
        {
            this.Entity = text;
            this.Viewer = viewer;

            if (viewer is EVOpenGLControl)
            {
                _TextTexture = OpenTK.Graphics.OpenGL.GL.GenTexture();
                InitialiseTexture();
            }
        }

        #region IViewObject Members

        /// <summary>
        /// Frees the OpenGL resources.
        /// </summary>
        public override void FreeGlResources()
        {
            base.FreeGlResources();

            if (_TextTexture != 0)
                GL.DeleteTexture(_TextTexture);
        }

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
                    GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    GL.Begin(PrimitiveType.Quads);
                    GL.Vertex3(glControl.WorldToVector3(_Text.Coords));
                    GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(_Text.Coords, _Text.yAxis)));
                    GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(T3DVector.Add(_Text.Coords, _Text.xAxis), _Text.yAxis)));
                    GL.Vertex3(glControl.WorldToVector3(T3DVector.Add(_Text.Coords, _Text.xAxis)));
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
            {
                DrawDragOutline(offset);
                return;
            }

            T3DVector xAxisRes = new T3DVector(_Text.xAxis);
            xAxisRes.AddVector(offset);

            xAxisRes.Scale(_Text.xAxis.Magnitude()/xAxisRes.Magnitude());

            T3DVector yAxisRes = new T3DVector();
            yAxisRes = _Text.Normal.CrossProduct(xAxisRes);
            yAxisRes.Normalize();
            yAxisRes.Scale(_Text.yAxis.Magnitude());

            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);

            glControl.SetLineStyle(LayerLineStyle.Dashed);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(-1, -1);

            GL.Begin(PrimitiveType.Quads);
            GL.Vertex3(glControl.WorldToVector3(_Text.Coords));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(_Text.Coords, yAxisRes)));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(T3DVector.Add(_Text.Coords, xAxisRes), yAxisRes)));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Add(_Text.Coords, xAxisRes)));
            GL.End();

            glControl.SetLineStyle(LayerLineStyle.Solid);
            GL.Disable(EnableCap.PolygonOffsetFill);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            T3DVector pt = T3DVector.Add(_Text.Coords, offset);

            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);

            glControl.SetLineStyle(LayerLineStyle.Dashed);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(-1, -1);
    
            GL.Begin(PrimitiveType.Quads);
            GL.Vertex3(glControl.WorldToVector3(pt));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(pt, _Text.yAxis)));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(T3DVector.Add(pt, _Text.xAxis), _Text.yAxis)));
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Add(pt, _Text.xAxis)));
            GL.End(); 
            
            GL.Disable(EnableCap.LineSmooth);
            glControl.SetLineStyle(LayerLineStyle.Solid);
        }

        /// <summary>
        /// Obtains the extents of the entity (eg for the purposes of 
        /// zooming to a particular item).
        /// </summary>
        /// <param name="rect">Rectangle to expand to include this entity.</param>
        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Text.Coords);
            T3DVector temp = T3DVector.Add(_Text.Coords, _Text.xAxis);
            temp.SubVector(_Text.yAxis);
            rect.Include(temp);
        }
        #endregion // IViewObject Members

        private void DrawGrips()
        {
            glControl.Prepare2DGraphics();
            GL.DepthRange(0, 0.9);
            glControl.DrawGrip(_Text.Coords, Layer.Locked);
            glControl.DrawGrip(_Text.Coords.Add(_Text.xAxis), Layer.Locked);
            GL.DepthRange(0, 1);
            glControl.End2DGraphics();            
        }

        private void RenderText()
        {
            T3DVector xAxisRes = new T3DVector(_Text.xAxis);
            xAxisRes.Scale((float)_BitmapSize.Width/_Text._TextSizeF.Width);
            T3DVector yAxisRes = new T3DVector(_Text.yAxis);
            yAxisRes.Scale((float)_BitmapSize.Height/_Text._TextSizeF.Height);                            

            GL.Color4(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            T3DVector crds = new T3DVector(_Text.Coords);

            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, _TextTexture);
            GL.Begin(PrimitiveType.Quads);
            GL.TexCoord2(0, 1);
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(crds, yAxisRes)));
            GL.TexCoord2(1, 1);
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Subtract(T3DVector.Add(crds, xAxisRes), yAxisRes)));
            GL.TexCoord2(1, 0);
            GL.Vertex3(glControl.WorldToVector3(T3DVector.Add(crds, xAxisRes)));
            GL.TexCoord2(0, 0);
            GL.Vertex3(glControl.WorldToVector3(crds));
            GL.End();
         
            GL.Disable(EnableCap.Blend);
            GL.Disable(EnableCap.Texture2D);
        }
        
        /// <summary>
        /// Readies the texture for OpenGL rendering.
        /// </summary>
        private void InitialiseTexture()
        {            
            Bitmap textBitmap;
            
            // Get a bitmap of the best size (i.e. one with a width and height that is a power of 2)
            if (glControl.SupportsNonPowerOfTwo)
                textBitmap = new Bitmap(Convert.ToInt32(_Text._TextSizeF.Width), Convert.ToInt32(_Text._TextSizeF.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            else
                textBitmap = new Bitmap(Convert.ToInt32(MathHelper.NextPowerOfTwo(_Text._TextSizeF.Width)), Convert.ToInt32(MathHelper.NextPowerOfTwo(_Text._TextSizeF.Height)), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            _BitmapSize = textBitmap.Size;
            
            using (Graphics graphics = Graphics.FromImage(textBitmap))
            {
                Brush brush = new SolidBrush(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                Color color = Color.FromArgb(0, Color.White);
                
                // Clear the background with a transparent
                graphics.Clear(color);
                // AntiAlias the font
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                
                // Print the text to the bitmap
                graphics.DrawString(_Text.Text, _Text.TextFont, brush, 0, 0);
            }

            GL.BindTexture(TextureTarget.Texture2D, _TextTexture);
            // We will use linear interpolation for magnification filter
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMinFilter.Linear);
            // We will use linear interpolation for minifying filter
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            // Locks a system memory portion for the bitmap.
            BitmapData textData = textBitmap.LockBits(new System.Drawing.Rectangle(0, 0, textBitmap.Width, textBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            
            // Generates the texture from the bitmap
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, textBitmap.Width, textBitmap.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, textData.Scan0);
            
            // Releases the bitmap for manual use
            textBitmap.UnlockBits(textData);
            
            // Releases resources associated with the bitmaps
            textBitmap.Dispose();
        }
    }
}
