/*
 * Renders one triangulated surface in an OpenGL view in one of several display modes: boundary,
 * labelled contours, lit triangles, wireframe, a textured photo mesh, an elevation heatmap, or a
 * burden heatmap coloured by each vertex's distance from nearby blast holes. The constructor
 * decides whether the buffer path is available, then uploads vertex and index buffers and textures
 * once. Each draw method first tries those buffers through DrawTrianglesNew and, when they are
 * missing, falls back to display lists that are compiled on first use. Draw picks a renderer from
 * the surface's hole data and display mode, then adds a dashed selection overlay. Buffer ids,
 * texture names, display-list ids and the cached burden dictionary are kept between calls and are
 * all released by FreeGlResources.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Holds the GL resources for one surface entity. A buffer id of 0 or a display-list id of -1
    /// means that resource does not exist yet, and every draw path checks these values before using
    /// it.
    /// </summary>
    public class SPSurfaceViewObject : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Casts Entity to the surface type; the cast throws for any other entity type, so the
        /// constructor assigns Entity before anything reads this property.
        /// </summary>
        private SPSurfaceClass _Surface => (SPSurfaceClass)Entity;
        /// <summary>
        /// Null whenever the entity is not a textured surface, so each use of the mesh must come
        /// after a type or texture-support check, as in the constructor and DrawImage.
        /// </summary>
        private EVObjectMesh _Mesh => (Entity as SPTexturedSurfaceClass)?.ObjectMesh;
        /// <summary>
        /// Chooses between alpha blending and a 25% polygon stipple for the translucent fills in
        /// DrawBoundary and DrawFilledTriangles.
        /// </summary>
        private readonly bool USE_BLENDING;

        /// <summary>
        /// Set only in the constructor, and only for an OpenGL control whose surface was in
        /// elevation-heatmap mode at that moment; in every other case it stays null and
        /// DrawElevationHeatmap falls back to filled triangles.
        /// </summary>
        private readonly SPSurfaceHeatmap _Heatmap;
        /// <summary>
        /// Burden result for each vertex, keyed by Delaunay vertex index. FillDictionary builds it
        /// on the first burden draw, and later draws reuse it without rebuilding.
        /// </summary>
        private Dictionary<int, DistanceLineToVertexResultVal> _BurdenDistance;

        /// <summary>
        /// Default colours for the three-stop burden scale; the constructor replaces all three with
        /// the surface's own colours when its burden heatmap is on.
        /// </summary>
        private readonly Color _MinBurdenColor = Color.Red;
        private readonly Color _MidBurdenColor = Color.Yellow;
        private readonly Color _MaxBurdenColor = Color.Blue;

        /// <summary>
        /// Order matters here: Entity and Viewer are assigned before _Surface, _Mesh or the GL
        /// control are used, and texture support is decided before any buffer or texture is
        /// created. When the viewer is not an EVOpenGLControl, _SupportsTextures stays false, no
        /// buffers are made, and all triangle drawing goes through display lists.
        /// </summary>
        public SPSurfaceViewObject(SPSurfaceClass surface, IDataView viewer) : base()
        {
            _BackgroundDraw = false;

            Entity = surface;
            Viewer = viewer;

            _Heatmap = null;

            if (viewer is EVOpenGLControl glc)
            {
                var glv = EVOpenGLControl.GetGLVersion();
                // Vertex buffers and texture upload need OpenGL 1.2 or later, and the
                // application-wide legacy switch turns them off whatever the version; for example,
                // a 1.1 context leaves this false.
                _SupportsTextures = glv >= new Version(1, 2) && !AppUtils.UseLegacyGraphicsCalls;

                // PrepareArrays catches its own failures and leaves the buffer ids at 0, so
                // construction carries on and triangle drawing falls back to display lists.
                if (_SupportsTextures)
                    PrepareArrays();

                if (surface.DisplayMode == SPSurfaceDisplayMode.ElevationHeatmap)
                {
                    // The heatmap is tied to the display mode at construction, using the layer's
                    // display alpha; if the surface switches to this mode later, _Heatmap is still
                    // null.
                    _Heatmap = new SPSurfaceHeatmap(glc, surface, (surface.Layer as BaseLayer).DisplayAlpha);
                    _BackgroundDraw = false;
                }
            }

            // PrepareImage must run first because InitialiseTexture binds the texture names that
            // PrepareImage reserves in _ImageTextureId.
            if (_SupportsTextures && _Mesh != null)
            {
                PrepareImage();
                // Sets _MeshImageOk, which DrawImage checks before it uses the textured path.
                InitialiseTexture();
            }

            // Only the colours stored on the surface replace the red, yellow and blue defaults;
            // the readonly fields can be assigned here because this is the constructor.
            if (surface.BurdenHeatmap)
            {
                _MinBurdenColor = surface.BurdenHeatmapMinColor;
                _MidBurdenColor = surface.BurdenHeatmapTypicalColor;
                _MaxBurdenColor = surface.BurdenHeatmapMaxColor;
            }
        }

        /// <summary>
        /// A frozen layer draws nothing into the pick buffer, so its surface cannot be picked.
        /// Otherwise the object is registered as the select name and its triangles are drawn
        /// without colour or texture, using the buffers when they exist or else a position-only
        /// display list built on first use.
        /// </summary>
        public override void DrawForPicking()
        {
            if (!_Surface.Layer.Frozen)
            {
                // Add this object as a resource to the select buffer.
                glControl.AddSelectName(this, null);

                if (!DrawTrianglesNew())
                {
                    if (_SelectDisplayList == -1)
                        MakeSelectDisplayList();
                    GL.CallList(_SelectDisplayList);
                }
            }
        }

        /// <summary>
        /// Sets the entity colour and a solid 1-pixel line, then chooses a renderer. If the surface
        /// has no hole list, the burden heatmap is used only when the burden heatmap is on, the
        /// owner is an SPBlast, this surface is that blast's burden planning surface and the mode
        /// is Rendered. Otherwise the display mode decides. If the surface has a hole list, the
        /// mode is ignored.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            if (_Surface.Holes == null)
            {
                if (_Surface.BurdenHeatmap && _Surface.Owner is SPBlast owner && owner.SurfaceMgr.SurfaceByID(SPSurfaceType.BurdenPlanningSurface) == _Surface && _Surface.DisplayMode == SPSurfaceDisplayMode.Rendered)
                {
                    // Colours by the blast's full hole list, not by holes attached to the surface.
                    DrawFilledColouredTriangles(owner.Holes().OfType<SPHole>());
                }
                else
                {
                    // A display mode not listed here draws nothing.
                    switch (_Surface.DisplayMode)
                    {
                        case SPSurfaceDisplayMode.Boundary:
                            DrawBoundary();
                            break;
                        case SPSurfaceDisplayMode.Contours:
                            DrawContours();
                            break;
                        case SPSurfaceDisplayMode.Rendered:
                            DrawLightedTriangles();
                            break;
                        case SPSurfaceDisplayMode.Triangles:
                            DrawTriangles();
                            break;
                        case SPSurfaceDisplayMode.PhotoRealistic:
                            DrawImage();
                            break;
                        case SPSurfaceDisplayMode.ElevationHeatmap:
                            DrawElevationHeatmap();
                            break;
                    }
                }
            }
            else
            {
                // This branch uses the holes attached to the surface itself, and draws either the
                // burden fill or plain wireframe.
                if (_Surface.ColouredBurden)
                    DrawFilledColouredTriangles(_Surface.Holes);
                else
                    DrawTriangles();
            }

            // The selection highlight is drawn on top of whatever was rendered above, because the
            // ShowSelection override is empty.
            if (_Surface.Selected)
                ShowSelection3D();

            // Reports any GL error raised by the drawing above, labelled with this method's name.
            EVOpenGLControl.CheckError("after SPSurfaceViewObject.Draw");
        }

        /// <summary>
        /// A value of -1 means the list is not compiled. Once compiled it is replayed unchanged, so
        /// it keeps the triangulation as it was when first built.
        /// </summary>
        private int _DisplayList = -1;
        private int _SelectDisplayList = -1;

        /// <summary>
        /// Compiles every valid, visible triangle with one flat normal per triangle, taken from the
        /// first three coefficients of its world plane equation; DrawLightedTriangles relies on
        /// these normals for lighting. Corners with a negative vertex index are skipped.
        /// </summary>
        private void MakeDisplayList()
        {
            _DisplayList = GL.GenLists(1);

            GL.NewList(_DisplayList, ListMode.Compile);
            GL.Begin(PrimitiveType.Triangles);

            var trisDisplayList = ((IEnumerable<BaseTriangle>)_Surface.Delaunay.Triangles)
                .Where(x => x.IsValid() && x.IsVisible());

            double pla = 0, plb = 0, plc = 0, pld = 0;
            foreach (DelTriangle tri in trisDisplayList)
            {
                tri.GetWorldPlaneEq(ref pla, ref plb, ref plc, ref pld);
                GL.Normal3(pla, plb, plc);
                // Render to 3 points of triangle
                for (int spt = 1; spt < 4; spt++)
                {
                    int pi = tri.GetV(spt);
                    if (pi >= 0)
                        GL.Vertex3(glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(pi)));
                }
            }
            GL.End();
            GL.EndList();
        }

        /// <summary>
        /// Same triangle selection as MakeDisplayList but without normals, since the pick pass
        /// draws no lighting.
        /// </summary>
        private void MakeSelectDisplayList()
        {
            _SelectDisplayList = GL.GenLists(1);

            GL.NewList(_SelectDisplayList, ListMode.Compile);
            GL.Begin(PrimitiveType.Triangles);

            var trisSelectDisplayList = ((IEnumerable<BaseTriangle>)_Surface.Delaunay.Triangles)
                .Where(x => x.IsValid() && x.IsVisible());

            foreach (DelTriangle tri in trisSelectDisplayList)
            {
                // Render to 3 points of triangle
                for (int spt = 1; spt < 4; spt++)
                {
                    int pi = tri.GetV(spt);
                    if (pi >= 0)
                        GL.Vertex3(glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(pi)));
                }
            }
            GL.End();
            GL.EndList();
        }

        private void SimpleSelectDraw()
        {
            GL.Begin(PrimitiveType.Triangles);

            var trisSimpleSelect = ((IEnumerable<BaseTriangle>)_Surface.Delaunay.Triangles)
                .Where(x => x.IsValid() && x.IsVisible());

            foreach (DelTriangle tri in trisSimpleSelect)
            {
                // Render to 3 points of triangle
                for (int spt = 1; spt < 4; spt++)
                {
                    int pi = tri.GetV(spt);
                    if (pi >= 0)
                        GL.Vertex3(glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(pi)));
                }
            }
            GL.End();
        }

        private Color GetColorInRange(double val, double minVal, double maxVal, Color minColor, Color maxColor)
        {
            if (val <= minVal)
                return minColor;

            if (val >= maxVal)
                return maxColor;

            int red = minColor.R + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.R - minColor.R) / (maxVal - minVal)));
            int green = minColor.G + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.G - minColor.G) / (maxVal - minVal)));
            int blue = minColor.B + Convert.ToInt16(Math.Round((val - minVal) * (maxColor.B - minColor.B) / (maxVal - minVal)));

            return Color.FromArgb(red, green, blue);
        }

        private double ConvertAngle(double angle)
        {
            if (Math.Abs(angle) <= Math.PI / 2)
                return -angle;

            if (angle > 0)
                return Math.PI - angle;

            return -(Math.PI + angle);
        }

        /// <summary>
        /// Recalculates the default contours on every draw, then draws each contour line as a line
        /// strip in the entity colour. Labels are added when the layer shows labels.
        /// </summary>
        private void DrawContours()
        {
            _Surface.Delaunay.CalcDefaultContours(false);

            var contLevel = _Surface.Delaunay.GetDefaultContours();
            foreach (var cl in contLevel)
            {
                foreach (var v in cl._Lines)
                {
                    GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                    GL.Begin(PrimitiveType.LineStrip);

                    foreach (var pt in v.Line)
                        GL.Vertex3(glControl.WorldToVector3(pt));

                    GL.End();

                    if (_Surface.Layer.ShowLabels)
                    {
                        var plWork = new EVPolyline(false, v.Line);

                        // Screen length in pixels equals world length times pixels per metre; for
                        // example, a 20 m line at 10 px/m is 200 px.
                        double pixelDist = glControl.PixelsPerMetre();

                        double pxlen = plWork.LineLength();
                        double len = pxlen * pixelDist;

                        Color useClr = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));

                        // Lines shorter than 100 px get no label. Lines of 100 to 399 px get one
                        // whole-number label at their midpoint. Longer lines get one-decimal
                        // labels every 400 px, starting 100 px in; for example, a 1000 px line is
                        // tried at 100, 500, 900 px and onward.
                        if (len >= 100)
                        {
                            if (len < 400)
                            {
                                double dist = 0;
                                T3DVector pt = plWork.MidPoint(out dist);
                                // The contour level is converted to the display length unit before
                                // it is formatted.
                                glControl.DrawStringCentred(QuateLio.UnitsMgr.Convert(cl.Level, QuateLio.UnitType.Length).ToString("f0"), pt.X, pt.Y, pt.Z, glControl.GetColor(useClr), glControl.BackColor);
                            }
                            else
                            {
                                double dist = 100;
                                T3DVector pt;
                                do
                                {
                                    double foundDist = 0;
                                    // dist is in pixels; dividing it by pixels per metre gives the
                                    // world distance along the line. The loop ends only when
                                    // FindPointAlong returns null.
                                    pt = plWork.FindPointAlong(dist / pixelDist, out foundDist);

                                    if (pt != null)
                                        glControl.DrawStringCentred(QuateLio.UnitsMgr.Convert(cl.Level, QuateLio.UnitType.Length).ToString("f1"), pt.X, pt.Y, pt.Z, glControl.GetColor(useClr), glControl.BackColor);

                                    dist += 400;
                                } while (pt != null);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Draws the boundary points twice: first as a translucent filled polygon, then as an
        /// outline. A positive polygon offset pushes the fill back and a negative one pulls the
        /// outline forward, so the outline stays visible over the fill and over geometry in the
        /// same plane.
        /// </summary>
        private void DrawBoundary()
        {
            List<T3DVector> bpt;

            if (USE_BLENDING)
            {
                Color clr = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));
                // An alpha of 32 out of 255 gives the fill about 12.5% opacity.
                Color alphaClr = Color.FromArgb(32, clr);

                GL.Color4(alphaClr);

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

            bpt = _Surface.Delaunay.GetBoundaryPoints();

            // Each point is shifted by the control's origin so it lands in the same frame as the
            // rest of the view's geometry.
            foreach (var pt in bpt)
                GL.Vertex3(pt.X - glControl.Origin.X, pt.Y - glControl.Origin.Y, pt.Z - glControl.Origin.Z);

            GL.End();

            GL.Disable(EnableCap.PolygonOffsetFill);

            if (USE_BLENDING)
                GL.Disable(EnableCap.Blend);
            else
                GL.Disable(EnableCap.PolygonStipple);

            // Outline pass: the same polygon is drawn again as edges only.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable(EnableCap.PolygonOffsetLine);
            GL.PolygonOffset(-1.0f, -1.0f);

            GL.Begin(PrimitiveType.Polygon);

            foreach (var pt in bpt)
                GL.Vertex3(pt.X - glControl.Origin.X, pt.Y - glControl.Origin.Y, pt.Z - glControl.Origin.Z);

            GL.End();

            GL.Disable(EnableCap.PolygonOffsetLine);

            // Leaves polygon mode at Fill, as the other draw paths also do on exit.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }

        /// <summary>
        /// Falls back to translucent filled triangles when no heatmap was created at construction.
        /// </summary>
        private void DrawElevationHeatmap()
        {
            if (_Heatmap == null)
            {
                DrawFilledTriangles();
                return;
            }

            _Heatmap.Draw();
        }

        private void DrawColouredTriangles()
        {
            Dictionary<int, DistanceLineToVertexResultVal> burdenDistance = new Dictionary<int, DistanceLineToVertexResultVal>();
            foreach (SPHole hd in _Surface.Holes)
            {
                double minBurden = hd.GetDesignData().MinBurden;
                double maxBurden = hd.GetDesignData().MaxBurden;
                double nomBurden = hd.GetDesignData().Burden;
                List<DistanceLineToVertexResultVal> ldl;

                if (_Surface.SurfaceID == SPSurfaceType.BurdenPlanningSurface && hd.DistToFaceIsCalced)
                {
                    SPBlast blastDbBlock = _Surface.Owner as SPBlast;
                    if (blastDbBlock != null && blastDbBlock.BurdenDistanceCalc.DistLineToVertex.ContainsKey(hd.Guid))
                        ldl = blastDbBlock.BurdenDistanceCalc.DistLineToVertex[hd.Guid];
                    else
                    {
                        double dbNodeSearch = (_Surface.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch;
                        double searchDist = (hd.GetDesignData().MaxBurden * dbNodeSearch);
                        _Surface.Delaunay.DistanceFromLineToVertex(hd.Coords, hd.ToePt, searchDist, out ldl);
                    }
                }
                else
                {
                    double dbNodeSearch = (_Surface.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch;
                    double searchDist = (hd.GetDesignData().MaxBurden * dbNodeSearch);
                    _Surface.Delaunay.DistanceFromLineToVertex(hd.Coords, hd.ToePt, searchDist, out ldl);
                }

                if (ldl != null)
                {
                    foreach (DistanceLineToVertexResultVal dlvrv in ldl)
                    {
                        dlvrv.MinBurden = minBurden;
                        dlvrv.MaxBurden = maxBurden;
                        dlvrv.NomBurden = nomBurden;

                        if (burdenDistance.ContainsKey(dlvrv.VertexIndex))
                        {
                            DistanceLineToVertexResultVal dlvrvPrev = burdenDistance[dlvrv.VertexIndex];
                            if ((dlvrv.PerpDist / dlvrv.MaxBurden) < (dlvrvPrev.PerpDist / dlvrvPrev.MaxBurden))
                                burdenDistance[dlvrv.VertexIndex] = dlvrv;
                        }
                        else
                            burdenDistance.Add(dlvrv.VertexIndex, dlvrv);
                    }
                }
            }

            GL.Begin(PrimitiveType.Lines);
            for (int ti = 0; ti < _Surface.Delaunay.Triangles.Count; ti++)
            {
                DelTriangle tri = (DelTriangle)_Surface.Delaunay.Triangles[ti];
                for (int spt = 1; spt < 4; spt++)
                {
                    if (tri.GetE(spt) > ti)
                    {
                        if (tri.GetV(spt) >= 0 && tri.GetV(spt % 3 + 1) >= 0)
                        {

                            int pi = tri.GetV(spt);
                            T3DVector pt = _Surface.Delaunay.GetWorldPoint(pi);

                            DistanceLineToVertexResultVal dlvrv;
                            if (burdenDistance.ContainsKey(pi))
                            {
                                dlvrv = burdenDistance[pi];
                                GL.Color3(GetColorInRange(dlvrv.PerpDist, dlvrv.MinBurden, dlvrv.MaxBurden, Color.Red, Color.Blue));
                            }
                            else
                                GL.Color3(Color.Blue);

                            GL.Vertex3(pt.X - glControl.Origin.X, pt.Y - glControl.Origin.Y, pt.Z - glControl.Origin.Z);

                            pi = tri.GetV(spt % 3 + 1);
                            pt = _Surface.Delaunay.GetWorldPoint(pi);

                            if (burdenDistance.ContainsKey(pi))
                            {
                                dlvrv = burdenDistance[tri.GetV(spt % 3 + 1)];
                                GL.Color3(GetColorInRange(dlvrv.PerpDist, dlvrv.MinBurden, dlvrv.MaxBurden, Color.Red, Color.Blue));
                            }
                            else
                                GL.Color3(Color.Blue);

                            GL.Vertex3(pt.X - glControl.Origin.X, pt.Y - glControl.Origin.Y, pt.Z - glControl.Origin.Z);
                        }
                    }
                }
            }
            GL.End();
        }

        /// <summary>
        /// Builds _BurdenDistance. For each hole it finds the surface vertices near the line from
        /// Coords to ToePt, with their perpendicular distances, and writes the hole's minimum,
        /// maximum and nominal burden onto each result. For each vertex it keeps a single result.
        /// </summary>
        private void FillDictionary(IEnumerable<SPHole> holes)
        {
            _BurdenDistance = new Dictionary<int, DistanceLineToVertexResultVal>();
            foreach (SPHole hd in holes)
            {
                double minBurden = hd.GetDesignData().MinBurden;
                double maxBurden = hd.GetDesignData().MaxBurden;
                double nomBurden = hd.GetDesignData().Burden;
                List<DistanceLineToVertexResultVal> ldl;

                // On the blast's burden planning surface, the distances come from the blast's
                // burden distance calculator; on any other surface they are searched directly on
                // this triangulation.
                if (_Surface.SurfaceID == SPSurfaceType.BurdenPlanningSurface && _Surface.Owner is SPBlast bl)
                {
                    ldl = bl.BurdenDistanceCalc.GetDistanceFromLineToVertex(hd);
                }
                else
                {
                    // Search radius is the hole's maximum burden times the profile search factor,
                    // taken from the owning blast, else from the current context blast, else from
                    // the default; for example, 4 × 1.5 gives 6.
                    double dbNodeSearch = (_Surface.Owner as SPBlast)?.UserSettings.ProfileSearch ?? (BlastContext.Context as SPBlast)?.UserSettings.ProfileSearch ?? SPUserSettings.DEF_ProfileSearch;
                    double searchDist = (hd.GetDesignData().MaxBurden * dbNodeSearch);
                    _Surface.Delaunay.DistanceFromLineToVertex(hd.Coords, hd.ToePt, searchDist, out ldl);
                }

                // A null result list means this hole adds nothing.
                if (ldl != null)
                {
                    foreach (DistanceLineToVertexResultVal dlvrv in ldl)
                    {
                        dlvrv.MinBurden = minBurden;
                        dlvrv.MaxBurden = maxBurden;
                        dlvrv.NomBurden = nomBurden;

                        if (_BurdenDistance.ContainsKey(dlvrv.VertexIndex))
                        {
                            DistanceLineToVertexResultVal dlvrvPrev = _BurdenDistance[dlvrv.VertexIndex];
                            // Distances are compared relative to each hole's own maximum burden,
                            // so the hole the vertex is proportionally closest to wins. For
                            // example, 3 against a maximum of 4 (0.75) loses to 4 against a
                            // maximum of 8 (0.5).
                            if ((dlvrv.PerpDist / dlvrv.MaxBurden) < (dlvrvPrev.PerpDist / dlvrvPrev.MaxBurden))
                                _BurdenDistance[dlvrv.VertexIndex] = dlvrv;
                        }
                        else
                            _BurdenDistance.Add(dlvrv.VertexIndex, dlvrv);
                    }
                }
            }
        }

        /// <summary>
        /// Draws every valid, visible triangle filled and blended, giving each corner its burden
        /// colour so GL blends colours across each face. The alpha comes from the layer's opacity.
        /// </summary>
        private void DrawFilledColouredTriangles(IEnumerable<SPHole> holes)
        {
            int layerAlpha = (_Surface.Layer as BaseLayer).OpacityAlpha;

            Color clr = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));
            Color alphaClr = Color.FromArgb(32, clr);

            GL.Color4(alphaClr);

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            // The dictionary is built only on the first call; while it is cached, holes passed on
            // later calls are not read.
            if (_BurdenDistance == null)
                FillDictionary(holes);

            // The scale runs through the min, mid and max burden colours. Vertices with no burden
            // result use the max-burden colour.
            ColorScale clrScl = new ColorScale(_MinBurdenColor, _MidBurdenColor, _MaxBurdenColor);
            Color clr2 = Color.FromArgb(layerAlpha, _MaxBurdenColor);

            GL.Color4(clr2);
            Color prevClr = clr2;

            GL.Begin(PrimitiveType.Triangles);

            var trisBurden = _Surface.Delaunay.Triangles.OfType<DelTriangle>()
                .Where(x => x.IsValid() && x.IsVisible());

            foreach (var tri in trisBurden)
            {
                // Render to 3 points of triangle
                for (int spt = 1; spt < 4; spt++)
                {
                    int ptIndex = tri.GetV(spt);
                    T3DVector pt = _Surface.Delaunay.GetWorldPoint(ptIndex);

                    if (_BurdenDistance.ContainsKey(ptIndex))
                    {
                        DistanceLineToVertexResultVal dlvrv = _BurdenDistance[ptIndex];
                        // Passes the vertex's perpendicular distance, with the hole's minimum,
                        // nominal and maximum burden, to the three-colour scale.
                        Color useClr = clrScl.ClippedColorInRange(dlvrv.PerpDist, dlvrv.MinBurden, dlvrv.NomBurden, dlvrv.MaxBurden);

                        // The colour is sent to GL only when it differs from the previous corner,
                        // which saves calls when neighbouring corners share a colour.
                        if (prevClr.ToArgb() != useClr.ToArgb())
                        {
                            GL.Color4(Color.FromArgb(layerAlpha, useClr));
                            prevClr = useClr;
                        }
                    }
                    else
                    {
                        Color useClr = _MaxBurdenColor;
                        if (prevClr.ToArgb() != useClr.ToArgb())
                        {
                            GL.Color4(Color.FromArgb(layerAlpha, useClr));
                            prevClr = useClr;
                        }

                    }

                    GL.Vertex3(glControl.WorldToVector3(pt));
                }
            }
            GL.End();

            // Blending is switched off again; polygon mode stays at Fill.
            GL.Disable(EnableCap.Blend);
        }

        public override void ShowSelection()
        {
        }

        /// <summary>
        /// Draws the selection overlay with dashed lines. Triangles and ElevationHeatmap modes get
        /// a translucent filled overlay; the other listed modes get the boundary. Solid lines are
        /// restored at the end for later drawing.
        /// </summary>
        private void ShowSelection3D()
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);

            switch (_Surface.DisplayMode)
            {
                case SPSurfaceDisplayMode.Boundary:
                    DrawBoundary();
                    break;
                case SPSurfaceDisplayMode.Contours:
                    DrawBoundary();
                    break;
                case SPSurfaceDisplayMode.Rendered:
                    DrawBoundary();
                    break;
                case SPSurfaceDisplayMode.Triangles:
                    DrawFilledTriangles();
                    break;
                case SPSurfaceDisplayMode.PhotoRealistic:
                    DrawBoundary();
                    break;
                case SPSurfaceDisplayMode.ElevationHeatmap:
                    DrawFilledTriangles();
                    break;
            }

            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
        }

        public override void DrawDragOutline(T3DVector offset)
        {
        }

        /// <summary>
        /// Extents are taken directly from the triangulation.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            _Surface.Delaunay.GetExtents(rect);
        }

        /// <summary>
        /// Surfaces offer no join grips; this always returns false and leaves coords unchanged.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            return false;
        }

        public override bool CanJoin(int grip)
        {
            return false;
        }

        /// <summary>
        /// Wireframe: polygon mode Line makes the same triangle geometry render as edges, and Fill
        /// is restored afterwards.
        /// </summary>
        private void DrawTriangles()
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            if (!DrawTrianglesNew())
            {
                if (_DisplayList == -1)
                    MakeDisplayList();

                GL.CallList(_DisplayList);
            }

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }

        /// <summary>
        /// Translucent fill used by the selection overlay and the heatmap fallback: either alpha-32
        /// blending or a 25% stipple, switched off again after drawing.
        /// </summary>
        private void DrawFilledTriangles()
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));

            if (USE_BLENDING)
            {
                Color clr = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));
                Color alphaClr = Color.FromArgb(32, clr);

                GL.Color4(alphaClr);

                GL.Enable(EnableCap.Blend);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            }
            else
            {
                GL.Enable(EnableCap.PolygonStipple);
                GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
            }

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            if (!DrawTrianglesNew())
            {
                if (_DisplayList == -1)
                    MakeDisplayList();

                GL.CallList(_DisplayList);
            }

            if (USE_BLENDING)
                GL.Disable(EnableCap.Blend);
            else
                GL.Disable(EnableCap.PolygonStipple);
        }

        /// <summary>
        /// Textures are drawn only when they are supported, the entity is a textured surface, the
        /// mesh has valid images and every image uploaded. The type check comes before any access
        /// to _Mesh, so a plain surface never reads a null mesh. In every other case lit triangles
        /// are drawn.
        /// </summary>
        private void DrawImage()
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));

            if (_SupportsTextures && _Surface is SPTexturedSurfaceClass && _Mesh.ValidImageCount > 0 && _MeshImageOk)
                DrawTexture();
            else
                DrawLightedTriangles();
        }

        /// <summary>
        /// An id of 0 means no buffer. PrepareArrays and PrepareImage create a buffer only while
        /// its id is still 0.
        /// </summary>
        private int _VerticesBufferId = 0;
        private int _TrianglesBufferId = 0;
        private int _MeshVerticesBufferId = 0;
        private int _MeshTrianglesBufferId = 0;
        private int _MeshQuadsBufferId = 0;
        /// <summary>
        /// One texture name per mesh image, in the same order as _Mesh.TextureImages and
        /// _Mesh.TextureOffsets.
        /// </summary>
        private int[] _ImageTextureId = null;
        private readonly bool _SupportsTextures;
        /// <summary>
        /// False until InitialiseTexture runs, and false afterwards if any image failed to upload.
        /// </summary>
        private bool _MeshImageOk = false;

        /// <summary>
        /// CPU copies of the surface triangles for the buffer path; each triangle owns three
        /// vertices that it shares with no other triangle.
        /// </summary>
        private ObjSimpleVertex[] _Vertices = null;
        private ObjTriangle[] _Triangles = null;

        /// <summary>
        /// Draws all prepared triangles from the vertex and index buffers and returns true. It
        /// returns false without drawing when either buffer is missing, there are no triangles, or
        /// legacy graphics are on, so callers know to use display lists. The id checks come first,
        /// so _Triangles is not read when no buffers exist.
        /// </summary>
        private bool DrawTrianglesNew()
        {
            if (_VerticesBufferId == 0 || _TrianglesBufferId == 0 || _Triangles.Length == 0 || AppUtils.UseLegacyGraphicsCalls)
                return false;

            // Client vertex-array state is saved and restored around the draw, so later drawing is
            // not affected by the arrays enabled here.
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
            // Each vertex holds three floats of normal followed by three floats of position, with
            // the stride taken from the struct size.
            GL.InterleavedArrays(InterleavedArrayFormat.N3fV3f, System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjSimpleVertex)), IntPtr.Zero);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
            // Three unsigned-int indices per triangle; for example, 500 triangles draw 1500
            // indices.
            GL.DrawElements(PrimitiveType.Triangles, _Triangles.Length * 3, DrawElementsType.UnsignedInt, IntPtr.Zero);
            GL.PopClientAttrib();

            return true;
        }

        /// <summary>
        /// Flat-shades the triangles with one light placed from a point above and to the right of
        /// the eye, offset by the eye distance along each axis, so it follows the camera. The
        /// entity colour is used for both the diffuse and ambient light. Two-sided lighting lights
        /// back faces as well.
        /// </summary>
        private void DrawLightedTriangles()
        {
            // lighting stuff
            Vector3 eyeup = new Vector3(glControl.Viewport.EyeUpVector);
            eyeup.Normalize();

            // The right vector is the cross product of the eye line and the up vector.
            Vector3 eyeright = Vector3.Cross(glControl.Viewport.EyeLine, glControl.Viewport.EyeUpVector);
            eyeright.Normalize();

            Vector3 light = Vector3.Add(Vector3.Add(new Vector3(glControl.Viewport.EyePoint), Vector3.Multiply(eyeup, (float)glControl.Viewport.EyeDistance)), Vector3.Multiply(eyeright, (float)glControl.Viewport.EyeDistance));
            // lighting stuff
            GL.Enable(EnableCap.Lighting);
            var globalAmbientColor = new float[] { 0.2f, 0.2f, 0.2f, 1f };
            GL.LightModel(LightModelParameter.LightModelAmbient, globalAmbientColor);
            GL.LightModel(LightModelParameter.LightModelLocalViewer, 0);
            GL.LightModel(LightModelParameter.LightModelTwoSide, 1);

            Color clr = glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor));

            GL.Enable(EnableCap.Light0);
            GL.Light(LightName.Light0, LightParameter.Position, new Vector4(light));
            GL.Light(LightName.Light0, LightParameter.Diffuse, clr);
            GL.Light(LightName.Light0, LightParameter.Ambient, clr);

            // Layer opacity sets the look. Below 20 the triangles are wireframe. From 20 to 39, 40
            // to 59 and 60 to 79 they are filled with a 25%, 50% and 75% stipple. At 80 and above
            // they are solid. For example, opacity 45 gives filled triangles with the 50% stipple.
            bool alpha = ((_Surface.Layer as BaseLayer).Opacity >= 20 && (_Surface.Layer as BaseLayer).Opacity < 80);
            bool filled = ((_Surface.Layer as BaseLayer).Opacity >= 20);
            
            if(filled)
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            else
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            if (alpha)
            {
                GL.Enable(EnableCap.PolygonStipple);

                if ((_Surface.Layer as BaseLayer).Opacity < 40)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
                else if ((_Surface.Layer as BaseLayer).Opacity < 60)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple50);
                else if ((_Surface.Layer as BaseLayer).Opacity < 80)
                    GL.PolygonStipple(OpenGLPolygonStipple.Stipple75);
            }

            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));

            if (!DrawTrianglesNew())
            {
                if (_DisplayList == -1)
                    MakeDisplayList();

                GL.CallList(_DisplayList);
            }

            // Lighting is switched off again so later unlit drawing keeps its flat colours.
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.Light0);

            if(alpha)
                GL.Disable(EnableCap.PolygonStipple);
        }

        /// <summary>
        /// Draws the textured mesh from its own buffers, moved by the surface's manual translation
        /// and rotation, with one DrawElements call per texture. A white current colour lets the
        /// default modulate mode show images in their own colours; when there are no images, the
        /// entity colour is used.
        /// </summary>
        public void DrawTexture()
        {
            if (_Mesh.TextureImages.Count == 0)
                GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            else
                GL.Color3(Color.White);

            GL.Enable(EnableCap.Texture2D);
            GL.PushClientAttrib(ClientAttribMask.ClientVertexArrayBit);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.BindBuffer(BufferTarget.ArrayBuffer, _MeshVerticesBufferId);
            GL.InterleavedArrays(InterleavedArrayFormat.T2fN3fV3f, System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjVertex)), IntPtr.Zero);
            GL.BindBuffer(BufferTarget.ElementArrayBuffer, _MeshTrianglesBufferId);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.Translate(glControl.WorldToVector3((_Surface as SPTexturedSurfaceClass).ManualTranslate));
            // ManualAngle is in radians and is applied as a negative rotation about Z in degrees;
            // for example, π/2 becomes −90°.
            GL.Rotate(-(_Surface as SPTexturedSurfaceClass).ManualAngle * 180.0d / Math.PI, Vector3d.UnitZ);

            for (int i = 0; i < _Mesh.TextureOffsets.Count; i++)
            {
                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[i]);
                // Triangles are grouped by texture: TextureOffsets[i] is the first triangle of
                // group i, and the next offset ends it, or the triangle total for the last group.
                // For example, offsets 0, 100, 250 with 400 triangles give groups of 100, 150 and
                // 150.
                int tricount = i == _Mesh.TextureOffsets.Count - 1 ? _Mesh.Triangles.Length - _Mesh.TextureOffsets[i] : _Mesh.TextureOffsets[i + 1] - _Mesh.TextureOffsets[i];
                // The last argument is a byte offset into the bound index buffer: the group's
                // first triangle times the triangle struct size.
                GL.DrawElements(PrimitiveType.Triangles, tricount * 3, DrawElementsType.UnsignedInt, _Mesh.TextureOffsets[i] * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjTriangle)));
            }

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();

            GL.PopClientAttrib();
            GL.Disable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Copies every valid, visible Delaunay triangle into the CPU arrays, with each corner
        /// carrying the triangle's plane normal, then uploads both arrays once as static buffers.
        /// The arrays are sized from NumValidTri. Any exception deletes whichever buffer was
        /// already created and resets its id to 0, so DrawTrianglesNew returns false.
        /// </summary>
        private void PrepareArrays()
        {
            double a = 0, b = 0, c = 0, d = 0;
            try
            {
                int count = _Surface.Delaunay.NumValidTri;
                _Triangles = new ObjTriangle[count];
                _Vertices = new ObjSimpleVertex[count * 3];
                count = 0;
                int vertCount = 0;
                foreach (BaseTriangle triObj in _Surface.Delaunay.Triangles)
                {
                    if (triObj.IsValid() && triObj.IsVisible())
                    {
                        var tri = triObj as DelTriangle;
                        tri.GetWorldPlaneEq(ref a, ref b, ref c, ref d);
                        for (int i = 0; i < 3; i++)
                        {
                            _Vertices[vertCount] = new ObjSimpleVertex();
                            _Vertices[vertCount].Vertex = glControl.WorldToVector3(_Surface.Delaunay.GetWorldPoint(tri.GetV(i + 1)));
                            _Vertices[vertCount].Normal = new Vector3((float)(a), (float)(b), (float)(c));
                            vertCount++;
                        }
                        // The indices point at the three vertices just written; for example, the
                        // second triangle gets 3, 4 and 5.
                        _Triangles[count] = new ObjTriangle(vertCount - 3, vertCount - 2, vertCount - 1);
                        count++;
                    }
                }

                if (_VerticesBufferId == 0)
                {
                    GL.GenBuffers(1, out _VerticesBufferId);
                    GL.BindBuffer(BufferTarget.ArrayBuffer, _VerticesBufferId);
                    GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(_Vertices.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjSimpleVertex))), _Vertices, BufferUsageHint.StaticDraw);
                }

                if (_TrianglesBufferId == 0)
                {
                    GL.GenBuffers(1, out _TrianglesBufferId);
                    GL.BindBuffer(BufferTarget.ElementArrayBuffer, _TrianglesBufferId);
                    GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Triangles.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjTriangle))), _Triangles, BufferUsageHint.StaticDraw);
                }
            }
            catch
            {
                if (_VerticesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _VerticesBufferId); _VerticesBufferId = 0;
                }
                if (_TrianglesBufferId != 0)
                {
                    GL.DeleteBuffers(1, ref _TrianglesBufferId); _TrianglesBufferId = 0;
                }
                AppUtils.LogDebug("Failed to PrepareArrays");
            }
        }

        /// <summary>
        /// Uploads the mesh's vertex, triangle and quad arrays into separate buffers, each only
        /// while its id is 0, and reserves one texture name per image. InitialiseTexture loads the
        /// pixels later.
        /// </summary>
        private void PrepareImage()
        {
            if (_MeshVerticesBufferId == 0)
            {
                GL.GenBuffers(1, out _MeshVerticesBufferId);
                GL.BindBuffer(BufferTarget.ArrayBuffer, _MeshVerticesBufferId);
                GL.BufferData(BufferTarget.ArrayBuffer, (IntPtr)(_Mesh.Vertices.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjVertex))), _Mesh.Vertices, BufferUsageHint.StaticDraw);
            }

            if (_MeshTrianglesBufferId == 0)
            {
                GL.GenBuffers(1, out _MeshTrianglesBufferId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, _MeshTrianglesBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Mesh.Triangles.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjTriangle))), _Mesh.Triangles, BufferUsageHint.StaticDraw);
            }

            if (_MeshQuadsBufferId == 0)
            {
                GL.GenBuffers(1, out _MeshQuadsBufferId);
                GL.BindBuffer(BufferTarget.ElementArrayBuffer, _MeshQuadsBufferId);
                GL.BufferData(BufferTarget.ElementArrayBuffer, (IntPtr)(_Mesh.Quads.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(ObjQuad))), _Mesh.Quads, BufferUsageHint.StaticDraw);
            }

            if (_ImageTextureId == null && _Mesh.TextureImages.Count > 0)
            {
                _ImageTextureId = new int[_Mesh.TextureImages.Count];

                GL.GenTextures(_Mesh.TextureImages.Count, _ImageTextureId);
            }
        }

        /// <summary>
        /// Loads each mesh image into its reserved texture name with linear filtering. A missing
        /// image gets a 32×32 swatch in the layer colour, so every texture slot has data. One
        /// failed upload marks the mesh as not drawable with textures, but the remaining images are
        /// still loaded.
        /// </summary>
        private void InitialiseTexture()
        {
            _MeshImageOk = true;
            int width, height;
            for (int i = 0; i < _Mesh.TextureImages.Count; i++)
            {
                Bitmap bm = null;
                var img = _Mesh.TextureImages[i];
                if (img == null)
                {
                    bm = new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    using (var g = Graphics.FromImage(bm))
                        using (var br = new SolidBrush(glControl.GetColor(Entity.Layer)))
                            g.FillRectangle(br, 0, 0, bm.Width, bm.Height);
                }
                else
                {
                    // Without non-power-of-two support, each side is rounded up to a power of two;
                    // in both cases it is capped at the maximum texture size. For example,
                    // 1000×600 becomes 1024×1024, or 512×512 if the maximum is 512.
                    if (glControl.SupportsNonPowerOfTwo)
                    {
                        width = Math.Min(glControl.MaxTextureSize, img.Width);
                        height = Math.Min(glControl.MaxTextureSize, img.Height);
                    }
                    else
                    {
                        width = Math.Min(glControl.MaxTextureSize, MathHelper.NextPowerOfTwo(img.Width));
                        height = Math.Min(glControl.MaxTextureSize, MathHelper.NextPowerOfTwo(img.Height));
                    }
                    bm = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    using (var g = Graphics.FromImage(bm))
                    {
                        g.DrawImage(img, 0, 0, bm.Width, bm.Height);
                    }
                    // Flips the rows vertically, because OpenGL reads texture rows bottom first
                    // while the bitmap starts at the top.
                    bm.RotateFlip(RotateFlipType.Rotate180FlipX);
                }

                GL.BindTexture(TextureTarget.Texture2D, _ImageTextureId[i]);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);

                try
                {
                    // Format32bppArgb stores each pixel's bytes as B, G, R, A in memory, hence the
                    // Bgra source format.
                    BitmapData bmd = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bm.Width, bm.Height, 0,
                        OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmd.Scan0);
                    bm.UnlockBits(bmd);
                }
                catch (OutOfMemoryException)
                {
                    // After a failure DrawImage falls back to lit triangles for this surface.
                    _MeshImageOk = false;
                    AppUtils.LogDebug(string.Format("OutOfMemoryException: Failed to InitialiseTexture {0:d}", i));
                }
                catch (ArgumentException)
                {
                    _MeshImageOk = false;
                    AppUtils.LogDebug(string.Format("ArgumentException: Failed to InitialiseTexture {0:d}", i));
                }

                // Disposes only the temporary bitmap, never the mesh's own image object.
                if ((object)bm != (object)_Mesh.TextureImages[i])
                    bm.Dispose();
            }
        }

        /// <summary>
        /// Releases every buffer, texture, display list and the heatmap's resources. Each release
        /// has its own try, so one that throws does not stop the rest.
        /// </summary>
        public override void FreeGlResources()
        {
            try
            {
                if (_VerticesBufferId != 0)
                    GL.DeleteBuffers(1, ref _VerticesBufferId);
            }
            catch
            {
            }

            try
            {
                if (_TrianglesBufferId != 0)
                    GL.DeleteBuffers(1, ref _TrianglesBufferId);
            }
            catch
            {
            }

            try
            {
                if (_MeshVerticesBufferId != 0)
                    GL.DeleteBuffers(1, ref _MeshVerticesBufferId);
            }
            catch
            {
            }

            try
            {
                if (_MeshTrianglesBufferId != 0)
                    GL.DeleteBuffers(1, ref _MeshTrianglesBufferId);
            }
            catch
            {
            }

            try
            {
                if (_MeshQuadsBufferId != 0)
                    GL.DeleteBuffers(1, ref _MeshQuadsBufferId);
            }
            catch
            {
            }

            try
            {
                if (_ImageTextureId != null && _ImageTextureId.Length > 0)
                    GL.DeleteTextures(_ImageTextureId.Length, _ImageTextureId);
            }
            catch
            {
            }

            try
            {
                if (_DisplayList != -1)
                    GL.DeleteLists(_DisplayList, 1);
            }
            catch
            { }

            try
            {
                if (_SelectDisplayList != -1)
                    GL.DeleteLists(_SelectDisplayList, 1);
            }
            catch
            {
            }

            try
            {
                if (_Heatmap != null)
                    _Heatmap.FreeGlResources();
            }
            catch
            {
            }
        }
    }
}
