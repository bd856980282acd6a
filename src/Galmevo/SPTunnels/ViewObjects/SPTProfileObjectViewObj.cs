using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using System.Drawing;

namespace Galmevo.SPTunnels.ViewObjects
{
    /// <summary>
    /// View object that draws a tunnel profile as a closed 3D outline, along with its labels,
    /// grips, snap points and drag or stretch previews.
    /// </summary>
    public class SPTProfileObjectViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// The default constructor
        /// </summary>
        public SPTProfileObjectViewObj() : base()
        {
        }

        /// <summary>
        /// Builds a ViewObject object from a profile
        /// </summary>
        public SPTProfileObjectViewObj(SPTCustomProfileObject profile, IDataView viewer)
            : base()
        {
            Entity = profile;
            Viewer = viewer;
        }

        /// <summary>
        /// The entity as a profile object
        /// </summary>
        private SPTCustomProfileObject _Profile
        {
            // Entity must be an SPTCustomProfileObject; any other entity type makes this cast
            // throw.
            get { return (SPTCustomProfileObject)Entity; }
        }

        /// <summary>
        /// Displays the profile's path in the screen
        /// </summary>
        /// <param name="mode"></param>
        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            // This width, one wider than the layer's, applies to the selection pass. DrawEntity
            // sets the layer's own width again.
            GL.LineWidth(Layer.LineWeight + 1);
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            // Only unfrozen layers can be picked. The name is registered before the geometry so
            // that hits map back to this object, and frozen layers fall through to a normal draw.
            if (mode.Contains(ViewObjectMode.Selection) && !Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.LineLoop);
                foreach (T3DVector coords in _Profile.CoordsList)
                {
                    // Vertices are sent relative to the view origin, which keeps the values small
                    // for GL's single-precision maths.
                    GL.Vertex3(
                        coords.X - glControl.Origin.X,
                        coords.Y - glControl.Origin.Y,
                        coords.Z - glControl.Origin.Z);
                }
                GL.End();
            }
            else
            {
                // Floor points are fixed up before every visible draw, but not in the selection
                // pass.
                _Profile.FixFloorPoints();
                DrawEntity();
            }
            // Grips are drawn in 2D screen space, and only on a normal pass for a selected entity.
            if (!mode.Contains(ViewObjectMode.Selection))
                if (Entity.Selected)
                {
                    glControl.Prepare2DGraphics();
                    ShowSelection();
                    glControl.End2DGraphics();
                }
        }

        /// <summary>
        /// Draws this entity's selection point, if it's selected
        /// </summary>
        public override void ShowSelection()
        {
            // Draw all of the grips
            foreach (T3DVector coords in _Profile.CoordsList)
            {
                glControl.DrawGrip(coords, Layer.Locked);
            }

            // If this point is being hovered over, it draws the rectangle around the grip and
            // the line to the next point
            if (_Profile.FocusedGrip > -1)
            {
                GL.Color3(Color.Blue);
                GL.LineWidth(1);
                Point point = new Point();
                Point point2 = new Point();
                T3DVector tempPoint;
                if (glControl.WorldToGLScreen(
                     _Profile.CoordsList[_Profile.FocusedGrip].X,
                     _Profile.CoordsList[_Profile.FocusedGrip].Y,
                     _Profile.CoordsList[_Profile.FocusedGrip].Z, out point))
                {

                    // Draw the rectangle around the focused grip, use the line width 
                    GL.Begin(PrimitiveType.LineLoop);
                    // A 24-pixel square centred on the grip. A grip at (100, 50) gives corners
                    // from (88, 38) to (112, 62).
                    GL.Vertex2(point.X - 12, point.Y - 12);
                    GL.Vertex2(point.X + 12, point.Y - 12);
                    GL.Vertex2(point.X + 12, point.Y + 12);
                    GL.Vertex2(point.X - 12, point.Y + 12);
                    GL.End();

                    // Draws the line to the next point, if this is a segment and is not the last point
                    GL.LineWidth(2);

                    // A polyline is closed, so the last grip's next point wraps to index 0 through
                    // the modulo below. A segment has no edge after its last point.
                    if (_Profile.PolylineType == PolylineClassType.Polyline ||
                        (_Profile.PolylineType == PolylineClassType.Polyline && _Profile.FocusedGrip < _Profile.CoordsList.Count - 1))
                    {
                        // Narrowing the depth range to 0..0.9 draws the edge in front of the scene
                        // geometry; it is set back to 0..1 afterwards.
                        GL.DepthRange(0, 0.9);
                        tempPoint = _Profile.CoordsList[
                            (_Profile.FocusedGrip + 1) % _Profile.CoordsList.Count];
                        glControl.WorldToGLScreen(
                            tempPoint.X,
                            tempPoint.Y,
                            tempPoint.Z, out point2);

                        GL.Begin(PrimitiveType.LineStrip);
                        GL.Vertex2(point.X, point.Y);
                        GL.Vertex2(point2.X, point2.Y);
                        GL.End();
                        GL.DepthRange(0, 1);
                    }
                    GL.LineWidth(1);
                }
            }
        }

        /// <summary>
        /// Includes the points that define the entity's extents in the given prism
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (T3DVector coords in _Profile.CoordsList)
            {
                rect.Include(coords);
            }
        }

        /// <summary>
        /// Finds the coordinates where this object could be joined
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // A given grip snaps exactly to that vertex. The index has to be inside CoordsList,
            // which is what CanJoin checks.
            if (targetGrip > -1)
            {
                coords.AssignData(_Profile.CoordsList[targetGrip]);
                return true;
            }
            // Snapping to an edge needs at least two points. Edges are tested in screen space,
            // including the closing edge from the last point to the first.
            if (_Profile.CoordsList.Count > 1)
            {
                T3DVector ptr, ptr1, ptr2, q;
                double d1, d, t;
                int i;
                Point winP = new Point();
                int k;
                Point miP = new Point();

                ptr = new T3DVector(mouseX, mouseY, 0);
                ptr1 = new T3DVector(0, 0, 0);
                ptr2 = new T3DVector(0, 0, 0);
                q = new T3DVector(0, 0, 0);
                // Large starting distance so the first edge always wins.
                d1 = 1E+16;

                for (i = 0; i < _Profile.CoordsList.Count; i++)
                {
                    glControl.WorldToScreen(
                                    _Profile.CoordsList[i].X,
                                    _Profile.CoordsList[i].Y,
                                    _Profile.CoordsList[i].Z,
                                    out winP);
                    k = i + 1;
                    if (i == _Profile.CoordsList.Count - 1)
                        k = 0;
                    glControl.WorldToScreen(
                        _Profile.CoordsList[k].X,
                        _Profile.CoordsList[k].Y,
                        _Profile.CoordsList[k].Z,
                        out miP);
                    ptr1.AssignValues(winP.X, winP.Y, 0);
                    ptr2.AssignValues(miP.X, miP.Y, 0);
                    // t is the mouse's position along the edge on screen, and the world fraction
                    // whose projection lies there is applied to the world endpoints: 0.25 between
                    // (0,0,0) and (4,8,0) gives (1,2,0).
                    d = EVGeometricAlgor.FindClosestApproachSegment(ptr, ptr1, ptr2, q, out t);
                    if (d < d1)
                    {
                        d1 = d;
                        t = glControl.WorldFraction(_Profile.CoordsList[i], _Profile.CoordsList[k], t);
                        coords.X = _Profile.CoordsList[i].X + t * (_Profile.CoordsList[k].X - _Profile.CoordsList[i].X);
                        coords.Y = _Profile.CoordsList[i].Y + t * (_Profile.CoordsList[k].Y - _Profile.CoordsList[i].Y);
                        coords.Z = _Profile.CoordsList[i].Z + t * (_Profile.CoordsList[k].Z - _Profile.CoordsList[i].Z);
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
        /// Checks to see if a Polyline ViewObject can be joined
        /// </summary>
        public override bool CanJoin(int grip)
        {
            // Any index up to the last vertex is accepted, including -1, which means no grip.
            if (grip > _Profile.CoordsList.Count - 1)
                return false;
            return true;
        }

        /// <summary>
        /// Draws the polyline entity and its labels
        /// </summary>
        protected virtual void DrawEntity()
        {
            GL.LineWidth(Layer.LineWeight);
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            glControl.SetLineStyle(Layer.LineStyle);
            GL.Begin(PrimitiveType.LineLoop);
            foreach (T3DVector coords in _Profile.CoordsList)
            {
                GL.Vertex3(
                    coords.X - glControl.Origin.X,
                    coords.Y - glControl.Origin.Y,
                    coords.Z - glControl.Origin.Z);
            }
            GL.End();

            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            Point winCoord = new Point();
            if (Layer.ShowLabels)
            {
                Color lcolor = glControl.GetColor(Color.Black);
                Color fillColor = glControl.GetColor(Color.Yellow);
                T3DVector pos;
                RectangleF textRectF;
                // "LM" is measured so the start label can be moved left by its own width and end
                // at the start point, leaving the point and the "RM" label on its right side
                // unobscured.
                textRectF = glControl.MeasureString("LM");
                // StartPoint and EndPoint of -1 mean there is nothing to label.
                if (_Profile.EndPoint > -1)
                {
                    pos = _Profile.CoordsList[_Profile.EndPoint];
                    if (glControl.WorldToGLScreen(pos.X, pos.Y, pos.Z, out winCoord))
                        glControl.DrawString("RM", winCoord, lcolor, fillColor);
                }
                if (_Profile.StartPoint > -1)
                {
                    pos = _Profile.CoordsList[_Profile.StartPoint];
                    if (glControl.WorldToGLScreen(pos.X, pos.Y, pos.Z, out winCoord))
                    {
                        winCoord.X = winCoord.X - Convert.ToInt32(textRectF.Width);
                        glControl.DrawString("LM", winCoord, lcolor, fillColor);
                    }
                }
            }
        }

        /// <summary>
        /// Draws an outline of the entity in its new position, because the whole entity can't be redrawn while being dragged
        /// </summary>
        /// <param name="offset">The mouse pointer's offset from the original position</param>
        public override void DrawDragOutline(T3DVector offset)
        {
            // Dragging moves every vertex by the same offset; the preview uses a dotted 1-pixel
            // line.
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
            GL.Begin(PrimitiveType.LineLoop);
            foreach (T3DVector coords in _Profile.CoordsList)
            {
                GL.Vertex3(
                    coords.X + offset.X - glControl.Origin.X,
                    coords.Y + offset.Y - glControl.Origin.Y,
                    coords.Z + offset.Z - glControl.Origin.Z);
            }
            GL.End();

            // Line style is set back to continuous so later drawing is not left dotted.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }

        /// <summary>
        /// Draws an outline of the entity in its new position, because the whole entity can't be redrawn while being stretched
        /// </summary>
        /// <param name="gripIndex">The stretched grip index</param>
        /// <param name="offset">The mouse pointer's offset from the grip point</param>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
            GL.LineWidth(1);
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
            GL.Begin(PrimitiveType.LineLoop);
            for (int i = 0; i < _Profile.CoordsList.Count; i++)
            {
                T3DVector coords = _Profile.CoordsList[i];
                // Only the stretched grip is offset. A gripIndex outside the list draws the
                // outline unchanged.
                if (i == gripIndex)
                {
                    GL.Vertex3(
                      coords.X + offset.X - glControl.Origin.X,
                      coords.Y + offset.Y - glControl.Origin.Y,
                      coords.Z + offset.Z - glControl.Origin.Z);
                }
                else
                {
                    GL.Vertex3(
                        coords.X - glControl.Origin.X,
                        coords.Y - glControl.Origin.Y,
                        coords.Z - glControl.Origin.Z);
                }
            }
            GL.End();

            // Line style is set back to continuous so later drawing is not left dotted.
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
        }
    }
}
