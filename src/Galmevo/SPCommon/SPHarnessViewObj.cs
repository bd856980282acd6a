/*
 * Draws a harness group as a dashed screen-space rectangle around the grips of its sub-entities,
 * and supplies the picking, selection, drag and extents hooks the viewer calls. Draw and
 * DrawForPicking both route through DrawHarness. The selection box and the drag outline both come
 * from DrawGroup, which is the only member that emits geometry. Every drawing path resets the line
 * style to Solid afterwards, so later objects are not left drawing with the custom style.
 */
using System;
using System.Drawing;
using Galmevo.EVLibrary;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.SPCommon
{
    public class SPHarnessViewObj : EVBaseViewObject
    {
        /// <summary>
        /// Casts on every access, so Entity must hold an SPHarness or this throws
        /// InvalidCastException.
        /// </summary>
        private SPHarness _Group { get { return (SPHarness)Entity; } }

        public SPHarnessViewObj(BaseGroupEntity group, IDataView viewer)
        {
            Entity = group;
            Viewer = viewer;
        }

        /// <summary>
        /// Objects on a frozen layer register no select name, so they cannot be picked.
        /// </summary>
        public override void DrawForPicking()
        {
            if (!Layer.Frozen)
            {
                glControl.AddSelectName(this, null);
                DrawHarness();
            }
        }

        /// <summary>
        /// Colour and width are set before DrawHarness, so anything it emits uses the layer colour.
        /// </summary>
        public override void Draw(Calnoza.Utils.Set<ViewObjectMode> mode)
        {
            GL.Color3(glControl.GetColor(_Group.Layer.LayerColor));
            GL.LineWidth(1);
            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Custom);

            DrawHarness();

            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Solid);
            // The selection box is drawn after the style reset, and ShowSelection3D sets its own
            // colour and style.
            if (Entity.Selected)
                ShowSelection3D();
        }

        public override void ShowSelection()
        {
        }

        private void ShowSelection3D()
        {
            if (Layer.Locked)
                GL.Color3(glControl.GetColor(glControl.GRIP_LOCKED_COLOR));
            else
                GL.Color3(glControl.GetColor(glControl.GRIP_COLOR));
            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Custom);
            GL.LineWidth(1);

            DrawGroup(new T3DVector(0, 0, 0));

            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Solid);
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
        }
        /// <summary>
        /// Same box as the selection box, shifted by the drag offset so it follows the mouse.
        /// </summary>
        public override void DrawDragOutline(T3DVector offset)
        {
            if (Layer.Locked)
                GL.Color3(glControl.GetColor(glControl.GRIP_LOCKED_COLOR));
            else
                GL.Color3(glControl.GetColor(glControl.GRIP_COLOR));
            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Custom);
            GL.LineWidth(1);

            DrawGroup(offset);

            glControl.SetLineStyle(EVLibrary.BaseLayer.LayerLineStyle.Solid);
        }
        /// <summary>
        /// Grows the caller's rect by each sub-entity's extents, so an empty group leaves rect
        /// unchanged.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            foreach (BaseEntity entity in _Group.SubEntities)
                entity.GetExtents(rect);
        }

        /// <summary>
        /// Harnesses take part in no joins.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        { return false; }
        public override bool CanJoin(int grip)
        { return false; }

        /// <summary>
        /// -1 reports that no grip is under the mouse, so a harness is never stretched by a grip.
        /// </summary>
        public override int CheckGrips(int mouseX, int mouseY)
        {
            return -1;
        }

        void DrawHarness()
        {

        }

        /// <summary>
        /// Projects every grip (plus offset) to GL screen coordinates, takes their bounding box,
        /// pads it by 20 pixels and draws it closed. For example, grips at (100,50) and (140,90)
        /// give a box from (80,30) to (160,110).
        /// </summary>
        void DrawGroup(T3DVector offset)
        {
            glControl.Prepare2DGraphics();

            // Start inverted so the first grip sets both corners.
            Point minPt = new Point(int.MaxValue, int.MaxValue);
            Point maxPt = new Point(int.MinValue, int.MinValue);
            Point pt = new Point();

            foreach (BaseEntity entity in _Group.SubEntities)
            {
                foreach (T3DVector grip in entity.Grips())
                {
                    glControl.WorldToGLScreen(grip.Add(offset), out pt);
                    minPt.X = Math.Min(minPt.X, pt.X);
                    minPt.Y = Math.Min(minPt.Y, pt.Y);
                    maxPt.X = Math.Max(maxPt.X, pt.X);
                    maxPt.Y = Math.Max(maxPt.Y, pt.Y);
                }
            }
            // Still int.MaxValue means no sub-entity had a grip, so a 10-pixel box at
            // (-10,-10)-(0,0) is drawn instead of an inverted one.
            if (minPt.X == int.MaxValue)
            {
                minPt.X = -10;
                minPt.Y = -10;
                maxPt.X = 0;
                maxPt.Y = 0;
            }
            else
            {
                minPt.X -= 20;
                minPt.Y -= 20;
                maxPt.X += 20;
                maxPt.Y += 20;
            }

            // Five vertices, with the last repeating the first, close the rectangle as a line
            // strip.
            GL.Begin(PrimitiveType.LineStrip);
            GL.Vertex2(minPt.X, minPt.Y);
            GL.Vertex2(minPt.X, maxPt.Y);
            GL.Vertex2(maxPt.X, maxPt.Y);
            GL.Vertex2(maxPt.X, minPt.Y);
            GL.Vertex2(minPt.X, minPt.Y);
            GL.End();

            glControl.End2DGraphics();

        }
    }
}
