/*
 * Draws a monitor point as a small screen-space cross at its coordinates, with an optional ID
 * label and a square symbol joined to the point by a short line. The symbol is built in world
 * space from the view's up vector and the cross product of the eye and up vectors. Its size is set
 * in pixel-sized steps divided by PixelsPerMetre. A wavy line, set by the paired xloc and yloc
 * fractions, splits the square into a red upper part and a grey lower part. The constructor
 * creates and fills a GL texture from a bitmap resource, and FreeGlResources deletes it, so the
 * object must be built and freed while a GL context is current. Joining always snaps to the point
 * itself.
 */
using System;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using System.Drawing;
using Calnoza.Utils;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    public class SPMonitorPointViewObj : EVBaseViewObject, IViewObject, IDisposable
    {
        /// <summary>
        /// The GL texture name from GenTexture, filled by InitialiseTexture and released in
        /// FreeGlResources.
        /// </summary>
        private int _Texture;
        private Size _BitmapSize;

        private SPMonitorPointClass _Point => (SPMonitorPointClass)Entity;

        /// <summary>
        /// Paired fractions of the symbol size: entry i places a curve vertex xloc[i] across and
        /// yloc[i] up from the symbol's corner. The two arrays must stay the same length because
        /// the loops index both by xloc.Length.
        /// </summary>
        private readonly float[] xloc = new float[] { 0f, 0.167f, 0.333f, 0.5f, 0.666f, 1.0f };
        private readonly float[] yloc = new float[] { 0.5f, 0.5f, 0.8f, 0.3f, 0.5f, 0.5f };

        public SPMonitorPointViewObj(SPMonitorPointClass point, IDataView viewer)
        {
            Entity = point;
            Viewer = viewer;
            // The texture is generated and loaded here, so a GL context must be current when this
            // object is constructed.
            _Texture = GL.GenTexture();
            InitialiseTexture();
        }
        #region IViewObject Members

        public override void DrawForPicking()
        {
            // Frozen layers register no pick name, so their points cannot be selected even though
            // Draw still shows them.
            if (!_Point.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.Points);
                GL.Vertex3(glControl.WorldToVector3(_Point.Coords));
                GL.End();
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);
            DrawPoint(_Point.Coords);
            // The label is skipped in thumbnails and when the layer hides labels. It is placed
            // only if the point projects to the screen.
            if (_Point.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail))
            {
                TextBlock block = TextBlock.CreateLeftBlock();
                Color c = glControl.GetColor(_Point.Layer.LayerColor);
                block.Add(_Point.ID, c, glControl.BackColor);
                Point p = new Point();
                if (glControl.WorldToGLScreen(_Point.Coords, out p))
                    block.Draw(glControl, p, 0, 0, 0);
            }
            // The flat symbol is drawn after the cross and the label, and in every mode, including
            // thumbnails.
            DrawMonitorSymbolFlat();
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Point.Coords, Entity.Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);
            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1f);
            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Point.Coords);
        }

        /// <summary>
        /// Snaps to the point's coordinates whatever the mouse position or grip. It always reports
        /// success.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            coords.AssignData(_Point.Coords);
            return true;
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }

        /// <summary>
        /// Rounding to whole pixels and then adding 0.5 puts the vertices on pixel centres in the
        /// 2D projection, so the one-pixel lines of the cross stay crisp. Each arm reaches 3 pixels
        /// from the centre, so the cross is 6 pixels across.
        /// </summary>
        private void DrawPoint(T3DVector p)
        {
            glControl.Prepare2DGraphics();
            float ptX, ptY;
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out ptX, out ptY))
            {
                ptX = Convert.ToInt32(ptX) + 0.5f;
                ptY = Convert.ToInt32(ptY) + 0.5f;
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(ptX - 3f, ptY);
                GL.Vertex2(ptX + 3f, ptY);
                GL.Vertex2(ptX, ptY - 3f);
                GL.Vertex2(ptX, ptY + 3f);
                GL.End();
            }
            glControl.End2DGraphics();
        }

        /// <summary>
        /// GL's default minifying filter expects mipmaps. Setting both filters to Linear makes this
        /// single-level texture complete without them.
        /// </summary>
        private void InitialiseTexture()
        {
            Bitmap imageBitmap = Resources.MonitorPoint;
            _BitmapSize = imageBitmap.Size;

            GL.BindTexture(TextureTarget.Texture2D, _Texture);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            // A 32bppArgb bitmap stores each pixel in memory as blue, green, red, alpha, which is
            // why the upload below declares Bgra.
            System.Drawing.Imaging.BitmapData data = imageBitmap.LockBits(new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, imageBitmap.Width, imageBitmap.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            imageBitmap.UnlockBits(data);
        }

        /// <summary>
        /// An outlined red version of the symbol with a white trace. It shares its geometry with
        /// DrawMonitorSymbolFlat.
        /// </summary>
        private void DrawMonitorSymbol()
        {
            // Dividing pixel counts by PixelsPerMetre turns them into world lengths: 16 for the
            // square's side and 6 for the offset of its corner from the point. With 8 pixels per
            // metre, for example, the square is 2 units across and the corner sits 0.75 units
            // along up minus right.
            double sizeVertical = 16.0 / (double)glControl.PixelsPerMetre();
            double sizeHorizontal = 6.0 / (double)glControl.PixelsPerMetre();
            T3DVector upVec = glControl.UpVector;
            T3DVector rightVec = (T3DVector.CrossProduct(glControl.EyeVector, glControl.UpVector)).Normalized();
            T3DVector origin = _Point.Coords;
            T3DVector bottomleft = origin + (sizeHorizontal * (upVec - rightVec));
            T3DVector dirVertical = sizeVertical * upVec;
            T3DVector dirHorizontal = sizeVertical * rightVec;

            GL.Enable(EnableCap.PolygonOffsetFill);
            // A positive offset pushes the filled square slightly deeper, so lines drawn over it
            // afterwards pass the depth test instead of fighting it.
            GL.PolygonOffset(1.0f, 1.0f);
            GL.Color3(glControl.GetColor(Color.Red));
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Polygon);
            GL.Vertex3(glControl.WorldToVector3(bottomleft));
            GL.Vertex3(glControl.WorldToVector3(bottomleft - dirHorizontal));
            GL.Vertex3(glControl.WorldToVector3(bottomleft - dirHorizontal + dirVertical));
            GL.Vertex3(glControl.WorldToVector3(bottomleft + dirVertical));
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetFill);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1.0f, -1.0f);
            GL.Color3(glControl.GetColor(Color.Black));
            GL.LineWidth(1f);
            GL.Begin(PrimitiveType.LineLoop);
            GL.Vertex3(glControl.WorldToVector3(bottomleft));
            GL.Vertex3(glControl.WorldToVector3(bottomleft - dirHorizontal));
            GL.Vertex3(glControl.WorldToVector3(bottomleft - dirHorizontal + dirVertical));
            GL.Vertex3(glControl.WorldToVector3(bottomleft + dirVertical));
            GL.End();
            GL.LineWidth(1f);
            GL.Color3(glControl.GetColor(Color.White));
            GL.Begin(PrimitiveType.LineStrip);
            for (int i = 0; i < xloc.Length; i++)
            {
                GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * xloc[i] * rightVec + sizeVertical * yloc[i] * upVec));
            }
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.Color3(glControl.GetColor(Color.Black));
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(origin));
            GL.Vertex3(glControl.WorldToVector3(bottomleft));
            GL.End();
        }

        /// <summary>
        /// The symbol that Draw uses. Two filled polygons share the xloc/yloc curve as their common
        /// edge: the first closes through the two top corners, and the second closes through the
        /// two bottom corners. A white line then traces the curve between them.
        /// </summary>
        private void DrawMonitorSymbolFlat()
        {
            double sizeVertical = 16.0 / (double)glControl.PixelsPerMetre();
            double sizeHorizontal = 6.0 / (double)glControl.PixelsPerMetre();
            T3DVector upVec = glControl.UpVector;
            T3DVector rightVec = (T3DVector.CrossProduct(glControl.EyeVector, glControl.UpVector)).Normalized();
            T3DVector origin = _Point.Coords;
            // The square spans from this corner minus up to sizeVertical along -rightVec and plus
            // along upVec. A curve vertex with xloc=0.5 and yloc=0.3 therefore sits halfway across
            // and 30% up.
            T3DVector bottomleft = origin + (sizeHorizontal * (upVec - rightVec));
            T3DVector dirVertical = sizeVertical * upVec;
            T3DVector dirHorizontal = sizeVertical * rightVec;

            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(1.0f, 1.0f);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Color3(glControl.GetColor(Color.FromArgb(255, 237, 57, 47)));
            GL.Begin(PrimitiveType.Polygon);
            for (int i = 0; i < xloc.Length; i++)
            {
                GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * xloc[i] * rightVec + sizeVertical * yloc[i] * upVec));
            }
            // After the curve ends at the far side (xloc 1.0), these two points walk back along
            // the top edge to close the upper polygon.
            GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * rightVec + sizeVertical * upVec));
            GL.Vertex3(glControl.WorldToVector3(bottomleft + sizeVertical * upVec));
            GL.End();

            GL.Color3(glControl.GetColor(Color.FromArgb(255, 99, 99, 99)));
            GL.Begin(PrimitiveType.Polygon);
            for (int i = 0; i < xloc.Length; i++)
            {
                GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * xloc[i] * rightVec + sizeVertical * yloc[i] * upVec));
            }
            // These close the lower polygon along the bottom edge, from the far corner back to the
            // start corner.
            GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * rightVec));
            GL.Vertex3(glControl.WorldToVector3(bottomleft));
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetFill);

            GL.Color3(glControl.GetColor(Color.White));
            GL.Begin(PrimitiveType.LineStrip);
            for (int i = 0; i < xloc.Length; i++)
            {
                GL.Vertex3(glControl.WorldToVector3(bottomleft - sizeVertical * xloc[i] * rightVec + sizeVertical * yloc[i] * upVec));
            }
            GL.End();

            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.Color3(glControl.GetColor(Color.FromArgb(255, 99, 99, 99)));
            // The connector from the point to the symbol's corner is drawn last, in the same grey
            // as the lower part.
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(origin));
            GL.Vertex3(glControl.WorldToVector3(bottomleft));
            GL.End();
        }

        /// <summary>
        /// Draws the texture from InitialiseTexture as a screen-aligned quad at the point's rounded
        /// screen position, at the bitmap's pixel size.
        /// </summary>
        private void DrawBitmap()
        {
            float x, y;
            if (glControl.WorldToGLScreen(_Point.Coords.X, _Point.Coords.Y, _Point.Coords.Z, out x, out y))
            {
                x = Convert.ToInt32(x);
                y = Convert.ToInt32(y);
                // White leaves the texture colours unchanged under the default modulate mode.
                GL.Color3(Color.White);
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Enable(EnableCap.Texture2D);
                GL.BindTexture(TextureTarget.Texture2D, _Texture);
                glControl.Prepare2DGraphics();

                // Depth testing is off for the quad so the image is never hidden by scene
                // geometry, then turned back on.
                GL.Disable(EnableCap.DepthTest);
                GL.Begin(PrimitiveType.Quads);
                // Texture t=1 goes at y and t=0 at y plus the height. Bitmap rows start at the
                // top, so this shows the image upright when screen y grows upward.
                GL.TexCoord2(0f, 1f);
                GL.Vertex2(x, y);
                GL.TexCoord2(1f, 1f);
                GL.Vertex2(x + _BitmapSize.Width, y);
                GL.TexCoord2(1f, 0f);
                GL.Vertex2(x + _BitmapSize.Width, y + _BitmapSize.Height);
                GL.TexCoord2(0f, 0f);
                GL.Vertex2(x, y + _BitmapSize.Height);
                GL.End();
                GL.Enable(EnableCap.DepthTest);

                glControl.End2DGraphics();
                GL.Disable(EnableCap.Texture2D);
            }
        }
        #endregion

        public override void FreeGlResources()
        {
            GL.DeleteTexture(_Texture);
        }
    }
}
