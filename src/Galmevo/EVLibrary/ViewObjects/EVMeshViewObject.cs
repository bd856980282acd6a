/*
 * Draws a mesh surface in an OpenGL view, either as textured triangles from GPU buffers or as
 * plain triangles in the layer colour. The constructor turns on texturing only for an
 * EVOpenGLControl viewer whose recorded OpenGL major version is at least 2. In that case it first
 * calls Prepare, which creates the vertex, index and texture objects, and then InitialiseTexture,
 * which fills those textures, so the texture ids must exist before any image is uploaded. Draw
 * picks the colour and the selection behaviour, and Render then chooses the buffered or the
 * immediate path. FreeGlResources deletes whatever Prepare created.
 */
using System;
using System.Drawing;
using System.Linq;
using Calnoza.Utils;
using Galmevo.EVLibrary.Classes;
using Calnoza.WinForms;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using System.Runtime.InteropServices;

namespace Galmevo.EVLibrary.ViewObjects
{
    /// <summary>
    /// Summary description for EVMeshViewObject.
    /// </summary>
    public class EVMeshViewObject : EVBaseViewObject, IViewObject
    {
        // Surface entity to which this view object pertains
        protected EVObjectMeshClass _Surface
        {
            get
            {
                return (EVObjectMeshClass)Entity;
            }
        }

        /// <summary>
        /// GL buffer ids start at zero, meaning not yet created; Prepare only generates a buffer
        /// while its id is still zero, so repeated calls do not allocate again.
        /// </summary>
        int _VerticesBufferId;
        int _TrianglesBufferId;
        int _QuadsBufferId;
        /// <summary>
        /// Holds one GL texture name per entry of TextureImages, in the same order; it stays null
        /// when the mesh has no images.
        /// </summary>
        int[] _ImageTextureId;
        /// <summary>
        /// False for any viewer other than EVOpenGLControl, so such viewers never create GL objects
        /// and always draw through DrawTriangles.
        /// </summary>
        bool _SupportsTextures;
           
        #region Constructor / Destructor

        /// <summary>
        /// Constructor for EVMeshViewObject
        /// </summary>
        public EVMeshViewObject(EVObjectMeshClass surface, IDataView viewer)
        {
            // Make the Surface entity known to this view object    
            Entity = surface;

            // Store reference to viewer
            Viewer = viewer; 
            
            if (viewer is EVOpenGLControl)
            {
                // The version is read from stored machine data, not queried from the current
                // context.
                _SupportsTextures = AppUtils.MachineData.NavigatePath("OpenGL").asInteger("MajorVersion") >= 2;
            }

            if (this._SupportsTextures)
            {
                Prepare();
                InitialiseTexture();
            }

        }

        #endregion

        #region Draw Routines

        public override void Draw(Set<ViewObjectMode> mode)
        {

            // With textures present the colour is white, so that under the default modulate
            // texture mode the images show their own colours rather than a tint of the layer
            // colour.
            if (this._Surface.ObjectMesh.TextureImages.Count == 0)
            {
                // Set the color of the polygon lines
                GL.Color3(glControl.GetColor(_Surface.Layer.LayerColor));
            }
            else
            {
                GL.Color3(Color.White);
            }

            GL.LineWidth(1.0f);

            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            // In a selection pass a surface on a frozen layer registers no name and draws nothing,
            // so it cannot be picked; the selection highlight is drawn only in normal passes.
            if (mode.Contains(ViewObjectMode.Selection))
            {
                // only allow selection if it's not on a frozen layer
                if (!_Surface.Layer.Frozen)
                {
                    // Add this surface to the selection list
                    glControl.AddSelectName(this, null);

                    // Make selectable
                    Render();
                }
            }
            else
            {
                // Draw normally
                Render();

                // Show 'selected' colors
                if (_Surface.Selected)
                {
                    ShowSelection();
                }
            }
        }

        public void Render()
        {

            // Falls back to immediate-mode triangles when textures are unsupported or no texture
            // runs are defined, even if images exist.
            if (!_SupportsTextures || _Surface.ObjectMesh.TextureOffsets.Count == 0)
            {
                DrawTriangles();
                return;
            }

            GL.Enable(EnableCap.Texture2D);

            // Saves the client vertex-array state so that PopClientAttrib at the end restores it
            // for other view objects.
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            // Each ObjVertex is read as 2 texture-coordinate floats followed by 3 position floats,
            // with a stride equal to the struct's marshalled size; the pointer is a zero offset
            // into the bound vertex buffer.
            GL.InterleavedArrays(InterleavedArrayFormat.T2fV3f, Marshal.SizeOf(typeof(ObjVertex)), IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3(_Surface.ManualTranslate));
            // ManualAngle is in radians and is converted to degrees and negated before rotating
            // about Z; for example, π/2 becomes a rotation of -90 degrees.
            GL.Rotate(-_Surface.ManualAngle * 180.0 / Math.PI, Vector3d.UnitZ);

            // TextureOffsets holds the index of the first triangle of each image's run, and each
            // run is drawn with the texture of the same index.
            for (int image = 0; image < _Surface.ObjectMesh.TextureOffsets.Count; image++)
            {
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[image]);

                // A run ends where the next run starts, and the last run ends at the end of the
                // triangle array; for example, offsets {0, 40} over 100 triangles give runs of 40
                // and 60.
                int triCount = (image == _Surface.ObjectMesh.TextureOffsets.Count - 1) ?
                    _Surface.ObjectMesh.Triangles.Length - _Surface.ObjectMesh.TextureOffsets[image] :
                    (_Surface.ObjectMesh.TextureOffsets[image + 1] - _Surface.ObjectMesh.TextureOffsets[image]);

                // Passes three indices per triangle, and the byte offset into the bound index
                // buffer is the starting triangle times the ObjTriangle size; in the example
                // above, the second run starts at 40 triangles' worth of bytes.
                GL.DrawElements(PrimitiveType.Triangles, triCount * 3, DrawElementsType.UnsignedInt, _Surface.ObjectMesh.TextureOffsets[image] * Marshal.SizeOf(typeof(ObjTriangle)));
            }

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();


            GL.PopClientAttrib();
            GL.Disable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Draws each texture on a 40 by 20 quad in the plane at the first vertex's Y, with the
        /// quads placed 60 units apart along X; it uses the world-to-view conversion rather than
        /// the surface's translate and rotate.
        /// </summary>
        private void DrawTestQuads()
        {
            Vector3 v = _Surface.ObjectMesh.Vertices[0].Vertex;

            GL.Enable(EnableCap.Texture2D);

            int offset = 0;

            for (int i = 0; i < _Surface.ObjectMesh.TextureOffsets.Count; i++)
            {
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[i]);

                GL.Begin(PrimitiveType.Quads);
                GL.TexCoord2(0f, 1f);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(v.X + offset + 0f, v.Y + 0f, v.Z + 20f)));
                GL.TexCoord2(1f, 1f);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(v.X + offset + 40f, v.Y + 0f, v.Z + 20f)));
                GL.TexCoord2(1f, 0f);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(v.X + offset + 40f, v.Y + 0f, v.Z + 0f)));
                GL.TexCoord2(0f, 0f);
                GL.Vertex3(glControl.WorldToVector3(new T3DVector(v.X + offset + 0f, v.Y + 0f, v.Z + 0f)));
                GL.End();

                offset += 60;
            }

            GL.Disable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Sends every triangle in immediate mode in the layer colour, with the same translate and
        /// rotate as the buffered path but without texturing.
        /// </summary>
        private void DrawTriangles()
        {
            GL.Color3(glControl.GetColor(_Surface.Layer.LayerColor));

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3(_Surface.ManualTranslate));
            GL.Rotate(-_Surface.ManualAngle * 180.0 / Math.PI, Vector3d.UnitZ);

            GL.Begin(PrimitiveType.Triangles);

            // Every triangle is drawn, so a mesh of 1,000 triangles emits 1,000.
            for (int n = 0; n < _Surface.ObjectMesh.Triangles.Length; n++)
            {
                ObjTriangle tri = _Surface.ObjectMesh.Triangles[n];
                Vector3 v = _Surface.ObjectMesh.Vertices[tri.Index0].Vertex;

                GL.Vertex3(v.X, v.Y, v.Z);

                v = _Surface.ObjectMesh.Vertices[tri.Index1].Vertex;

                GL.Vertex3(v.X, v.Y, v.Z);

                v = _Surface.ObjectMesh.Vertices[tri.Index2].Vertex;

                GL.Vertex3(v.X, v.Y, v.Z);
            }

            GL.End();

            GL.PopMatrix();
        }

        #endregion

        #region Prepare, Initialise, FreeGlResources

        /// <summary>
        /// Uploads the vertex, triangle and quad arrays as static buffers sized by element count
        /// times marshalled struct size, then reserves one texture name per image.
        /// </summary>
        public void Prepare()
        {
            if (this._VerticesBufferId == 0)
            {
                GL.GenBuffers(1, out this._VerticesBufferId);
                GL.BindBuffer(BufferTarget.ArrayBuffer, this._VerticesBufferId);
                GL.BufferData(BufferTarget.ArrayBuffer,
                    (IntPtr)(_Surface.ObjectMesh.Vertices.Length * Marshal.SizeOf(typeof(ObjVertex))),
                    _Surface.ObjectMesh.Vertices,
                    BufferUsageHint.StaticDraw);
            }

            if (this._TrianglesBufferId == 0)
            {
                GL.GenBuffers(1, out this._TrianglesBufferId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, this._TrianglesBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer,
                    (IntPtr)(_Surface.ObjectMesh.Triangles.Length * Marshal.SizeOf(typeof(ObjTriangle))),
                    _Surface.ObjectMesh.Triangles,
                    BufferUsageHint.StaticDraw);
            }

            if (this._QuadsBufferId == 0)
            {
                GL.GenBuffers(1, out this._QuadsBufferId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, this._QuadsBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer,
                    (IntPtr)(_Surface.ObjectMesh.Quads.Length * Marshal.SizeOf(typeof(ObjQuad))),
                    _Surface.ObjectMesh.Quads,
                    BufferUsageHint.StaticDraw);
            }

            // Texture names are only reserved, not filled; InitialiseTexture must run afterwards
            // to give them image data.
            if (this._ImageTextureId == null && _Surface.ObjectMesh.TextureImages.Count > 0)
            {
                this._ImageTextureId = new int[_Surface.ObjectMesh.TextureImages.Count];
                GL.GenTextures(_Surface.ObjectMesh.TextureImages.Count, this._ImageTextureId);
            }
        }

        /// <summary>
        /// Binds each reserved texture in turn and uploads a 32-bit BGRA copy of the matching
        /// image; a null image becomes a 32 by 32 square filled with the layer colour.
        /// </summary>
        private void InitialiseTexture()
        {

            for (int i = 0; i < _Surface.ObjectMesh.TextureImages.Count; i++)
            {
                Bitmap textureImage = _Surface.ObjectMesh.TextureImages[i];
                System.Drawing.Imaging.BitmapData bmpData;

                Bitmap img;

                if (textureImage == null)               // missing one
                {
                    img = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(img))
                    {
                        using (Brush b = new SolidBrush(glControl.GetColor(this._Surface.Layer)))
                        {
                            gfx.FillRectangle(b, 0, 0, img.Width, img.Height);
                        }
                    }
                }
                else
                {
                    int w, h;

                    // Without non-power-of-two support each side is rounded up and then clamped;
                    // for example, 300×200 becomes 512×256, or 256×256 when MaxTextureSize is 256.
                    if (glControl.SupportsNonPowerOfTwo)
                    {
                        w = Math.Min(glControl.MaxTextureSize, textureImage.Width);
                        h = Math.Min(glControl.MaxTextureSize, textureImage.Height);
                    }
                    else
                    {
                        w = Math.Min(glControl.MaxTextureSize, MathHelper.NextPowerOfTwo(textureImage.Width));
                        h = Math.Min(glControl.MaxTextureSize, MathHelper.NextPowerOfTwo(textureImage.Height));
                    }

                    img = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                    // scale the texture image to match the required size (may be smaller)
                    using (System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(img))
                    {
                        // Stretches the source to fill the new bitmap, so the image is scaled up
                        // or down rather than padded.
                        gfx.DrawImage(textureImage, 0, 0, img.Width, img.Height);
                    }

                    if (this._Surface.InvertImages)
                    {
                        // Rotating 180 degrees and then flipping horizontally leaves a vertical
                        // flip only.
                        img.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                }

                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[i]);

                GL.TexParameter(TextureTarget.Texture2D,
                                TextureParameterName.TextureMagFilter,
                                (int)TextureMagFilter.Linear);

                // Linear minification without mipmaps means no mipmap levels are needed for the
                // texture to be complete.
                GL.TexParameter(TextureTarget.Texture2D,
                                TextureParameterName.TextureMinFilter,
                                (int)TextureMinFilter.Linear);

                // On little-endian machines, 32bppArgb pixels lie in memory as B, G, R, A, which
                // is why the upload below declares Bgra.
                bmpData = img.LockBits(new Rectangle(0, 0, img.Width, img.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, img.Width, img.Height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmpData.Scan0);

                img.UnlockBits(bmpData);
                // The temporary bitmap can be disposed here because TexImage2D has already copied
                // the pixels into GL.
                img.Dispose();

                EVOpenGLControl.CheckError("after TexImage2D");
            }
        }

        /// <summary>
        /// Deletes only the objects that were created, judged by nonzero buffer ids and a non-empty
        /// texture array.
        /// </summary>
        public override void FreeGlResources()
        {
            if (this._VerticesBufferId != 0)
            {
                GL.DeleteBuffers(1, ref this._VerticesBufferId);
            }

            if (this._TrianglesBufferId != 0)
            {
                GL.DeleteBuffers(1, ref this._TrianglesBufferId);
            }

            if (this._QuadsBufferId != 0)
            {
                GL.DeleteBuffers(1, ref this._QuadsBufferId);
            }

            if (this._ImageTextureId != null && this._ImageTextureId.Length > 0)
            {
                GL.DeleteTextures(this._ImageTextureId.Length, this._ImageTextureId);
            }

        }


        #endregion

        #region GetExtents

        /// <summary>
        /// Extents come from the surface entity itself, not from the manual translate or rotation
        /// applied when drawing.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            _Surface.GetExtents(rect);
        }

        #endregion

    }

}
