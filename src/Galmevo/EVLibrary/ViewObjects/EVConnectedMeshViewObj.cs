/*
 * Draws an EVConnectedMesh in the OpenGL viewer as a lit surface, a wireframe or a textured
 * surface, and adds a dotted convex-hull outline when it is selected. Geometry is cached lazily in
 * GL display lists, and when the GL version allows it the constructor also fills vertex and index
 * buffers for the lit path. Draw picks the path from the mesh's display mode. DrawForPicking uses
 * a separate geometry-only list. Display-list and texture handles use -1 for "not created" and
 * buffer ids use 0, and FreeGlResources checks these before releasing them.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Drawing.Imaging;

using System.Runtime.InteropServices;

using Calnoza.WinForms;

using Calnoza.Utils;

using Galmevo.EVLibrary.Classes;

using OpenTK;

using OpenTK.Graphics;

using OpenTK.Graphics.OpenGL;
namespace Galmevo.EVLibrary.ViewObjects
{
    public class EVConnectedMeshViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Returns null when Entity is not an EVConnectedMesh, so every drawing method needs the
        /// constructor that takes a mesh.
        /// </summary>
        private EVConnectedMesh _Mesh
        {
            get
            {
                return Entity as EVConnectedMesh;
            }
        }

        /// <summary>
        /// Each -1 handle is created on first use by the matching Make method and then reused, so
        /// later changes to the mesh do not show while the handle is kept.
        /// </summary>
        private int _DisplayList = -1;
        private ObjSimpleVertex[] _Vertices;
        private ObjTriangle[] _Triangles;
        /// <summary>
        /// Buffer ids stay 0 unless PrepareArrays uploads data successfully; DrawTrianglesNew
        /// treats 0 as "no buffer" and the lit path falls back to _DisplayList.
        /// </summary>
        private int _VerticesBufferId;
        private int _TrianglesBufferId;
        private int _SelectDisplayList = -1;
        private int _TextureDisplayList = -1;
        private int _TextTexture = -1;
        /// <summary>
        /// True only for GL 1.2 or later with legacy calls turned off; when false, no buffers or
        /// texture are created, so lit drawing uses display lists and textured drawing binds the
        /// unset -1 handle.
        /// </summary>
        bool _SupportsTextures;

        public EVConnectedMeshViewObj()
        { }

        /// <param name="mesh"></param>
        /// <param name="viewer"></param>
        public EVConnectedMeshViewObj(EVConnectedMesh mesh, IDataView viewer)
        {
            Entity = mesh;
            Viewer = viewer;

            // Buffers and the texture need the GL control, so a viewer of any other type gets an
            // object that only records its entity and viewer.
            if (viewer is EVOpenGLControl)
            {
                EVOpenGLControl glControl = viewer as EVOpenGLControl;

                if (glControl != null)
                {
                    var version = EVOpenGLControl.GetGLVersion();
                    _SupportsTextures = version >= new Version(1, 2) && !AppUtils.UseLegacyGraphicsCalls;

                    if (_SupportsTextures)
                    {
                        PrepareArrays();

                        // Setup texture, if the mesh has a texture image
                        if (mesh.DisplayMode == EVConnectedMesh.MeshDisplayMode.Texture && mesh.TextureImage != null)
                        {
                            _TextTexture = GL.GenTexture();
                            InitialiseTexture();
                        }
                    }
                }
            }
        }

        public override void DrawForPicking()
        {
            // Meshes on frozen layers are left out of picking entirely, so they cannot be
            // selected.
            if (!_Mesh.Layer.Frozen)
            {
                // The select name must be registered before the geometry is drawn so that the hits
                // are attributed to this object.
                glControl.AddSelectName(this, null);

                if (_SelectDisplayList == -1)
                    MakeSelectDisplayList();

                GL.CallList(_SelectDisplayList);
            }
        }

        /// <param name="mode"></param>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Reset default color and line style
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            // Modes other than these three draw no geometry, though the selection outline below is
            // still drawn.
            switch (_Mesh.DisplayMode)
            {
                case EVConnectedMesh.MeshDisplayMode.Rendered:
                    DrawLightedTriangles();
                    break;

                case EVConnectedMesh.MeshDisplayMode.Triangles:
                    DrawTriangles();
                    break;

                case EVConnectedMesh.MeshDisplayMode.Texture:
                    // Textured drawing needs the mesh's texture-coordinate function; without one
                    // the mesh falls back to the wireframe drawing.
                    if (_Mesh.GetTextureFunction != null)
                    {
                        if (_TextureDisplayList == -1)
                            MakeTextureDisplayList();

                        GL.CallList(_TextureDisplayList);
                    }
                    else
                        DrawTriangles();
                    break;
            }

            // The selection highlight is drawn here, after the geometry, which is why
            // ShowSelection below does nothing.
            if (_Mesh.Selected)
            {
                ShowSelection3D();
            }
        }

        public override void ShowSelection()
        {
            // Do nothing
        }

        /// <summary>
        /// Sets the layer colour and a dotted style for the hull drawing, then puts the line style
        /// back to solid so later objects are not drawn dotted.
        /// </summary>
        private void ShowSelection3D()
        {
            GL.Color3(glControl.GetColor(_Mesh.Layer.LayerColor));
            GL.LineWidth(1f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);

            DrawBoundary();

            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <param name="gripIndex"></param>
        /// <param name="offset"></param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            // Do nothing
        }

        /// <param name="offset"></param>
        public override void DrawDragOutline(T3DVector offset)
        {
            // Do nothing
        }

        /// <param name="mouseX"></param>
        /// <param name="mouseY"></param>
        /// <param name="targetGrip"></param>
        /// <param name="coords"></param>
        /// <returns></returns>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Connected meshes have no grips to join, so joining is always refused.
            return false;
        }

        /// <param name="grip"></param>
        /// <returns></returns>
        public override bool CanJoin(int grip)
        {
            return false;
        }

        /// <summary>
        /// Builds the geometry list used for wireframe drawing and as the lit fallback. A mesh with
        /// no triangles is drawn as points at its coordinates.
        /// </summary>
        private void MakeDisplayList()
        {
            _DisplayList = GL.GenLists(1);
            GL.NewList(_DisplayList, ListMode.Compile);

            if (_Mesh.TriCount == 0) //hidden lines
            {
                GL.Begin(PrimitiveType.Points);

                foreach (T3DVector v in _Mesh.CoordsList)
                {
                    GL.Vertex3(glControl.WorldToVector3(v));
                }

                GL.End();
            }
            else //polystroma
            {
                GL.Begin(PrimitiveType.Triangles);
                for (int i = 0; i < _Mesh.TriCount; i++)
                {
                    _Mesh.GetVertices(i, out T3DVector coords0, out T3DVector coords1, out T3DVector coords2);
                    // Flat face normal from the cross product of two edges, e.g. v0=(0,0,0),
                    // v1=(1,0,0), v2=(0,1,0) gives (1,0,0)×(0,1,0)=(0,0,1); the winding order
                    // therefore decides which side the normal faces.
                    T3DVector normal = T3DVector.CrossProduct(coords1.Sub(coords0), coords2.Sub(coords0));
                    normal.Normalize();
                    GL.Normal3(normal.X, normal.Y, normal.Z);
                    GL.Vertex3(glControl.WorldToVector3(coords0));
                    GL.Vertex3(glControl.WorldToVector3(coords1));
                    GL.Vertex3(glControl.WorldToVector3(coords2));
                }
                GL.End();
            }

            GL.EndList();
        }

        private void MakeTextureDisplayList()
        {
            _TextureDisplayList = GL.GenLists(1);
            GL.NewList(_TextureDisplayList, ListMode.Compile);

            DrawTexture();

            GL.EndList();
        }

        /// <summary>
        /// Draws a red line from each face's midpoint to the midpoint of each neighbouring face
        /// that GetEdges reports; -1 means that edge has no neighbour and nothing is drawn for it.
        /// </summary>
        private void DrawAdjacencyLines()
        {
            GL.Color3(Color.Red);
            GL.Begin(PrimitiveType.Lines);

            for (int i = 0; i < _Mesh.TriCount; i++)
            {
                T3DVector p1 = _Mesh.GetFaceMidPoint(i);

                _Mesh.GetEdges(i, out int edge1, out int edge2, out int edge3);
                if (edge1 != -1)
                {
                    GL.Vertex3(glControl.WorldToVector3(p1));

                    T3DVector p2 = _Mesh.GetFaceMidPoint(edge1);
                    GL.Vertex3(glControl.WorldToVector3(p2));
                }

                if (edge2 != -1)
                {
                    GL.Vertex3(glControl.WorldToVector3(p1));

                    T3DVector p2 = _Mesh.GetFaceMidPoint(edge2);
                    GL.Vertex3(glControl.WorldToVector3(p2));
                }

                if (edge3 != -1)
                {
                    GL.Vertex3(glControl.WorldToVector3(p1));

                    T3DVector p2 = _Mesh.GetFaceMidPoint(edge3);
                    GL.Vertex3(glControl.WorldToVector3(p2));
                }
            }


            GL.End();
        }

        /// <summary>
        /// Same geometry as MakeDisplayList but without normals, because picking needs only the
        /// covered pixels and not the shading.
        /// </summary>
        private void MakeSelectDisplayList()
        {
            _SelectDisplayList = GL.GenLists(1);
            GL.NewList(_SelectDisplayList, ListMode.Compile);

            if (_Mesh.TriCount == 0) //hidden lines
            {
                GL.Begin(PrimitiveType.Points);

                foreach (T3DVector v in _Mesh.CoordsList)
                {
                    GL.Vertex3(glControl.WorldToVector3(v));
                }

                GL.End();
            }
            else //polystroma
            {
                GL.Begin(PrimitiveType.Triangles);

                for (int i = 0; i < _Mesh.TriCount; i++)
                {
                    _Mesh.GetVertices(i, out T3DVector coords0, out T3DVector coords1, out T3DVector coords2);

                    GL.Vertex3(glControl.WorldToVector3(coords0));
                    GL.Vertex3(glControl.WorldToVector3(coords1));
                    GL.Vertex3(glControl.WorldToVector3(coords2));
                }

                GL.End();
            }

            GL.EndList();
        }

        private void DrawTriangles()
        {
            // Line polygon mode turns each filled triangle into its three edges. Fill mode is
            // restored afterwards, and stipple is switched off so that no pattern left by earlier
            // drawing carries over to later objects.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            if (_DisplayList == -1)
                MakeDisplayList();

            GL.CallList(_DisplayList);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Disable(EnableCap.PolygonStipple);
        }

        /// <summary>
        /// Each vertex's texture coordinate comes from the mesh's function. When the function
        /// returns false, no coordinate is set, so GL reuses the last coordinate it was given.
        /// </summary>
        private void DrawTexture()
        {
            GL.Enable(EnableCap.Texture2D);

            GL.BindTexture(TextureTarget.Texture2D, _TextTexture);
            GL.Begin(PrimitiveType.Triangles);

            for (int i = 0; i < _Mesh.TriCount; i++)
            {
                _Mesh.GetVertices(i, out T3DVector coords0, out T3DVector coords1, out T3DVector coords2);

                if (_Mesh.GetTextureFunction(coords0, out float u, out float v))
                    GL.TexCoord2(u, v);
                GL.Vertex3(glControl.WorldToVector3(coords0));

                if (_Mesh.GetTextureFunction(coords1, out u, out v))
                    GL.TexCoord2(u, v);
                GL.Vertex3(glControl.WorldToVector3(coords1));

                if (_Mesh.GetTextureFunction(coords2, out u, out v))
                    GL.TexCoord2(u, v);
                GL.Vertex3(glControl.WorldToVector3(coords2));
            }

            GL.End();
            GL.Disable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Builds unshared vertex data: each face gets three vertices of its own, and all three
        /// carry the face normal, so the lit surface looks faceted. The arrays are sized from
        /// TriCount, so Faces must yield exactly that many faces.
        /// </summary>
        private void PrepareArrays()
        {
            try
            {
                int triCount = _Mesh.TriCount;

                _Triangles = new ObjTriangle[_Mesh.TriCount];
                _Vertices = new ObjSimpleVertex[_Mesh.TriCount * 3];
                {
                    triCount = 0;
                    int vertexCount = 0;

                    foreach (var tri in _Mesh.Faces)
                    {
                        SimpleTriangle t = new SimpleTriangle(_Mesh.Vertices[tri._Vertices[0]],
                                                              _Mesh.Vertices[tri._Vertices[1]],
                                                              _Mesh.Vertices[tri._Vertices[2]]);

                        for (int j = 0; j < 3; j++)
                        {
                            _Vertices[vertexCount] = new ObjSimpleVertex
                            {
                                Vertex = glControl.WorldToVector3(_Mesh.Vertices[tri._Vertices[j]]),
                                Normal = t.Normal.ToVector3()
                            };

                            vertexCount++;
                        }

                        // Indices point at the three vertices just written; for the second face
                        // vertexCount is 6, giving (3,4,5).
                        _Triangles[triCount] = new ObjTriangle(vertexCount - 3, vertexCount - 2, vertexCount - 1);
                        triCount++;
                    }
                }

                // A buffer is generated and filled only while its id is 0, so calling this again
                // does not re-upload changed data.
                if (_VerticesBufferId == 0)
                {
                    GL.GenBuffers(1, out _VerticesBufferId);

                    GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
                    // The size is in bytes: vertex count times the marshalled size of one
                    // ObjSimpleVertex.
                    GL.BufferData(BufferTarget.ArrayBuffer,
                                  new IntPtr(_Vertices.Length * Marshal.SizeOf(typeof(ObjSimpleVertex))),
                                  _Vertices,
                                  BufferUsageHint.StaticDraw);
                }

                if (_TrianglesBufferId == 0)
                {
                    GL.GenBuffers(1, out _TrianglesBufferId);

                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
                    GL.BufferData(BufferTarget.ElementArrayBuffer,
                                  new IntPtr(_Triangles.Length * Marshal.SizeOf(typeof(ObjTriangle))),
                                  _Triangles,
                                  BufferUsageHint.StaticDraw);
                }
            }
            catch
            {
                // Any buffer created before the failure is deleted and its id reset to 0, so
                // DrawTrianglesNew declines and drawing uses the display list instead.
                if (_VerticesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _VerticesBufferId);
                    _VerticesBufferId = 0;
                }
                if (_TrianglesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _TrianglesBufferId);
                    _TrianglesBufferId = 0;
                }

                AppUtils.LogDebug("Failed to PrepareArrays");
            }
        }

        /// <summary>
        /// Draws the mesh boundary as a thick red outline. The negative polygon offset pulls the
        /// lines toward the viewer so that coplanar faces do not hide them.
        /// </summary>
        private void DrawMeshBoundary()
        {
            List<T3DVector> boundary = _Mesh.GetBoundary();

            GL.Color3(Color.Red);
            GL.LineWidth(3f);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1f, -1f);

            GL.Begin(PrimitiveType.Polygon);

            foreach (T3DVector v in boundary)
            {
                GL.Vertex3(glControl.WorldToVector3(v));
            }

            GL.End();

            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.LineWidth(1f);
        }

        /// <summary>
        /// Two passes over the convex hull: a 25% stippled fill pushed slightly back with a
        /// positive offset, then an outline pulled forward with a negative offset, so the outline
        /// stays visible on top of the fill. GL polygons fill correctly only for convex, planar
        /// outlines.
        /// </summary>
        private void DrawBoundary()
        {
            GL.Enable(EnableCap.PolygonStipple);
            GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(1f, 1f);
            GL.Begin(PrimitiveType.Polygon);

            var hulls = _Mesh.GetConvexHull();
            foreach (T3DVector v in hulls)
            {
                GL.Vertex3(glControl.WorldToVector3(v));
            }

            GL.End();

            // Stipple and fill offset are switched off before the outline pass so the edges are
            // drawn solid and are not pushed back.
            GL.Disable(EnableCap.PolygonOffsetFill);
            GL.Disable(EnableCap.PolygonStipple);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1f, -1f);
            GL.Begin(PrimitiveType.Polygon);

            foreach (T3DVector v in hulls)
            {
                GL.Vertex3(glControl.WorldToVector3(v));
            }

            GL.End();
            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }

        private bool DrawTrianglesNew()
        {
            // Buffer ids are checked first; when either is 0, _Triangles is never read, which
            // matters because it stays null if PrepareArrays never ran.
            if (_VerticesBufferId == 0 || _TrianglesBufferId == 0 || _Triangles.Length == 0)
                return false;   // NO buffers available

            // Pushing the client attributes lets PopClientAttrib undo the vertex-array state
            // changed below, so later fixed-function drawing is not affected.
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            // N3fV3f reads each record as three normal floats followed by three position floats,
            // with the ObjSimpleVertex size as stride, so that struct's field layout must match
            // this order.
            GL.InterleavedArrays(InterleavedArrayFormat.N3fV3f,
                                 Marshal.SizeOf(typeof(ObjSimpleVertex)),
                                 IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            // The count is in indices, three per triangle, read as 32-bit unsigned values, so each
            // ObjTriangle must hold exactly three such indices.
            GL.DrawElements(PrimitiveType.Triangles,
                            _Triangles.Length * 3,
                            DrawElementsType.UnsignedInt,
                            IntPtr.Zero);

            GL.PopClientAttrib();

            return true;
        }

        private void DrawLightedTriangles()
        {
            // The light is placed at the eye point, moved one eye distance along the up vector and
            // one along the right vector, so it falls from above and to the right of the viewer.
            Vector3 upVec = new Vector3(glControl.Viewport.EyeUpVector);
            upVec.Normalize();
            Vector3 rightVec = Vector3.Cross(glControl.Viewport.EyeLine, glControl.Viewport.EyeUpVector);
            rightVec.Normalize();
            Vector3 lPos = Vector3.Add(Vector3.Add(new Vector3(glControl.Viewport.EyePoint), Vector3.Multiply(upVec, (float)glControl.Viewport.EyeDistance)), Vector3.Multiply(rightVec, (float)glControl.Viewport.EyeDistance));

            GL.Enable(EnableCap.Lighting);
            float[] lModel = { 0.2f, 0.2f, 0.2f, 1.0f };
            GL.LightModel(LightModelParameter.LightModelAmbient, lModel);
            GL.LightModel(LightModelParameter.LightModelLocalViewer, 0);
            // Two-sided lighting also lights back faces, so the mesh looks the same when viewed
            // from below.
            GL.LightModel(LightModelParameter.LightModelTwoSide, 1);
            // The entity colour is used for both the diffuse and the ambient light terms.
            Color lightDiffuse = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));

            GL.Enable(EnableCap.Light0);
            GL.Light(LightName.Light0, LightParameter.Position, new Vector4(lPos));
            GL.Light(LightName.Light0, LightParameter.Diffuse, lightDiffuse);
            GL.Light(LightName.Light0, LightParameter.Ambient, lightDiffuse);

            // Opacity bands: below 20 the mesh is wireframe; 20 up to 80 it is filled with a
            // stipple pattern; 80 and above it is filled solid. For example, 50 fails the <40 test
            // and passes <60, giving Stipple50.
            bool simpleLines = (_Mesh.Layer as BaseLayer).Opacity >= 20d && (_Mesh.Layer as BaseLayer).Opacity < 80d;
            bool simpleFaces = (_Mesh.Layer as BaseLayer).Opacity >= 20d;

            if (simpleFaces)
            {
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            }
            else
            {
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            }

            if (simpleLines)
            {
                GL.Enable(EnableCap.PolygonStipple);

                if ((_Mesh.Layer as BaseLayer).Opacity < 40d)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
                else if ((_Mesh.Layer as BaseLayer).Opacity < 60d)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple50);
                else if ((_Mesh.Layer as BaseLayer).Opacity < 80d)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple75);
            }

            {
                GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            }

            // The buffer path is preferred; when no buffers exist, the display list built by
            // MakeDisplayList is drawn instead.
            if (!DrawTrianglesNew())
            {
                if (_DisplayList == -1)
                    MakeDisplayList();
                GL.CallList(_DisplayList);
            }

            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.Light0);

            // Stipple is disabled only when this method enabled it; the polygon mode chosen above
            // is not reset here.
            if (simpleLines)
            {
                GL.Disable(EnableCap.PolygonStipple);
            }
        }

        private void InitialiseTexture()
        {
            GL.BindTexture(TextureTarget.Texture2D, _TextTexture);

            // Linear filtering without mipmaps keeps a single-level texture complete. Repeat
            // wrapping tiles coordinates outside 0–1 instead of clamping them.
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
            // Modulate multiplies the texel by the current colour, so the image is tinted by
            // whatever colour is set when DrawTexture runs.
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)TextureEnvMode.Modulate);

            // Format32bppArgb stores each pixel as B,G,R,A bytes in memory, which is why the
            // upload below uses Bgra with unsigned bytes.
            BitmapData data = _Mesh.TextureImage.LockBits(new Rectangle(0, 0, _Mesh.TextureImage.Width, _Mesh.TextureImage.Height),
                                                          ImageLockMode.ReadOnly,
                                                          System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, _Mesh.TextureImage.Width, _Mesh.TextureImage.Height, 0,
                          OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);

            // TexImage2D copies the pixels into GL, so the bitmap can be unlocked as soon as the
            // upload returns.
            _Mesh.TextureImage.UnlockBits(data);
        }

        public override void FreeGlResources()
        {
            // Each delete is guarded on its own, so one failing call does not stop the rest from
            // being freed.
            base.FreeGlResources();

            try
            {
                if (_DisplayList != -1)
                    GL.DeleteLists(_DisplayList, 1);
            }
            catch { }

            try
            {
                if (_SelectDisplayList != -1)
                    GL.DeleteLists(_SelectDisplayList, 1);
            }
            catch { }

            try
            {
                if (_TextureDisplayList != -1)
                    GL.DeleteLists(_TextureDisplayList, 1);
            }
            catch { }

            try
            {
                if (_TextTexture != -1)
                    GL.DeleteTexture(_TextTexture);
            }
            catch { }

            try
            {
                // Buffer ids are reset to 0 after deletion, which is the value the other guards
                // treat as "no buffer".
                if (_VerticesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _VerticesBufferId);
                    _VerticesBufferId = 0;
                }
            }
            catch { }

            try
            {
                if (_TrianglesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _TrianglesBufferId);
                    _TrianglesBufferId = 0;
                }
            }
            catch { }
        }
    }
}
