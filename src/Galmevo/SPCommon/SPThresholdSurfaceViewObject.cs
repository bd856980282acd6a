/*
 * Shades a triangulated surface by how far each vertex lies from the lines of blast holes, with
 * one colour each for below the lower threshold, between the thresholds and above the upper one,
 * and a faint fill beyond that. The constructor copies the thresholds and colours from the surface
 * and, on a capable OpenGL control, builds vertex and index buffers that picking uses. The
 * per-vertex distances are computed on the first Draw and cached in _BurdenDistance for every
 * later frame. When the surface is selected, Draw adds a stippled, outlined boundary polygon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Galmevo.EVLibrary.Classes;
using Calnoza.Utils;
using OpenTK;
using System.Linq;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Math = System.Math;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    public class SPThresholdSurfaceViewObject : EVBaseViewObject, IViewObject
    {
        #region members
        /// <summary>
        /// With this false, DrawBoundary takes the Stipple25 stipple branch, not the alpha-blended
        /// one.
        /// </summary>
        private readonly bool USE_BLENDING = false;
        /// <summary>
        /// Each triangle gets its own three vertices, none shared, and _Triangles indexes them in
        /// order.
        /// </summary>
        private ObjSimpleVertex[] _Vertices;
        private ObjTriangle[] _Triangles;
        /// <summary>
        /// A buffer id of 0 means no buffer; DrawTrianglesNew then returns false.
        /// </summary>
        private int _VerticesBufferId = 0;
        private int _TrianglesBufferId = 0;

        /// <summary>
        /// These ids and the texture ids are only released in FreeGlResources, each when set.
        /// </summary>
        private int _MeshVerticesBufferId = 0;
        private int _MeshTrianglesBufferId = 0;
        private int _MeshQuadsBufferId = 0;

        private int[] _ImageTextureId = null;
        private bool _SupportsTextures;
        /// <summary>
        /// -1 means no display list has been created yet.
        /// </summary>
        private int _DisplayList = -1;
        private int _SelectDisplayList = -1;
        /// <summary>
        /// These defaults are replaced in the constructor by the surface's own colours.
        /// </summary>
        protected Color _ThresholdUnderColor = Color.Red;
        protected Color _ThresholdWithinColor = Color.Yellow;
        protected Color _ThresholdOverColor = Color.Blue;
        #endregion

        #region Properties

        private SPThresholdSurfaceClass _Surface
        {
            get
            {
                return (SPThresholdSurfaceClass)Entity;
            }
        }
        #endregion

        public SPThresholdSurfaceViewObject(SPThresholdSurfaceClass surface, IDataView viewer)
            : base()
        {
            _BackgroundDraw = false;
            Entity = surface;
            Viewer = viewer;
            // Only an EVOpenGLControl viewer gets buffers; any other viewer leaves the ids at 0,
            // so picking uses the display list.
            EVOpenGLControl glc = viewer as EVOpenGLControl;
            if (glc != null)
            {
                Version ver = EVOpenGLControl.GetGLVersion();
                // Buffers are built only on OpenGL 1.2 or later when legacy graphics calls are
                // off.
                _SupportsTextures = ((ver >= new Version(1, 2)) && !AppUtils.UseLegacyGraphicsCalls);
                if (_SupportsTextures)
                {
                    PrepareArrays();
                }
            }
            // Thresholds and colours are captured once here; later changes on the surface are not
            // seen by this object.
            _UseBestAvailable = surface.UseBestAvailable;
            _LowerThreshold = surface.LowerThreshold;
            _UpperThreshold = surface.UpperThreshold;
            _ThresholdUnderColor = surface.ThresholdUnderColor;
            _ThresholdWithinColor = surface.ThresholdWithinColor;
            _ThresholdOverColor = surface.ThresholdOverColor;
        }

        public override void DrawForPicking()
        {
            if (!_Surface.Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                // DrawTrianglesNew returns false without buffers or triangles; the select display
                // list is then compiled once and replayed on every later pick.
                if (!DrawTrianglesNew())
                {
                    if (_SelectDisplayList == -1)
                    {
                        MakeSelectDisplayList();
                    }
                    GL.CallList(_SelectDisplayList);
                }
            }
        }

        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            // DrawFilledColouredTriangles sets its own colours per vertex, so this layer colour
            // only stays in effect for the selection boundary.
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Invisible);
            DrawFilledColouredTriangles(_Surface.Holes);
            // Selection is drawn here in 3D, which is why ShowSelection is empty.
            if (Entity.Selected)
                ShowSelection3D();
            EVOpenGLControl.CheckError("after SPThresholdSurfaceViewObject.Draw");
        }

        private void MakeSelectDisplayList()
        {
            _SelectDisplayList = GL.GenLists(1);
            GL.NewList(_SelectDisplayList, ListMode.Compile);
            GL.Begin(PrimitiveType.Triangles);
            // GetV is read with indices 1 to 3, and negative indices are skipped; vertex positions
            // are fixed into the list when it is compiled.
            foreach (DelTriangle t in _Surface.Delaunay.Triangles.Where(x => x.IsValid() && x.IsVisible()))
            {
                for (int i = 1; i < 4; i++)
                {
                    int i0 = t.GetV(i);
                    if (i0 >= 0)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(i0)));
                    }
                }
            }
            GL.End();
            GL.EndList();
        }

        /// <summary>
        /// Draws the Delaunay boundary twice: first as a filled, stippled polygon pushed back by a
        /// positive polygon offset, then as an outline pulled forward by a negative offset so the
        /// edges sit in front of the fill. Polygon mode is set back to Fill at the end so later
        /// drawing is not left in wireframe.
        /// </summary>
        private void DrawBoundary()
        {
            List<T3DVector> boundaryPoints;

            if (USE_BLENDING)
            {
                Color c = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));
                Color c1 = Color.FromArgb(32, c);
                GL.Color4(c1);

                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            }
            else
            {
                GL.Enable(EnableCap.PolygonStipple);
                GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
            }

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Enable(EnableCap.PolygonOffsetFill);
            GL.PolygonOffset(1.0f, 1.0f);

            GL.Begin(PrimitiveType.Polygon);
            
            boundaryPoints = _Surface.Delaunay.GetBoundaryPoints();
            foreach (T3DVector p in boundaryPoints)
            {
                GL.Vertex3(p.X - glControl.Origin.X, p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
            }

            GL.End();
            GL.Disable(EnableCap.PolygonOffsetFill);
            if (USE_BLENDING)
            {
                GL.Disable(EnableCap.Blend);
            }
            else
            {
                GL.Disable(EnableCap.PolygonStipple);
            }

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1.0f, -1.0f);
            GL.Begin(PrimitiveType.Polygon);
            foreach (T3DVector p in boundaryPoints)
            {
                GL.Vertex3(p.X - glControl.Origin.X, p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
            }
            GL.End();
            GL.Disable(EnableCap.PolygonOffsetLine);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            
        }

        /// <summary>
        /// Maps a vertex index to the nearest hole distance result for that vertex; stays null
        /// until the first draw fills it.
        /// </summary>
        private Dictionary<int, DistanceLineToVertexResultVal> _BurdenDistance;
        private readonly bool _UseBestAvailable;
        private readonly double _LowerThreshold;
        private readonly double _UpperThreshold;

        /// <summary>
        /// For each hole, gets the distances from its line to the surface vertices within a search
        /// range and keeps, per vertex, the result with the lowest PerpDist / MaxBurden.
        /// Relative-elevation surfaces owned by an SPBlast use the blast's own calculator.
        /// Otherwise the range is MaxBurden times ProfileSearch, e.g. 4 × 1.5 = 6, with
        /// ProfileSearch taken from the owning blast, then the context blast, then the default.
        /// Best available uses the Boretrak polyline when present and otherwise the collar-to-toe
        /// line; without it the design collar and toe are used.
        /// </summary>
        private void FillDictionary(IEnumerable<SPHole> holes)
        {
            List<DistanceLineToVertexResultVal> result = default(List<DistanceLineToVertexResultVal>);
            _BurdenDistance = new Dictionary<int, DistanceLineToVertexResultVal>();
            foreach (var hole in holes)
            {
                double minBurden = hole.GetDesignData().MinBurden;
                double maxBurden = hole.GetDesignData().MaxBurden;
                double nomBurden = hole.GetDesignData().Burden;

                // The pattern match binds blast only when the owner is an SPBlast; a
                // relative-elevation surface with any other owner falls to the search-distance
                // branch.
                if (_Surface.SurfaceID == SPSurfaceType.RelativeElevation && _Surface.Owner is SPBlast blast)
                {
                    result = blast.BurdenDistanceCalc.GetDistanceFromLineToVertex(hole);
                }
                else
                {
                    double profileDistance = (_Surface.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (Galmevo.CommonDesign.BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch;
                    double searchDistance = (hole.GetDesignData().MaxBurden * profileDistance);
                    if (_UseBestAvailable)
                    {
                        if (hole.HasBoretrakData())
                            _Surface.Delaunay.DistanceFromPolylineToVertex(hole.Boretrack.TrakPolyline, searchDistance, ref result);
                        else
                            _Surface.Delaunay.DistanceFromLineToVertex(hole.Coords, hole.ToePt, searchDistance, out result);
                    }
                    else
                    {
                        _Surface.Delaunay.DistanceFromLineToVertex(hole.DesignCoords, hole.DesignToe, searchDistance, out result);
                    }
                }

                // A hole that yields no list adds nothing.
                if (result != null)
                {
                    foreach (var d in result)
                    {
                        // Each result carries its hole's burdens so the ratio test below can
                        // compare results from different holes.
                        d.MinBurden = minBurden;
                        d.MaxBurden = maxBurden;
                        d.NomBurden = nomBurden;
                        if (_BurdenDistance.ContainsKey(d.VertexIndex))
                        {
                            var res = _BurdenDistance[d.VertexIndex];
                            // Ties go to the hole already stored. E.g. 2.0 from a hole with
                            // MaxBurden 4 (ratio 0.5) beats 3.0 from one with MaxBurden 5 (ratio
                            // 0.6).
                            if (d.PerpDist / d.MaxBurden < res.PerpDist / res.MaxBurden)
                                _BurdenDistance[d.VertexIndex] = d;
                        }
                        else
                        {
                            _BurdenDistance.Add(d.VertexIndex, d);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends each vertex of every valid, visible triangle with a colour picked from its raw
        /// PerpDist. With lower 2 and upper 4, a distance of 1.5 is under, 3 is within, 6 is over
        /// (below 2 × 4 = 8), and 9 gets the faint blank fill. Vertices that no hole reached also
        /// get blank. Color4 is issued only when the ARGB value changes from the last one sent.
        /// </summary>
        private void DrawFilledColouredTriangles(IEnumerable<SPHole> holes)
        {
            var layer = Entity.Layer as BaseLayer;
            // The layer's opacity sets the alpha of every threshold colour; blank always uses
            // alpha 16.
            var alpha = layer.OpacityAlpha;
            var blank = Color.FromArgb(16, _ThresholdOverColor);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            // Distances are computed once; later draws reuse the cache.
            if (_BurdenDistance == null)
                FillDictionary(holes);

            // fillcolor tracks the colour last sent to GL, so the first vertex issues Color4 only
            // if it differs from this.
            Color fill = Color.FromArgb(alpha, _ThresholdOverColor);
            GL.Color4(fill);
            Color fillcolor = fill;

            GL.Begin(PrimitiveType.Triangles);
            foreach (DelTriangle t in _Surface.Delaunay.Triangles.OfType<DelTriangle>().Where(x => x.IsValid() && x.IsVisible()))
            {
                for (int i = 1; i < 4; i++)
                {
                    int i0 = t.GetV(i);
                    T3DVector p = _Surface.Delaunay.GetWorldPoint(i0);
                    if (_BurdenDistance.ContainsKey(i0))
                    {
                        var v = _BurdenDistance[i0];

                        Color clr;
                        if (v.PerpDist < _LowerThreshold)
                        {
                            clr = Color.FromArgb(alpha, _ThresholdUnderColor);
                        }
                        else if (v.PerpDist < _UpperThreshold)
                        {
                            clr = Color.FromArgb(alpha, _ThresholdWithinColor);
                        }
                        else if (v.PerpDist < 2.0 * _UpperThreshold)
                        {
                            clr = Color.FromArgb(alpha, _ThresholdOverColor);
                        }
                        else
                        {
                            clr = blank;
                        }
                        if (fillcolor.ToArgb() != clr.ToArgb())
                        {
                            GL.Color4(clr);
                            fillcolor = clr;
                        }
                    }
                    else
                    {
                        Color clr = blank;
                        if (fillcolor.ToArgb() != clr.ToArgb())
                        {
                            GL.Color4(clr);
                            fillcolor = clr;
                        }
                    }
                    GL.Vertex3(glControl.WorldToVector3(p));
                }
            }
            GL.End();
            // Blending is switched off again so it does not carry into later drawing.
            GL.Disable(EnableCap.Blend);
        }

        public override void ShowSelection()
        {
        }

        /// <summary>
        /// The line style is set back to Invisible afterwards, matching the state Draw set before
        /// filling.
        /// </summary>
        private void ShowSelection3D()
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
            DrawBoundary();
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Invisible);
        }

        /// <summary>
        /// This surface draws no stretch or drag outline, and Join and CanJoin below refuse every
        /// snap.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
        }

        public override void DrawDragOutline(T3DVector offset)
        {
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            _Surface.Delaunay.GetExtents(rect);
        }

        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            return false;
        }

        public override bool CanJoin(int grip)
        {
            return false;
        }

        /// <summary>
        /// Draws all prepared triangles from the buffers in one call and returns true, or returns
        /// false when no usable buffers exist. The id tests come first, so _Triangles, null when
        /// PrepareArrays never ran, is not read then. The N3fV3f format reads a normal and then a
        /// position from each ObjSimpleVertex-sized record; the client attribute push and pop
        /// restore the vertex-array state afterwards.
        /// </summary>
        private bool DrawTrianglesNew()
        {
            if (_VerticesBufferId == 0 || _TrianglesBufferId == 0 || _Triangles.Length == 0)
                return false;

            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);

            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            GL.InterleavedArrays(InterleavedArrayFormat.N3fV3f, Marshal.SizeOf(typeof(ObjSimpleVertex)), IntPtr.Zero);

            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            // Three unsigned-int indices per triangle, e.g. 10 triangles draw 30 indices.
            GL.DrawElements(PrimitiveType.Triangles, _Triangles.Length * 3, DrawElementsType.UnsignedInt, IntPtr.Zero);

            GL.PopClientAttrib();

            return true;
        }

        /// <summary>
        /// Copies every valid, visible triangle into _Vertices as three fresh vertices, all
        /// carrying the triangle's plane normal (A, B, C), and records their indices in _Triangles;
        /// the second triangle therefore gets indices 3, 4 and 5. Arrays are sized from
        /// NumValidTri, so more valid, visible triangles than that throws and is caught. Each
        /// buffer is uploaded only when its id is still 0. On any exception both buffers are
        /// deleted and their ids set back to 0, so picking falls back to the display list.
        /// </summary>
        private void PrepareArrays()
        {
            int i0, i1;
            double A = 0, B = 0, C = 0, d = 0;

            try
            {
                i0 = _Surface.Delaunay.NumValidTri;
                _Triangles = new ObjTriangle[i0];
                _Vertices = new ObjSimpleVertex[i0 * 3];
                i0 = 0;
                i1 = 0;
                foreach (BaseTriangle tri in _Surface.Delaunay.Triangles)
                {
                    if (tri.IsValid() && tri.IsVisible())
                    {
                        (tri as DelTriangle).GetWorldPlaneEq(ref A, ref B, ref C, ref d);
                        for (int i = 0; i < 3; i++)
                        {
                            _Vertices[i1] = new ObjSimpleVertex();
                            _Vertices[i1].Vertex = glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(tri.GetV(i + 1)));
                            _Vertices[i1].Normal = new Vector3((float)A, (float)B, (float)C);
                            i1++;
                        }
                        _Triangles[i0] = new ObjTriangle(i1 - 3, i1 - 2, i1 - 1);
                        i0++;
                    }
                }
                if (_VerticesBufferId == 0)
                {
                    //Create vbo for vertices
                    GL.GenBuffers(1, out _VerticesBufferId);
                    GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(_Vertices.Length * Marshal.SizeOf(typeof(ObjSimpleVertex))), _Vertices, BufferUsageHint.StaticDraw);
                }
                //Create ibo for triangles
                if (_TrianglesBufferId == 0)
                {
                    GL.GenBuffers(1, out _TrianglesBufferId);
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
                    GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Triangles.Length * Marshal.SizeOf(typeof(ObjTriangle))), _Triangles, BufferUsageHint.StaticDraw);
                }
            }
            catch
            {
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
        /// Each release is wrapped on its own, so one failing call does not stop the others from
        /// running.
        /// </summary>
        public override void FreeGlResources()
        {
            try { if (_VerticesBufferId != 0) GL.DeleteBuffers(1, ref _VerticesBufferId); } catch { }
            try { if (_TrianglesBufferId != 0) GL.DeleteBuffers(1, ref _TrianglesBufferId); } catch { }

            try { if (_MeshVerticesBufferId != 0) GL.DeleteBuffers(1, ref _MeshVerticesBufferId); } catch { }
            try { if (_MeshTrianglesBufferId != 0) GL.DeleteBuffers(1, ref _MeshTrianglesBufferId); } catch { }
            try { if (_MeshQuadsBufferId != 0) GL.DeleteBuffers(1, ref _MeshQuadsBufferId); } catch { }
            try { if (_ImageTextureId != null && _ImageTextureId.Length > 0) GL.DeleteTextures(_ImageTextureId.Length, _ImageTextureId); } catch { }

            try { if (_DisplayList != -1) { GL.DeleteLists(_DisplayList, 1); } } catch { }
            try { if (_SelectDisplayList != -1) { GL.DeleteLists(_SelectDisplayList, 1); } } catch { }
        }
    }
}
