/*
 * Renders a mesh entity in an OpenGL view in one of two ways: as immediate-mode triangles in the
 * layer colour, or from GPU vertex and index buffers with one texture per run of triangles. The
 * buffer path is used only when the viewer is an EVOpenGLControl with GL 1.2 or later and legacy
 * calls are off. The constructor uploads the buffers through Prepare and then fills the textures
 * through InitialiseTexture, which relies on the texture ids that Prepare generates. Draw and
 * ShowSelection go through Render or DrawAllTriangles, and both fall back to DrawTriangles when
 * textures are unsupported. Every drawing path applies the entity's manual translation and Z
 * rotation, and FreeGlResources deletes what Prepare created.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;

namespace Galmevo.EVLibrary.ViewObjects
{
    public class EVMeshViewObject : EVBaseViewObject, IViewObject
    {
        private int _VerticesBufferId;
        private int _TrianglesBufferId;
        private int _QuadsBufferId;
        private int[] _ImageTextureId;
        /// <summary>
        /// Fixed at construction and false for any viewer other than EVOpenGLControl; while it is
        /// false, no buffers or textures are ever created.
        /// </summary>
        private readonly bool _SupportsTextures;

        protected EVObjectMeshClass _Surface => (EVObjectMeshClass)Entity;

        public EVMeshViewObject(EVObjectMeshClass surface, IDataView viewer)
        {
            Entity = surface;
            Viewer = viewer;
            if (viewer is EVOpenGLControl)
            {
                _SupportsTextures = EVOpenGLControl.GetGLVersion() >= new Version(1, 2) && !AppUtils.UseLegacyGraphicsCalls;
            }

            // Prepare must run first because it allocates _ImageTextureId, which InitialiseTexture
            // indexes once per image.
            if (_SupportsTextures)
            {
                Prepare();
                InitialiseTexture();
            }
        }
        
        public override void DrawForPicking()
        {
            // Frozen layers draw nothing here, so they cannot be picked. Picking always uses
            // immediate mode, which thins out meshes over one million triangles.
            if (!_Surface.Layer.Frozen)
            {
                glControl.AddSelectName(this);
                DrawTriangles(false);
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // The textured branch uses white at the layer's alpha so the textures keep their own
            // colours. The test here is on TextureImages, while Render decides on TextureOffsets.
            if(!_SupportsTextures || _Surface.ObjectMesh.TextureImages.Count == 0)
                GL.Color3(GetDrawingColor());
            else
                GL.Color3(Color.FromArgb((int)(_Surface.Layer as BaseLayer).OpacityAlpha, Color.White));
            GL.LineWidth(1);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            Render();
        }

        private Color GetDrawingColor()
        {
            Color c = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));
            return Color.FromArgb((int)(_Surface.Layer as BaseLayer).OpacityAlpha, c);
        }
        
        
        #region Selection Override Functions

        public override void ShowSelection()
        {
            // Leaves 2D mode so the mesh is drawn in world coordinates in the grip colour, then
            // re-enters 2D mode for the caller.
            glControl.End2DGraphics();

            Color c = _Surface.Layer.Locked ? glControl.GetColor(glControl.GRIP_LOCKED_COLOR) : glControl.GetColor(glControl.GRIP_COLOR);
            GL.Color3(c);
            DrawAllTriangles();

            glControl.Prepare2DGraphics();
        }

        #endregion

        public void Render()
        {
            // Without texture support, or with no texture runs, the whole mesh is drawn in the
            // current colour.
            if (!_SupportsTextures || _Surface.ObjectMesh.TextureOffsets.Count == 0)
            {
                DrawAllTriangles();
                return;
            }

            DrawElements();
        }

        private void DrawElements()
        {
            // Source-alpha blending lets the textures' alpha channel take effect.
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha);
            GL.Enable(EnableCap.Texture2D);

            // Saving the client vertex-array state lets PopClientAttrib restore it after drawing.
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            // Each ObjVertex is read as two texture-coordinate floats followed by three position
            // floats, with the struct size as the stride.
            GL.InterleavedArrays(InterleavedArrayFormat.T2fV3f, Marshal.SizeOf(typeof(ObjVertex)), IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            // ManualAngle is in radians and is negated, so an angle of 0.5π becomes a GL rotation
            // of -90 degrees about Z.
            GL.Translate(glControl.WorldToVector3(_Surface.ManualTranslate));
            GL.Rotate(-_Surface.ManualAngle * 180 / Math.PI, Vector3d.UnitZ);

            for (int mm = 0; mm < _Surface.ObjectMesh.TextureOffsets.Count; mm++)
            {
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[mm]);
                // Each run ends where the next one starts; the last run ends at the array end.
                // For example, with 100 triangles and offsets {0, 40}, the runs are
                // 40 and 60 triangles.
                int tc = (mm == _Surface.ObjectMesh.TextureOffsets.Count - 1) ? _Surface.ObjectMesh.Triangles.Length - _Surface.ObjectMesh.TextureOffsets[mm] : _Surface.ObjectMesh.TextureOffsets[mm + 1] - _Surface.ObjectMesh.TextureOffsets[mm];
                // Offsets count whole triangles. The byte offset into the index buffer is
                // therefore the triangle offset times the ObjTriangle size, and the index count is
                // three per triangle.
                GL.DrawElements(PrimitiveType.Triangles, tc * 3, DrawElementsType.UnsignedInt, _Surface.ObjectMesh.TextureOffsets[mm] * Marshal.SizeOf(typeof(ObjTriangle)));
            }

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.PopClientAttrib();

            GL.Disable(EnableCap.Texture2D);
        }

        private void DrawAllTriangles()
        {
            // Without texture support no buffers exist, so immediate mode is used instead.
            if (!_SupportsTextures)
            {
                DrawTriangles(false);
                return;
            }
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            GL.InterleavedArrays(InterleavedArrayFormat.T2fV3f, Marshal.SizeOf(typeof(ObjVertex)), IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3(_Surface.ManualTranslate));
            GL.Rotate(-_Surface.ManualAngle * 180 / Math.PI, Vector3d.UnitZ);

            // Draws every triangle in one call, starting at the beginning of the index buffer, in
            // the current colour.
            GL.DrawElements(PrimitiveType.Triangles, _Surface.ObjectMesh.Triangles.Length * 3, DrawElementsType.UnsignedInt, IntPtr.Zero);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.PopClientAttrib();
        }

        /// <summary>
        /// Draws each texture on a quad 40 units wide and 20 high above the first vertex, stepping
        /// 60 units along X per texture. For example, the third texture spans X+120 to X+160.
        /// </summary>
        private void DrawTestQuads()
        {
            Vector3 p1 = _Surface.ObjectMesh.Vertices[0].Vertex;
            GL.Enable(EnableCap.Texture2D);
            int offset = 0;
            for (int mm = 0; mm < _Surface.ObjectMesh.TextureOffsets.Count; mm++)
            {
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[mm]);
                GL.Begin(PrimitiveType.Quads);
                GL.TexCoord2(0, 1);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(p1.X + offset + 0, p1.Y + 0, p1.Z + 20)));
                GL.TexCoord2(1, 1);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(p1.X + offset + 40, p1.Y + 0, p1.Z + 20)));
                GL.TexCoord2(1, 0);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(p1.X + offset + 40, p1.Y + 0, p1.Z + 0)));
                GL.TexCoord2(0, 0);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(p1.X + offset + 0, p1.Y + 0, p1.Z + 0)));
                GL.End();
                offset += 60;
            }
            GL.Disable(EnableCap.Texture2D);
        }

        private void DrawTriangles(bool showAll)
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3(_Surface.ManualTranslate));
            GL.Rotate(-_Surface.ManualAngle * 180 / Math.PI, Vector3d.UnitZ);

            // Meshes over one million triangles draw only every tenth triangle unless showAll is
            // set; 2,000,000 triangles give 200,000 drawn.
            int skip = (_Surface.ObjectMesh.Triangles.Length > 1000000) ? 10 : 1;
            if (showAll) skip = 1;
            GL.Begin(PrimitiveType.Triangles);
            for (int i = 0; i < _Surface.ObjectMesh.Triangles.Length; i += skip)
            {
                ObjTriangle tri = _Surface.ObjectMesh.Triangles[i];

                Vector3 pos = _Surface.ObjectMesh.Vertices[tri.Index0].Vertex; // pos is a Vector3
                GL.Vertex3(pos.X, pos.Y, pos.Z);

                pos = _Surface.ObjectMesh.Vertices[tri.Index1].Vertex;
                GL.Vertex3(pos.X, pos.Y, pos.Z);

                pos = _Surface.ObjectMesh.Vertices[tri.Index2].Vertex;
                GL.Vertex3(pos.X, pos.Y, pos.Z);
            }
            GL.End();
            // Undoes the translate and rotate pushed above; the matrix mode is still Modelview.
            GL.PopMatrix();
        }

        public void Prepare()
        {
            // Each buffer is created and uploaded only while its id is zero, so repeated calls
            // leave existing buffers untouched. The byte size is the element count times the
            // struct size.
            if (_VerticesBufferId == 0)
            {
                // create buffer object
                GL.GenBuffers(1, out _VerticesBufferId);
            
                GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)((_Surface.ObjectMesh.Vertices.Length) * Marshal.SizeOf(typeof(ObjVertex))), _Surface.ObjectMesh.Vertices, BufferUsageHint.StaticDraw);
            }

            if (_TrianglesBufferId == 0)
            {
                // create buffer object
                GL.GenBuffers(1, out _TrianglesBufferId);

                GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Surface.ObjectMesh.Triangles.Length * Marshal.SizeOf(typeof(ObjTriangle))), _Surface.ObjectMesh.Triangles, BufferUsageHint.StaticDraw);
            }

            if (_QuadsBufferId == 0)
            {
                // create buffer object
                GL.GenBuffers(1, out _QuadsBufferId);
                
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, _QuadsBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Surface.ObjectMesh.Quads.Length * Marshal.SizeOf(typeof(ObjQuad))), _Surface.ObjectMesh.Quads, BufferUsageHint.StaticDraw);
            }

            // Texture ids are generated once, one per image; with no images the array stays null.
            if (_ImageTextureId == null && _Surface.ObjectMesh.TextureImages.Count > 0)
            {
                _ImageTextureId = new int[_Surface.ObjectMesh.TextureImages.Count];
                GL.GenTextures(_Surface.ObjectMesh.TextureImages.Count, _ImageTextureId);
            }
        }

        private Bitmap DefaultBitmap()
        {
            // Fallback texture: a 32 by 32 bitmap filled with the mesh's drawing colour at layer
            // opacity.
            var bmp = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics gfx = Graphics.FromImage(bmp))
            using (SolidBrush brush = new SolidBrush(GetDrawingColor()))
            {
                gfx.FillRectangle(brush, 0, 0, bmp.Width, bmp.Height);
            }
            return bmp;
        }

        private void InitialiseTexture()
        {
            for(int mm=0; mm < _Surface.ObjectMesh.TextureImages.Count; mm++)
            {
                Bitmap image = _Surface.ObjectMesh.TextureImages[mm];
                Bitmap resizedImage;
                // A missing image, or a failure to build the resized bitmap, falls back to the
                // plain-colour bitmap, so every texture id still receives an image.
                if (image == null)
                {
                    resizedImage = DefaultBitmap();
                }
                else
                {
                    try
                    {
                        var imgSize = EVOpenGLControl.GetTextureImageSize(image.Size);
                        // Opacity defaults to 100 when the layer is not a BaseLayer.
                        resizedImage = _Surface.GetBitmap(mm, (Entity.Layer as BaseLayer)?.Opacity ?? 100, imgSize);
                    }
                    catch (Exception e)
                    {
                        resizedImage = DefaultBitmap();
                        AppUtils.LogInfo("InitialiseTexture failed: " + e.Message);
                    }
                }
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[mm]);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                // Format32bppArgb is stored in memory as blue, green, red, alpha bytes, which is
                // why the upload uses Bgra.
                BitmapData imageData = resizedImage.LockBits(new Rectangle(0, 0, resizedImage.Width, resizedImage.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, resizedImage.Width, resizedImage.Height, 0, PixelFormat.Bgra, PixelType.UnsignedByte, imageData.Scan0);
                resizedImage.UnlockBits(imageData);
                // TexImage2D copies the pixels into GL, so the bitmap can be released straight
                // after.
                resizedImage.Dispose();
                EVOpenGLControl.CheckError("after TexImage2D");
            }
        }

        public override void FreeGlResources()
        {
            // Only ids that were actually created are deleted.
            if (_VerticesBufferId != 0) GL.DeleteBuffers(1, ref _VerticesBufferId);
            if (_TrianglesBufferId != 0) GL.DeleteBuffers(1, ref _TrianglesBufferId);
            if (_QuadsBufferId != 0) GL.DeleteBuffers(1, ref _QuadsBufferId);
            if (_ImageTextureId?.Length > 0) GL.DeleteTextures(_ImageTextureId.Length, _ImageTextureId);
        }
    }
}
