/*
 * Draws a survey station as a small triangle symbol with a centre dot, placed in screen space at
 * the station's world position, in its layer colour and optionally labelled with its name. Draw
 * and both outline methods share DrawPoint; the outlines pass the coordinates shifted by the drag
 * offset. Picking emits a single point under a select name, and Join snaps any grip to the
 * station's coordinates.
 */
using System;
using System.Diagnostics.Contracts;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Math=System.Math;
using OpenTK;

namespace Galmevo.SPCommon
{
    public class SPSurveyStationViewObj : EVBaseViewObject, IViewObject
    {
        private SPSurveyStationClass _Point
        {
            get
            {
                return (SPSurveyStationClass)Entity;
            }
        }

        public SPSurveyStationViewObj(SPSurveyStationClass point, IDataView viewer)
            : base()
        {
            Entity = point;
            Viewer = viewer;
        }

        public override void DrawForPicking()
        {
            if (!_Point.Layer.Frozen)
            {
                // Stations on frozen layers emit nothing here, so they cannot be picked.
                glControl.AddSelectName(this, null);
                GL.Begin(PrimitiveType.Points);
                // The point is sent relative to glControl.Origin, not as raw world coordinates.
                GL.Vertex3(_Point.Coords.X - glControl.Origin.X, _Point.Coords.Y - glControl.Origin.Y, _Point.Coords.Z - glControl.Origin.Z);
                GL.End();
            }
        }

        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1.0f);
            DrawPoint(_Point.Coords);
            // Labels are skipped in TempStatic mode even when the layer shows them.
            if ((_Point.Layer.ShowLabels) && (!mode.Contains(ViewObjectMode.TempStatic)))
                glControl.DrawString(_Point.Name, _Point.Coords.X, _Point.Coords.Y, _Point.Coords.Z, glControl.GetColor(_Point.Layer.LayerColor));
        }

        public override void ShowSelection()
        {
            glControl.DrawGrip(_Point.Coords, Entity.Layer.Locked);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1.0f);
            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            GL.Color3(glControl.GetColor(_Point.Layer.LayerColor));
            GL.LineWidth(1.0f);
            DrawPoint(T3DVector.Add(_Point.Coords, offset));
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            rect.Include(_Point.Coords);
        }

        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            // Every grip joins to the station itself: the target is overwritten with the station's
            // coordinates, and CanJoin accepts any grip.
            coords.AssignData(_Point.Coords);
            return true;
        }

        public override bool CanJoin(int grip)
        {
            return true;
        }

        //following draws Leica/ Maptek symbol
        private void DrawPoint(T3DVector p)
        {

            // The symbol is drawn in 2D screen space, so its pixel size does not change with zoom;
            // End2DGraphics still runs when the projection fails and nothing is drawn.
            glControl.Prepare2DGraphics();

            Single sx, sy;
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out sx, out sy))
            {
                // Rounds to the nearest whole pixel and adds 0.5, so 12.3 becomes 12.5 and the
                // one-pixel lines land on pixel centres.
                sx = System.Convert.ToInt32(sx) + 0.5F;
                sy = System.Convert.ToInt32(sy) + 0.5F;
                GL.Begin(PrimitiveType.LineLoop);
                // Three corners around the station, 10 pixels wide and 9 high, closed by the line
                // loop.
                GL.Vertex2(sx - 5, sy - 4);
                GL.Vertex2(sx, sy + 5);
                GL.Vertex2(sx + 5, sy - 4);
                GL.End();

                GL.PointSize(1.5f);
                GL.Begin(PrimitiveType.Points);
                GL.Vertex2(sx - 0.5, sy);
                GL.End();
            }
            glControl.End2DGraphics();
        }        
    }
}
