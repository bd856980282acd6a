/*
 * Draws one polyline entity as points, an open line or a closed polygon using immediate-mode
 * OpenGL, and supports picking, grip editing and snapping for it. Draw is the entry point: in
 * selection mode it replays a cached selection display list, otherwise DrawEntity picks a path by
 * polyline type. Polygons may be filled, either directly when the convex flag is set or through a
 * cached tessellation, and unfilled outlines come from a display list built on first use. Every
 * vertex sent to OpenGL is first shifted by glControl.Origin, and the cached lists and
 * tessellation keep the offsets in force when they were built. Join and CanJoin let other editing
 * code snap to a vertex or to the nearest point on an edge, and FreeGlResources releases the
 * display lists.
 */
using Calnoza.Utils;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;
using PrimitiveType = OpenTK.Graphics.OpenGL.PrimitiveType;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// View object that binds a BasePolyline entity to a viewer and keeps the OpenGL state built
    /// for it: fill tessellation, a drawing display list and a selection display list, each created
    /// lazily and reused on later draws.
    /// </summary>
    public class EVPolylineViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// When true, filled polygons are drawn with alpha blending;
        /// otherwise a polygon stipple pattern is used.
        /// </summary>
        private bool USE_BLENDING = false;

        /// <summary>
        /// Whether the concave-polygon fill has been tessellated yet and whether that worked;
        /// DrawEntity checks it so MakeTessellation runs at most once per object and a failed
        /// attempt disables filling.
        /// </summary>
        private TessellationState _TessellationState;
        /// <summary>
        /// Origin-relative vertices handed to the tessellator; on success it is replaced by the
        /// tessellator's vertex array, which _TessellationIndices indexes.
        /// </summary>
        private Vector3[] _TessellationVertices;
        /// <summary>
        /// Triangle list into _TessellationVertices: each three consecutive entries form one
        /// triangle drawn with the Triangles primitive.
        /// </summary>
        private List<int> _TessellationIndices;

        #region Private properties

        /// <summary>
        /// Typed view of Entity; the cast throws if Entity holds anything other than a
        /// BasePolyline, so every member below depends on the entity set in the constructor.
        /// </summary>
        private BasePolyline _Polyline
        {
            get { return (BasePolyline)this.Entity; }
        }

        #endregion // Private properties

        #region Private fields

        /// <summary>
        /// True if the polygon has a convex shape, in which case it can be
        /// filled directly (see DrawEntity). Otherwise the polygon is
        /// tessellated before it is filled.
        /// </summary>
        private bool _PolygonConvex = true;

        /// <summary>
        /// OpenGL display list id for the outline of a Polyline or unfilled Polygon; -1 means not
        /// yet compiled, and MakeDisplayList is called on the first draw that needs it.
        /// </summary>
        private int _DisplayList = -1;
        /// <summary>
        /// OpenGL display list id used in selection mode; -1 means not yet compiled, and Draw
        /// builds it through MakeSelectDisplayList on first selection pass.
        /// </summary>
        private int _SelectDisplayList = -1;

        #endregion // Private fields

        #region Construction

        /// <summary>
        /// Leaves Entity and Viewer unset, so the object cannot draw until they are assigned
        /// elsewhere.
        /// </summary>
        public EVPolylineViewObj()
        {
        }

        /// <summary>
        /// Convexity is tested once here, only for polygons; other types keep the default true,
        /// which nothing reads for them.
        /// </summary>
        public EVPolylineViewObj(BasePolyline line, IDataView viewer)
        {
            this.Entity = line;
            this.Viewer = viewer;

            if (_Polyline.PolylineType == PolylineClassType.Polygon)
            {
                _PolygonConvex = EVGeometricAlgor.PolygonIsConvex(_Polyline.CoordsList);
            }

        }

        #endregion // Construction

        #region Private functions

        /// <summary>
        /// Builds the triangle fill for a concave polygon. The vertices are converted to float
        /// offsets from glControl.Origin and, if the source ring runs clockwise, stored in reverse
        /// so the tessellator always receives a counter-clockwise ring. With four clockwise points,
        /// source index 0 lands in slot 3 and index 3 in slot 0.
        /// </summary>
        private void MakeTessellation()
        {
            _TessellationVertices = new Vector3[_Polyline.CoordsList.Count];
            if (EVGeometricAlgor.PolygonIsClockwise(_Polyline.CoordsList))
            {
                for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                {
                    _TessellationVertices[_Polyline.CoordsList.Count - i - 1] =
                        new Vector3(
                        (float)(_Polyline.CoordsList[i].X - glControl.Origin.X),
                        (float)(_Polyline.CoordsList[i].Y - glControl.Origin.Y),
                        (float)(_Polyline.CoordsList[i].Z - glControl.Origin.Z));
                }
            }
            else
            {
                for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                {
                    _TessellationVertices[i] =
                        new Vector3(
                        (float)(_Polyline.CoordsList[i].X - glControl.Origin.X),
                        (float)(_Polyline.CoordsList[i].Y - glControl.Origin.Y),
                        (float)(_Polyline.CoordsList[i].Z - glControl.Origin.Z));
                }
            }

            // A failed triangulation sets InvalidTessellation, after which DrawEntity stops trying
            // to fill and draws only the outline display list.
            OpenGLPolygonTessellatorLibTess tes = new OpenGLPolygonTessellatorLibTess();

            if (tes.Triangulate(_TessellationVertices))
            {
                _TessellationState = TessellationState.ValidTessellation;
                _TessellationIndices = tes.Indices;
                _TessellationVertices = tes.Vertices;
            }
            else
            {
                _TessellationState = TessellationState.InvalidTessellation;
            }

            EVOpenGLControl.CheckError("after MakeTessellation");
        }

        /// <summary>
        /// Draws the entity in normal (non-selection) mode according to its type; mode is consulted
        /// only to suppress labels in Overview mode.
        /// </summary>
        protected virtual void DrawEntity(Set<ViewObjectMode> mode)
        {
            switch (_Polyline.PolylineType)
            {
                case PolylineClassType.Points:
                    // Dot style is drawn as 2-pixel GL points in world space; the other styles
                    // switch to 2D screen drawing so each symbol keeps a fixed pixel size. A style
                    // not matched below draws nothing between Prepare2DGraphics and End2DGraphics.
                    if (Layer.PointStyle == BaseLayer.LayerPointStyle.Dot)
                    {
                        GL.PointSize(2);
                        GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Points);
                        foreach (T3DVector crd in _Polyline.CoordsList)
                        {
                            GL.Vertex3(glControl.WorldToVector3(crd));
                        }
                        GL.End();
                    }
                    else
                    {
                        glControl.Prepare2DGraphics();
                        switch (Layer.PointStyle)
                        {
                            case BaseLayer.LayerPointStyle.Cross:
                                foreach (T3DVector crd in _Polyline.CoordsList)
                                {
                                    glControl.DrawStandardCrossRaw(crd);
                                }
                                break;
                            case BaseLayer.LayerPointStyle.Square:
                                foreach (T3DVector crd in _Polyline.CoordsList)
                                {
                                    glControl.DrawStandardSquareRaw(crd);
                                }
                                break;
                            case BaseLayer.LayerPointStyle.Triangle:
                                foreach (T3DVector crd in _Polyline.CoordsList)
                                {
                                    glControl.DrawStandardTriangleRaw(crd);
                                }
                                break;
                        }
                        glControl.End2DGraphics();
                    }
                    break;

                case PolylineClassType.Polygon:
                    // The fill path is taken only when the layer fills polygons and tessellation
                    // has not already failed; otherwise the else branch draws the plain outline
                    // list.
                    if (Layer.InFillPolygons && _TessellationState != TessellationState.InvalidTessellation)
                    {
                        if (USE_BLENDING)
                        {
                            // Alpha 32 out of 255 makes the fill mostly transparent so geometry
                            // behind stays visible.
                            Color layerColor = Color.FromArgb(32, glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                            GL.Color4(layerColor);
                            GL.Enable(EnableCap.Blend);
                            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                        }
                        else
                        {
                            GL.Color3(glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                            GL.Enable(EnableCap.PolygonStipple);
                            GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
                        }

                        // A convex ring can be sent straight to the Polygon primitive; concave
                        // rings need the tessellated triangles because GL_POLYGON only fills
                        // convex shapes correctly.
                        if (_PolygonConvex)
                        {
                            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                            GL.Enable(EnableCap.PolygonOffsetFill);
                            // Positive polygon offset pushes the fill slightly back in depth so
                            // the outline drawn later with a negative offset wins the depth test
                            // instead of z-fighting with it.
                            GL.PolygonOffset(1.0f, 1.0f);
                            GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Polygon);
                            foreach (T3DVector crd in _Polyline.CoordsList)
                            {
                                GL.Vertex3(crd.X - glControl.Origin.X,
                                            crd.Y - glControl.Origin.Y,
                                            crd.Z - glControl.Origin.Z);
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
                        }
                        else
                        {
                            // Tessellation is done lazily here on the first filled draw and
                            // cached; once the state is Valid or Invalid this call is not
                            // repeated.
                            if (_TessellationState == TessellationState.NoTessellation)
                            {
                                MakeTessellation();
                            }

                            if (_TessellationState == TessellationState.ValidTessellation)
                            {
                                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                                GL.Enable(EnableCap.PolygonOffsetFill);
                                GL.PolygonOffset(1.0f, 1.0f);
                                GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Triangles);
                                foreach (int idx in _TessellationIndices)
                                {
                                    GL.Vertex3(_TessellationVertices[idx]);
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
                            }
                        }

                        // Outline pass for a filled polygon, drawn in immediate mode with the
                        // layer line style and weight rather than from the display list; the
                        // negative offset pulls it in front of the fill.
                        GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
                        GL.Enable(EnableCap.PolygonOffsetLine);
                        GL.PolygonOffset(-1.0f, -1.0f);
                        glControl.SetLineStyle(Layer.LineStyle);
                        GL.LineWidth((float)Layer.LineWeight);
                        GL.Color3(glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
                        GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                        foreach (T3DVector crd in _Polyline.CoordsList)
                        {
                            GL.Vertex3(crd.X - glControl.Origin.X,
                                        crd.Y - glControl.Origin.Y,
                                        crd.Z - glControl.Origin.Z);
                        }
                        GL.End();
                        GL.Disable(EnableCap.PolygonOffsetLine);
                        // Line width, line style and polygon mode are restored afterwards so the
                        // next object starts from the defaults the other draw paths assume.
                        GL.LineWidth(1.0f);
                        glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

                        GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    }
                    else
                    {
                        // Unfilled polygons reuse the cached outline list; its vertices were fixed
                        // relative to glControl.Origin when the list was compiled.
                        if (_DisplayList == -1)
                        {
                            MakeDisplayList();
                        }
                        GL.CallList(_DisplayList);
                    }

                    // Labels are skipped in Overview mode, when the text is blank or whitespace,
                    // and when there are no vertices to position them from.
                    if (Layer.ShowLabels &&
                       !String.IsNullOrWhiteSpace(_Polyline.DisplayText) &&
                       !mode.Contains(ViewObjectMode.Overview) &&
                       _Polyline.CoordsList.Count > 0)
                    {
                        // Polygon labels are centred on the centre of mass of the vertices, both
                        // horizontally and vertically.
                        T3DVector pos = EVGeometricAlgor.CentreOfMass(_Polyline.CoordsList);
                        glControl.DrawString(_Polyline.DisplayText, pos,
                                             glControl.GetColor(this.Layer.LayerColor),
                                             null, 0, TextPrinter.Graphics.TextAlignment.Center, TextPrinter.Graphics.TextAlignment.Center);
                    }
                    break;

                case PolylineClassType.Polyline:
                    // Open polylines always draw from the cached display list and are never
                    // filled.
                    if (_DisplayList == -1)
                    {
                        MakeDisplayList();
                    }
                    GL.CallList(_DisplayList);

                    if (Layer.ShowLabels &&
                        !String.IsNullOrWhiteSpace(_Polyline.DisplayText) &&
                        !mode.Contains(ViewObjectMode.Overview) &&
                        _Polyline.CoordsList.Count > 0)
                    {
                        // Polyline labels are anchored at the first vertex rather than centred.
                        glControl.DrawString(_Polyline.DisplayText, _Polyline.CoordsList[0].X, _Polyline.CoordsList[0].Y, _Polyline.CoordsList[0].Z, glControl.GetColor(this.Layer.LayerColor));
                    }
                    break;
            }
        }

        /// <summary>
        /// Compiles the geometry used for picking: points, a closed loop for polygons or an open
        /// strip for polylines. It sets no colour, width or style, so it draws with whatever state
        /// Draw has set. The vertices are fixed relative to glControl.Origin at compile time.
        /// </summary>
        private void MakeSelectDisplayList()
        {
            _SelectDisplayList = GL.GenLists(1);

            GL.NewList(_SelectDisplayList, ListMode.Compile);
            // Only the three polyline types have a Begin here; the vertex loop and End below
            // assume one of these cases matched.
            switch (_Polyline.PolylineType)
            {
                case PolylineClassType.Points:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Points);
                    break;
                case PolylineClassType.Polygon:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                    break;
                case PolylineClassType.Polyline:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                    break;
            }

            foreach (T3DVector crd in _Polyline.CoordsList)
            {
                GL.Vertex3(crd.X - glControl.Origin.X, crd.Y - glControl.Origin.Y, crd.Z - glControl.Origin.Z);
            }
            GL.End();
            GL.EndList();
            EVOpenGLControl.CheckError("after MakeSelectDisplayList");
        }

        /// <summary>
        /// Compiles the outline display list for Polyline and Polygon types, including the layer
        /// line style and width, so GL.CallList replays the style as well as the geometry.
        /// DrawEntity calls it only for these two types.
        /// </summary>
        private void MakeDisplayList()
        {
            _DisplayList = GL.GenLists(1);

            GL.NewList(_DisplayList, ListMode.Compile);

            glControl.SetLineStyle(Layer.LineStyle);
            GL.LineWidth((float)Layer.LineWeight);

            if (_Polyline.PolylineType == PolylineClassType.Polyline)
            {
                GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
            }
            else
            {
                // Polygon outlines use LineLoop so the last vertex joins back to the first;
                // polygon mode is set to Line and restored to Fill at the end of the list.
                if (_Polyline.PolylineType == PolylineClassType.Polygon)
                {
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                }
            }

            foreach (T3DVector crd in _Polyline.CoordsList)
            {
                GL.Vertex3(crd.X - glControl.Origin.X, crd.Y - glControl.Origin.Y, crd.Z - glControl.Origin.Z);
            }
            GL.End();
            // Style, polygon mode and width are reset inside the list so replaying it does not
            // leak state into later drawing.
            glControl.ResetLineStyle();
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.LineWidth(1.0f);
            GL.EndList();

            EVOpenGLControl.CheckError("after MakeDisplayList");
        }
        #endregion // Private functions
        #region IViewObject Members

        /// <summary>
        /// Sets the entity colour, then either feeds the picking pass or draws normally, and
        /// finally overlays grips when the entity is selected.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));

            // Objects on frozen layers are not registered for picking: in selection mode they fall
            // through to DrawEntity and get no select name.
            if (mode.Contains(ViewObjectMode.Selection) && !Layer.Frozen)
            {
                if (_SelectDisplayList == -1)
                {
                    MakeSelectDisplayList();
                }

                // The select name is registered before the list is replayed so hits from this
                // geometry are attributed to this object.
                glControl.AddSelectName(this, null);
                GL.CallList(_SelectDisplayList);
            }
            else
            {
                DrawEntity(mode);
            }

            // Grips are drawn only in normal mode, with depth testing off and in 2D screen space
            // so they stay visible on top of the geometry.
            if (!mode.Contains(ViewObjectMode.Selection) && _Polyline.Selected)
            {
                GL.Disable(EnableCap.DepthTest);
                glControl.Prepare2DGraphics();
                this.ShowSelection();
                glControl.End2DGraphics();
                GL.Enable(EnableCap.DepthTest);
            }
        }

        /// <summary>
        /// Draws a grip at every vertex, using the layer's locked flag, and then highlights the
        /// focused grip if there is one.
        /// </summary>
        public override void ShowSelection()
        {
            // Draw the grips
            foreach (T3DVector crd in _Polyline.CoordsList)
            {
                glControl.DrawGrip(crd, Layer.Locked);
            }

            // FocusedGrip of -1 means no focus; a non-negative value is used as an index into
            // CoordsList without a range check here.
            if (_Polyline.FocusedGrip > -1)
            {
                // draw focus rect
                GL.Color3(System.Drawing.Color.Blue);
                GL.LineWidth(1.0f);
                System.Drawing.Point pt;
                if (glControl.WorldToGLScreen(_Polyline.CoordsList[_Polyline.FocusedGrip].X,
                                              _Polyline.CoordsList[_Polyline.FocusedGrip].Y,
                                              _Polyline.CoordsList[_Polyline.FocusedGrip].Z, out pt))
                {
                    // draw square around the grip
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                    // A square 24 pixels wide (12 each side) in screen coordinates is drawn around
                    // the focused grip.
                    GL.Vertex2(pt.X - 12, pt.Y - 12);
                    GL.Vertex2(pt.X + 12, pt.Y - 12);
                    GL.Vertex2(pt.X + 12, pt.Y + 12);
                    GL.Vertex2(pt.X - 12, pt.Y + 12);
                    GL.End();
                    GL.LineWidth(2.0f);

                    // Also draws the edge leaving the focused grip: always for polygons, where the
                    // last vertex wraps to the first through the modulo (grip 4 of 5 vertices
                    // pairs with vertex 0), and for polylines only when a next vertex exists.
                    if ((_Polyline.PolylineType == PolylineClassType.Polygon) ||
                        ((_Polyline.PolylineType == PolylineClassType.Polyline) &&
                         (_Polyline.FocusedGrip < _Polyline.CoordsList.Count - 1)))
                    {
                        // The narrowed depth range is restored to 0..1 right after the edge is
                        // drawn.
                        GL.DepthRange(0, 0.9);
                        T3DVector p2 = _Polyline.CoordsList[(_Polyline.FocusedGrip + 1) % _Polyline.CoordsList.Count];
                        System.Drawing.Point pt2;
                        glControl.WorldToGLScreen(p2.X, p2.Y, p2.Z, out pt2);
                        GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Lines);
                        GL.Vertex2(pt.X, pt.Y);
                        GL.Vertex2(pt2.X, pt2.Y);
                        GL.End();
                        GL.DepthRange(0, 1);
                    }
                    GL.LineWidth(1.0f);
                }
            }
        }

        /// <summary>
        /// Draws a dashed preview of the shape while one grip is dragged: only the vertex at
        /// gripIndex is shifted by offset, all others stay put. A gripIndex outside the list shifts
        /// nothing.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            // The three cases differ only in primitive: Points, LineLoop to close polygons,
            // LineStrip for open polylines.
            switch (_Polyline.PolylineType)
            {
                case PolylineClassType.Points:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Points);
                    for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                    {
                        T3DVector c = _Polyline.CoordsList[i];
                        if (i == gripIndex)
                        {
                            GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                       c.Y + offset.Y - glControl.Origin.Y,
                                       c.Z + offset.Z - glControl.Origin.Z);
                        }
                        else
                        {
                            GL.Vertex3(c.X - glControl.Origin.X,
                                       c.Y - glControl.Origin.Y,
                                       c.Z - glControl.Origin.Z);
                        }
                    }
                    GL.End();
                    break;
                case PolylineClassType.Polygon:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                    for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                    {
                        T3DVector c = _Polyline.CoordsList[i];
                        if (i == gripIndex)
                        {
                            GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                       c.Y + offset.Y - glControl.Origin.Y,
                                       c.Z + offset.Z - glControl.Origin.Z);
                        }
                        else
                        {
                            GL.Vertex3(c.X - glControl.Origin.X,
                                       c.Y - glControl.Origin.Y,
                                       c.Z - glControl.Origin.Z);
                        }
                    }
                    GL.End();
                    break;
                case PolylineClassType.Polyline:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                    for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                    {
                        T3DVector c = _Polyline.CoordsList[i];
                        if (i == gripIndex)
                        {
                            GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                       c.Y + offset.Y - glControl.Origin.Y,
                                       c.Z + offset.Z - glControl.Origin.Z);
                        }
                        else
                        {
                            GL.Vertex3(c.X - glControl.Origin.X,
                                       c.Y - glControl.Origin.Y,
                                       c.Z - glControl.Origin.Z);
                        }
                    }
                    GL.End();
                    break;
            }

            // Restores the solid line style; the width was already set to 1.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// Draws a dashed preview of the whole shape moved by offset, adding offset to every vertex
        /// before subtracting the origin.
        /// </summary>
        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(this.Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1.0f);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
            switch (_Polyline.PolylineType)
            {
                case PolylineClassType.Points:
                    // Each point gets its own Begin/End pair, unlike the two outline cases which
                    // use one primitive for all vertices.
                    foreach (T3DVector c in _Polyline.CoordsList)
                    {
                        GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.Points);
                        GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                   c.Y + offset.Y - glControl.Origin.Y,
                                   c.Z + offset.Z - glControl.Origin.Z);
                        GL.End();
                    }
                    break;
                case PolylineClassType.Polygon:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineLoop);
                    foreach (T3DVector c in _Polyline.CoordsList)
                    {
                        GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                   c.Y + offset.Y - glControl.Origin.Y,
                                   c.Z + offset.Z - glControl.Origin.Z);
                    }
                    GL.End();
                    break;
                case PolylineClassType.Polyline:
                    GL.Begin(OpenTK.Graphics.OpenGL.PrimitiveType.LineStrip);
                    foreach (T3DVector c in _Polyline.CoordsList)
                    {
                        GL.Vertex3(c.X + offset.X - glControl.Origin.X,
                                   c.Y + offset.Y - glControl.Origin.Y,
                                   c.Z + offset.Z - glControl.Origin.Z);
                    }
                    GL.End();
                    break;
            }

            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// Grows the given box to include every vertex; with no vertices the box is left as passed
        /// in.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (T3DVector crd in _Polyline.CoordsList)
            {
                rect.Include(crd);
            }
        }

        /// <summary>
        /// Finds the world point to snap to. A non-negative targetGrip returns that vertex exactly.
        /// Otherwise each edge is projected to screen space, the one closest to the mouse wins, and
        /// the nearest point on it is mapped back to world coordinates in coords. Returns false
        /// only when there are fewer than two vertices.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            if (targetGrip > -1)
            {
                coords.AssignData(_Polyline.CoordsList[targetGrip]);
                return true;
            }

            // Needs at least two vertices to form an edge; a single vertex or an empty list cannot
            // be joined without a grip.
            if (_Polyline.CoordsList.Count > 1)
            {
                T3DVector test_pt = new T3DVector(mouseX, mouseY, 0);
                T3DVector pt1 = new T3DVector(0, 0, 0);
                T3DVector pt2 = new T3DVector(0, 0, 0);
                T3DVector pao = new T3DVector(0, 0, 0);
                double t;
                // Start value large enough that the first edge tested always replaces it, so
                // coords is set whenever an edge is examined.
                double closest = 1e16;
                double distToLine;

                for (int i = 0; i < _Polyline.CoordsList.Count; i++)
                {
                    // Open polylines and point sets stop before the closing edge from the last
                    // vertex to the first; polygons include it. Three vertices give edges 0-1 and
                    // 1-2, plus 2-0 for a polygon.
                    if ((i == _Polyline.CoordsList.Count - 1) && (_Polyline.PolylineType != PolylineClassType.Polygon))
                    {
                        break;
                    }

                    System.Drawing.Point a;
                    this.glControl.WorldToScreen(_Polyline.CoordsList[i].X,
                                                 _Polyline.CoordsList[i].Y,
                                                 _Polyline.CoordsList[i].Z, out a);

                    int next = i + 1;
                    if (i == _Polyline.CoordsList.Count - 1)
                    {
                        next = 0;
                    }

                    System.Drawing.Point b;
                    this.glControl.WorldToScreen(_Polyline.CoordsList[next].X,
                                                 _Polyline.CoordsList[next].Y,
                                                 _Polyline.CoordsList[next].Z, out b);
                    // Screen points are compared with z set to 0, so the distance is purely in 2D
                    // pixel space.
                    pt1.AssignValues(a.X, a.Y, 0);
                    pt2.AssignValues(b.X, b.Y, 0);
                    // t is the parameter of the closest point along the screen segment a-b; it is
                    // converted below only when this edge becomes the new closest.
                    distToLine = EVGeometricAlgor.FindClosestApproachSegment(test_pt, pt1, pt2, pao, out t);
                    if (distToLine < closest)
                    {
                        closest = distToLine;
                        // The screen-space parameter t is turned into the world fraction whose
                        // projection lies there and applied to the world endpoints. A fraction of
                        // 0.5 on an edge from (0,0,0) to (10,0,4) gives (5,0,2), the midpoint.
                        t = glControl.WorldFraction(_Polyline.CoordsList[i], _Polyline.CoordsList[next], t);
                        coords.X = _Polyline.CoordsList[i].X + t * (_Polyline.CoordsList[next].X - _Polyline.CoordsList[i].X);
                        coords.Y = _Polyline.CoordsList[i].Y + t * (_Polyline.CoordsList[next].Y - _Polyline.CoordsList[i].Y);
                        coords.Z = _Polyline.CoordsList[i].Z + t * (_Polyline.CoordsList[next].Z - _Polyline.CoordsList[i].Z);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether a join may use the given grip: -1 means join to the nearest edge, a
        /// non-negative value means a specific vertex.
        /// </summary>
        public override bool CanJoin(int grip)
        {
            // A point set has no edges, so joining without a grip is refused.
            if (_Polyline.PolylineType == PolylineClassType.Points && grip < 0)
            {
                return false;
            }
            // A grip past the last vertex is refused; with 4 vertices, grip 4 returns false and
            // grip 3 is allowed.
            if (grip > _Polyline.CoordsList.Count - 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes whichever display lists were compiled, so it must run while the OpenGL context
        /// that created them is current.
        /// </summary>
        public override void FreeGlResources()
        {
            if (_DisplayList != -1)
            {
                GL.DeleteLists(_DisplayList, 1);
            }
            if (_SelectDisplayList != -1)
            {
                GL.DeleteLists(_SelectDisplayList, 1);
            }
        }

        #endregion // IViewObject Members
    }
}
