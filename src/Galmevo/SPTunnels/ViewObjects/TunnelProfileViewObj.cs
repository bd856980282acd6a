/*
 * Draws a tunnel profile entity as a closed loop of its coordinates with OpenGL, sending each
 * vertex relative to the control's Origin. In a selection pass on an unfrozen layer it registers a
 * select name and draws a plain loop; otherwise it draws with the layer's line style. Outside
 * selection passes, a selected entity also gets grips drawn in 2D. Join snaps a point either to a
 * chosen grip or to the nearest point on any edge, including the closing edge from the last vertex
 * back to the first.
 */
using System.Drawing;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;

namespace Galmevo.SPTunnels.ViewObjects
{
    public class TunnelProfileViewObj : EVBaseViewObject, IViewObject
    {
        public TunnelProfileViewObj()
        {
        }

        public TunnelProfileViewObj(TunnelProfileObject profile, IDataView viewer)
        {
            Entity = profile;
            Viewer = viewer;
        }

        /// <summary>
        /// Entity is cast on every access, so a profile built with the parameterless constructor
        /// has no coordinates to use until Entity is set.
        /// </summary>
        private ICoordinateList _Profile { get { return (ICoordinateList)Entity; } }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // Lines are drawn one unit wider than the layer's weight.
            GL.LineWidth(Layer.LineWeight + 1);
            GL.Color3(glControl.GetColor(Layer.LayerColor));
            // A frozen layer never registers a select name, so even in a selection pass it only
            // draws normally and cannot be picked.
            if (mode.Contains(ViewObjectMode.Selection) && !Layer.Frozen)
            {
                glControl.AddSelectName(this);
                GL.Begin(PrimitiveType.LineLoop);
                foreach (var cds in _Profile.CoordsList)
                {
                    GL.Vertex3(cds.X - glControl.Origin.X, cds.Y - glControl.Origin.Y, cds.Z - glControl.Origin.Z);
                }
                GL.End();
            }
            else
                DrawEntity();

            // Grips are drawn only outside selection passes, between the 2D prepare and end calls.
            if (!mode.Contains(ViewObjectMode.Selection) && Entity.Selected)
            {
                glControl.Prepare2DGraphics();
                ShowSelection();
                glControl.End2DGraphics();
            }
        }

        public override void ShowSelection()
        {
            foreach (T3DVector co in _Profile.CoordsList)
            {
                glControl.DrawGrip(co, Layer.Locked);
            }
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (var cds in _Profile.CoordsList)
                rect.Include(cds);
        }

        /// <summary>
        /// Returns true when a grip index is given or the profile has at least two vertices,
        /// writing the snap point into coords; with no grip and fewer than two vertices it returns
        /// false and leaves coords unchanged.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            if (targetGrip > -1)
            {//if there is a grip highlighted, use that as target
                coords.AssignData(_Profile.CoordsList[targetGrip]);
                return true;
            }
            //else find the closest approach to one of the segments of the profile
            if (_Profile.CoordsList.Count > 1)
            {
                // The mouse point and each projected edge all use z = 0, so the distance is
                // measured in screen pixels.
                T3DVector temp = new T3DVector(mouseX, mouseY, 0);
                T3DVector P1 = new T3DVector(0, 0, 0);
                T3DVector P2 = new T3DVector(0, 0, 0);
                T3DVector nearest = new T3DVector(0, 0, 0);
                // A starting distance far larger than any screen distance, so the first edge
                // always sets coords.
                double closest = 1e16;
                Point scrd1 = new Point();
                Point scrd2 = new Point();
                for (int i = 0; i < _Profile.CoordsList.Count; i++)
                {
                    glControl.WorldToScreen(_Profile.CoordsList[i].X, _Profile.CoordsList[i].Y,
                        _Profile.CoordsList[i].Z, out scrd1);
                    int next = i + 1;
                    if (i == _Profile.CoordsList.Count - 1)
                        next = 0;//close the profile if the last vertix is joint
                    glControl.WorldToScreen(_Profile.CoordsList[next].X, _Profile.CoordsList[next].Y,
                        _Profile.CoordsList[next].Z, out scrd2);
                    P1.AssignValues(scrd1.X, scrd1.Y, 0);
                    P2.AssignValues(scrd2.X, scrd2.Y, 0);
                    double dist = EVGeometricAlgor.FindClosestApproachSegment(temp, P1, P2,
                        nearest, out double rel_u);

                    // The world fraction whose projection lies at the on-screen fraction rel_u is
                    // applied to the world endpoints: 0.25 between (0,0,0) and (4,0,8) gives
                    // (1,0,2).
                    if (dist < closest)
                    {
                        closest = dist;
                        // The screen fraction is converted to a world fraction first, so the
                        // interpolation below uses the world endpoints.
                        rel_u = glControl.WorldFraction(_Profile.CoordsList[i], _Profile.CoordsList[next], rel_u);
                        coords.X = _Profile.CoordsList[i].X +
                            rel_u * (_Profile.CoordsList[next].X - _Profile.CoordsList[i].X);
                        coords.Y = _Profile.CoordsList[i].Y +
                            rel_u * (_Profile.CoordsList[next].Y - _Profile.CoordsList[i].Y);
                        coords.Z = _Profile.CoordsList[i].Z +
                            rel_u * (_Profile.CoordsList[next].Z - _Profile.CoordsList[i].Z);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the upper bound is checked, so negative values such as -1 also pass, and Join then
        /// snaps to the nearest edge.
        /// </summary>
        public override bool CanJoin(int grip)
        {
            if (grip > _Profile.CoordsList.Count - 1)
                return false;
            return true;
        }
        /// <summary>
        /// Switches to wireframe with the layer's line style, then restores solid lines and fill
        /// mode so later drawing is unaffected.
        /// </summary>
        protected virtual void DrawEntity()
        {
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            glControl.SetLineStyle(Layer.LineStyle);
            GL.Begin(PrimitiveType.LineLoop);
            foreach (var cds in _Profile.CoordsList)
            {
                GL.Vertex3(cds.X - glControl.Origin.X, cds.Y - glControl.Origin.Y, cds.Z - glControl.Origin.Z);
            }
            GL.End();
            glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }
     }
}
