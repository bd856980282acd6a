/*
 * Renders a coloured point cloud as a triangulated surface with a colour at each vertex, and
 * supplies picking, grip and outline drawing. The constructor checks the GL version and the legacy
 * setting once. When buffers are usable, it fills vertex and index arrays from the entity's
 * Delaunay triangles and uploads them. DrawSurface then draws from those buffers, or, when either
 * buffer id is 0, from a display list compiled on first use. Picking uses a separate lazily built
 * list of bare points, and FreeGlResources deletes whatever lists and buffers exist.
 */
using System;
using System.Linq;
using Galmevo.EVLibrary.Entities;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Runtime.InteropServices;
using Calnoza.WinForms;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using SCoreService.Common.EvStructs;

namespace Galmevo.EVLibrary
{
    public class ColouredPointsViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// -1 marks a display list that is not yet compiled; each list is built on its first use
        /// and reused after that.
        /// </summary>
        private int _DisplayList = -1, _SelectDisplayList = -1;
        private ObjColor4Vertex[] _Vertices;
        private ObjTriangle[] _Triangles;
        /// <summary>
        /// 0 means no buffer; PrepareArrays leaves both ids at 0 on failure, which makes
        /// DrawByBuffer return false.
        /// </summary>
        private int _VerticesBufferId, _TrianglesBufferId;
        private readonly bool _SupportsTextures;
        private ColouredPoints _Points => (ColouredPoints)Entity;

        public ColouredPointsViewObj()
        {
            // Buffers are used only with GL 1.2 or later and when legacy calls are not forced;
            // otherwise PrepareArrays never runs and drawing goes through the display list.
            _SupportsTextures = EVOpenGLControl.GetGLVersion() >= new Version(1, 2) && !AppUtils.UseLegacyGraphicsCalls;
        }

        public ColouredPointsViewObj(ColouredPoints points, IDataView viewer) : this()
        {
            Entity = points;
            Viewer = viewer;
            if (_SupportsTextures)
                PrepareArrays();
        }

        protected virtual void DrawEntity(Set<ViewObjectMode> mode)
        {
            DrawSurface();
        }

        private void DrawEntityLegacy()
        {
            // Dot style draws 2-pixel GL points in world space; the other styles switch to 2D
            // graphics to draw markers. A point that is not a T3DVectorColor keeps the previously
            // set colour.
            if (Layer.PointStyle == BaseLayer.LayerPointStyle.Dot)
            {
                GL.PointSize(2.0f);
                GL.Begin(PrimitiveType.Points);
                foreach (T3DVector iter in _Points.CoordsList)
                {
                    T3DVectorColor col = iter as T3DVectorColor;
                    if (col != null) GL.Color3(col.Colour);
                    GL.Vertex3(glControl.WorldToVector3(iter));
                }
                GL.End();
                return;
            }
            glControl.Prepare2DGraphics();
            switch (Layer.PointStyle)
            {
                case BaseLayer.LayerPointStyle.Cross:
                    foreach (T3DVector iter in _Points.CoordsList)
                    {
                        T3DVectorColor col = iter as T3DVectorColor;
                        if (col != null) GL.Color3(col.Colour);
                        glControl.DrawStandardCrossRaw(iter);
                    }
                    break;
                case BaseLayer.LayerPointStyle.Square:
                    foreach (T3DVector iter in _Points.CoordsList)
                    {
                        T3DVectorColor col = iter as T3DVectorColor;
                        if (col != null) GL.Color3(col.Colour);
                        glControl.DrawStandardSquareRaw(iter);
                    }
                    break;
                case BaseLayer.LayerPointStyle.Triangle:
                    foreach (T3DVector iter in _Points.CoordsList)
                    {
                        T3DVectorColor col = iter as T3DVectorColor;
                        if (col != null) GL.Color3(col.Colour);
                        glControl.DrawStandardTriangleRaw(iter);
                    }
                    break;
            }
            // This pairs with Prepare2DGraphics above; the Dot branch returns before either call.
            glControl.End2DGraphics();
        }

        private void MakeSelectDisplayList()
        {
            // The list holds positions only, with no colour, because it is used only for picking.
            _SelectDisplayList = GL.GenLists(1);
            GL.NewList(_SelectDisplayList, ListMode.Compile);
            GL.Begin(PrimitiveType.Points);
            foreach (T3DVector iter in _Points.CoordsList)
                GL.Vertex3(glControl.WorldToVector3(iter));
            GL.End();
            GL.EndList();
            EVOpenGLControl.CheckError("after MakeSelectDisplayList");
        }

        private void PrepareArrays()
        {
            try
            {
                // The arrays are sized for the full valid-triangle count, with three unshared
                // vertices per triangle; numTriangles is then reused as the write position for
                // kept triangles.
                int numTriangles = _Points.Delaunay.NumValidTri;
                _Triangles = new ObjTriangle[numTriangles];
                _Vertices = new ObjColor4Vertex[numTriangles * 3];

                numTriangles = 0;
                int k = 0;
                foreach (BaseTriangle iter in _Points.Delaunay.Triangles)
                {
                    if (!iter.IsValid() || !iter.IsVisible())
                        continue;
                    // start records where this triangle's vertices begin, so a rejected triangle
                    // can be rolled back.
                    int start = k;
                    for (int i = 0; i < 3; i++)
                    {
                        // GetV takes corner numbers starting at 1, hence i + 1. A corner without a
                        // T3DVectorColor payload defaults to black.
                        var p = _Points.Delaunay.GetWorldPoint(iter.GetV(i + 1));
                        Color c = Color.Black;
                        Tagged3DVectorPayload payload = p as Tagged3DVectorPayload;
                        if (payload != null)
                        {
                            T3DVectorColor col = payload._Payload as T3DVectorColor;
                            if (col != null) c = col.Colour;
                        }
                        // A corner with Color.Empty is skipped without advancing k, and the
                        // triangle is then dropped below.
                        if (c == Color.Empty) continue;
                        // Alpha is fixed at 255, so buffer-drawn vertices are opaque.
                        _Vertices[k] = new ObjColor4Vertex { Vertex = glControl.WorldToVector3(p), Color = new Byte4(c, 255)};
                        k++;
                    }
                    // Example: if the first triangle is kept at vertices 0..2 and the second has
                    // one empty corner, only vertices 3 and 4 are written, k is reset to 3, and
                    // the next kept triangle overwrites 3..5 and becomes triangle (3, 4, 5).
                    if (k - start < 3) { k = start; continue; }
                    _Triangles[numTriangles] = new ObjTriangle(k - 3, k - 2, k - 1);
                    numTriangles++;
                }

                // Upload happens only when no buffer exists yet; the full array lengths are sent,
                // sized with Marshal.SizeOf of the element structs.
                if (_VerticesBufferId == 0)
                {
                    GL.GenBuffers(1, out _VerticesBufferId);
                    GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(_Vertices.Length * Marshal.SizeOf(typeof(ObjColor4Vertex))), _Vertices, BufferUsageHint.StaticDraw);
                }
                if (_TrianglesBufferId == 0)
                {
                    GL.GenBuffers(1, out _TrianglesBufferId);
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
                    GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Triangles.Length * Marshal.SizeOf(typeof(ObjTriangle))), _Triangles, BufferUsageHint.StaticDraw);
                }
            }
            catch
            {
                // Any exception deletes the buffers created so far and zeroes their ids, so
                // drawing falls back to the display list instead of a half-built buffer.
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

        private void DrawSurface()
        {
            // Blending uses source alpha, so alpha values set with Color4 in the display-list path
            // take effect; blending is disabled again after drawing.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha);
            if (!DrawByBuffer())
            {
                // The display list is compiled once, on the first fallback draw, and reused on
                // later draws.
                if (_DisplayList == -1)
                    MakeDisplayList();
                GL.CallList(_DisplayList);
            }
            GL.Disable(EnableCap.Blend);
        }

        private bool DrawByBuffer()
        {
            // Both buffers must exist; otherwise the caller falls back to the display list.
            if (_VerticesBufferId == 0 || _TrianglesBufferId == 0)
                return false;
            GL.Color3(glControl.GetColor(Color.Red));
            // Pushing the client vertex-array state lets PopClientAttrib undo the array enables
            // made by InterleavedArrays.
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            // C4ubV3f reads four colour bytes and then three floats per vertex, with the struct
            // size as stride, so ObjColor4Vertex must keep that layout; the per-vertex colours
            // supply the surface colour.
            GL.InterleavedArrays(InterleavedArrayFormat.C4ubV3f, Marshal.SizeOf(typeof(ObjColor4Vertex)), IntPtr.Zero);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            // Indices are read as unsigned ints, three per ObjTriangle, across the whole
            // _Triangles array.
            GL.DrawElements(PrimitiveType.Triangles, _Triangles.Length * 3, DrawElementsType.UnsignedInt, IntPtr.Zero);
            GL.PopClientAttrib();
            return true;
        }

        private void MakeDisplayList()
        {
            _DisplayList = GL.GenLists(1);
            GL.NewList(_DisplayList, ListMode.Compile);
            Console.WriteLine($@"Make display list {_DisplayList}");
            GL.Begin(PrimitiveType.Triangles);

            // Only valid, visible DelTriangle entries are drawn; a triangle with a negative vertex
            // index is skipped below.
            foreach (DelTriangle iter in _Points.Delaunay.Triangles.OfType<DelTriangle>().Where(x => x.IsValid() && x.IsVisible()))
            {
                var corners = new T3DVector[3];
                var colours = new Color[3];
                int n = 0;
                for (int i = 1; i < 4; i++)
                {
                    // Corner numbers run from 1 to 3; a negative index is left out of corners, and
                    // the triangle is then dropped below.
                    if (iter.GetV(i) >= 0)
                    {
                        var p = _Points.Delaunay.GetWorldPoint(iter.GetV(i));
                        Color c = Color.Black;
                        // The colour comes from a T3DVectorColor payload; other points are black,
                        // and a Color.Empty colour leaves the corner out.
                        T3DVectorPayload payload = p as T3DVectorPayload;
                        if (payload != null)
                        {
                            T3DVectorColor col = payload._Payload as T3DVectorColor;
                            if (col != null) c = col.Colour;
                        }
                        if (c != Color.Empty)
                        {
                            corners[n] = p;
                            colours[n++] = c;
                        }
                    }
                }
                // A triangle with a skipped corner is dropped whole, so the following triangles
                // keep their own corners.
                if (n < 3) continue;
                for (int i = 0; i < 3; i++)
                {
                    GL.Color4(colours[i]);
                    GL.Vertex3(glControl.WorldToVector3(corners[i]));
                }
            }
            GL.End();
            GL.EndList();
        }

        public override void DrawForPicking()
        {
            // Objects on frozen layers add nothing to the pick pass.
            if (!Layer.Frozen)
            {
                if (_SelectDisplayList == -1)
                    MakeSelectDisplayList();
                // The selection name is registered before the list is called, so the points drawn
                // are attributed to this object.
                glControl.AddSelectName(this, null);
                GL.CallList(_SelectDisplayList);
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // The entity colour is set first, following the black-and-white and layer-colour
            // settings, and then DrawEntity draws the surface.
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            DrawEntity(mode);
        }

        public override void ShowSelection()
        {
            foreach (T3DVector iter in _Points.Grips())
                glControl.DrawGrip(iter, Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            GL.Begin(PrimitiveType.Points);
            // Only the grip at gripIndex is shifted by offset; an index outside the grip range
            // shifts none of them.
            for (int i = 0; i < _Points.GripCount(); i++)
            {
                T3DVector p = _Points.GetGrip(i);
                if (i == gripIndex)
                    GL.Vertex3(glControl.WorldToVector3(p + offset));
                else
                    GL.Vertex3(glControl.WorldToVector3(p));
            }
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            GL.Begin(PrimitiveType.Points);
            // Every grip moves by the same offset, which previews a drag of the whole object.
            foreach (T3DVector p in _Points.Grips())
                GL.Vertex3(glControl.WorldToVector3(p + offset));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawRotateOutline(double offset, T3DVector normal, T3DTransform trans)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            GL.Begin(PrimitiveType.Points);
            // Grips are previewed at their positions after trans is applied.
            foreach (T3DVector p in _Points.Grips())
                GL.Vertex3(glControl.WorldToVector3(trans.Transform(p)));
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        // No joins for a coloured point cloud
        public override bool CanJoin(int grip)
        {
            return false;
        }

        public override void FreeGlResources()
        {
            // Each resource is deleted only if it was created; the buffer deletes are wrapped
            // separately, so a failure on one still lets the other run.
            if (_DisplayList != -1)
                GL.DeleteLists(_DisplayList, 1);
            if (_SelectDisplayList != -1)
                GL.DeleteLists(_SelectDisplayList, 1);
            try
            {
                if (_VerticesBufferId != 0)
                    GL.DeleteBuffers(1, ref _VerticesBufferId);
            }
            catch { /* ignore */ }
            try
            {
                if (_TrianglesBufferId != 0)
                    GL.DeleteBuffers(1, ref _TrianglesBufferId);
            }
            catch { /* ignore */ }
        }
    }
}
