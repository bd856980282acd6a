/*
 * Draws a lead-in as a small tag that shows its delay and points down to its node on screen, and
 * draws a matching rectangle for mouse picking. Both paths act only when the owner is a blast, the
 * node exists and the node is visible. Picking also skips frozen layers, while Draw skips
 * thumbnails instead. Both paths size the tag from the same text measurements, so the pick
 * rectangle lines up with the drawn body. Drag and stretch outlines draw nothing, and the extents
 * cover only the node.
 */
using System;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using System.Drawing;
using Calnoza.Utils;

namespace Galmevo.SPCommon
{
    public class SPLeadinViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// A hard cast, so an entity that is not an SPLeadin throws on first use. Blast uses "as",
        /// so it is null when there is no owner or the owner is not an SPBaseBlast, and both draw
        /// methods then return early.
        /// </summary>
        private SPLeadin _Leadin => (SPLeadin)Entity;
        private SPBaseBlast Blast => Entity.Owner == null ? null : Entity.Owner as SPBaseBlast;

        public SPLeadinViewObj(SPLeadin entity, IDataView viewer)
        {
            Entity = entity;
            Viewer = viewer;
        }

        #region IViewObject Members

        public override void DrawForPicking()
        {
            System.Drawing.Point p = new System.Drawing.Point();

            if (Blast != null && _Leadin.Node != null && _Leadin.Node.IsVisible() && !_Leadin.Layer.Frozen)
            {
                if (glControl.WorldToGLScreen(_Leadin.Node.Coords.X, _Leadin.Node.Coords.Y, _Leadin.Node.Coords.Z, out p))
                {
                    // A quarter of the width of "fg" is padding and the delay text adds half its
                    // own width, giving the tag's half-width. For example, "fg" at 16x14 and a
                    // delay text 24 wide give tw=4, th=14, th2=7, tw2=12 and totalW=16, so the tag
                    // is 32 pixels wide and 14 high.
                    RectangleF s = glControl.MeasureString("fg");
                    int tw = Convert.ToInt32(s.Width) / 4;
                    int th = Convert.ToInt32(s.Height);
                    int th2 = th / 2;
                    s = glControl.MeasureString(_Leadin.Delay.ToString());
                    int tw2 = Convert.ToInt32(s.Width) / 2;
                    int totalW = tw + tw2;

                    glControl.AddSelectName(this, null);
                    // This covers only the rectangular body, from th2+th to th2 above the node,
                    // and leaves out the triangular tip that reaches down to the node itself.
                    Rectangle rect1 = new Rectangle(p.X - totalW, p.Y - th2 - th, totalW * 2, th);
                    glControl.DrawSelectionRectangle(rect1);
                }
            }
        }

        public override void Draw(Set<ViewObjectMode> mode)
        {
            if (Blast == null || _Leadin.Node == null || mode.Contains(ViewObjectMode.Thumbnail) || !_Leadin.Node.IsVisible()) return;

            // The outline and any fill switch to the locked-grip colour when the lead-in is
            // selected, but the delay text (col2) stays in the layer colour so it contrasts with
            // that fill.
            Color col = glControl.GetColor(_Leadin.Layer.LayerColor);
            if (_Leadin.Selected) col = glControl.GetColor(glControl.GRIP_LOCKED_COLOR);
            Color col2 = glControl.GetColor(_Leadin.Layer.LayerColor);
            System.Drawing.Point nodePos = new System.Drawing.Point();

            RectangleF s = glControl.MeasureString("fg");
            int tw = Convert.ToInt32(s.Width) / 4;
            int th = Convert.ToInt32(s.Height);
            int th2 = th / 2;
            s = glControl.MeasureString(_Leadin.Delay.ToString());
            int tw2 = Convert.ToInt32(s.Width) / 2;
            int totalW = tw + tw2;


            if (glControl.WorldToGLScreen(_Leadin.Node.Coords.X, _Leadin.Node.Coords.Y, _Leadin.Node.Coords.Z, out nodePos))
            {

                GL.Color3(col);
                GL.LineWidth(1.0f);
                glControl.Prepare2DGraphics();
                // Selection fills the same five-point tag shape before the outline loop below
                // draws over it. The fill goes first so that the outline and the text end up on
                // top.
                if (_Leadin.Selected)
                {
                    GL.PolygonMode(MaterialFace.FrontAndBack, OpenTK.Graphics.OpenGL.PolygonMode.Fill);
                    GL.Begin(PrimitiveType.Polygon);
                    GL.Vertex2(nodePos.X, nodePos.Y);
                    GL.Vertex2(nodePos.X + totalW, nodePos.Y - th2);
                    GL.Vertex2(nodePos.X + totalW, nodePos.Y - th2 - th);
                    GL.Vertex2(nodePos.X - totalW, nodePos.Y - th2 - th);
                    GL.Vertex2(nodePos.X - totalW, nodePos.Y - th2);
                    GL.End();
                }
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex2(nodePos.X, nodePos.Y);
                GL.Vertex2(nodePos.X + totalW, nodePos.Y - th2);
                GL.Vertex2(nodePos.X + totalW, nodePos.Y - th2 - th);
                GL.Vertex2(nodePos.X - totalW, nodePos.Y - th2 - th);
                GL.Vertex2(nodePos.X - totalW, nodePos.Y - th2);
                GL.End();
                // Starting tw2 (half the text width) left of the node centres the delay text
                // horizontally over the tip.
                glControl.DrawString(_Leadin.Delay.ToString(), new Point(nodePos.X - tw2, nodePos.Y - th2), col2);
                glControl.End2DGraphics();
            }
        }

        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
        }

        public override void DrawDragOutline(T3DVector offset)
        {
        }

        public override void GetExtents(T3DRectPrism rect)
        {
            // A lead-in without a node adds nothing to the extents.
            if (_Leadin.Node != null)
                rect.Include(_Leadin.Node.Coords);
        }

        #endregion
    }
}
