/*
 * Draws the exception marker for any hole that is not an SPHole. On screen it is a translucent
 * filled circle at the collar, drawn with the layer colour and the exception colour of the current
 * mode, with an optional legend label. For printing it is the same circle sized to the page. The
 * constructor fixes the entity, viewer, mode and label choice, which DrawBaseHole and
 * DrawBaseHoleForPicking then read. The static PrintRender sends any SPHole to the SPHole
 * overload, so only other holes take the simple path here.
 */
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System;
using System.Drawing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Exception view of a hole that is no SPHole (the tunnel holes): one collar circle in the
    /// hole's exception colour, with its legend text as the label.
    /// </summary>
    public partial class SPExceptionViewObj
    {
        /// <summary>
        /// _DrawElements always holds Indicator, and Label is added only when showLabels is set.
        /// DrawBaseHole tests only the Label flag, so the circle itself is drawn either way.
        /// </summary>
        protected SPExceptionViewObj(BaseHole entity, IDataView viewer, SPHoleException mode, bool showLabels) {
            Entity = entity;
            Viewer = viewer;
            _Mode = mode;
            _DrawElements = showLabels ? DrawElements.Indicator | DrawElements.Label : DrawElements.Indicator;
        }

        /// <summary>Collar circle of the given world radius and the label below it.</summary>
        protected void DrawBaseHole(float radius) {
            BaseHole hole = Entity as BaseHole;
            // A hidden hole draws nothing at all, neither the circle nor its label.
            if (!hole.IsVisible())
                return;
            // Blending is on only while the circle is drawn, so the COLLAR_INDICATOR_ALPHA of the
            // fill takes effect. It is off again before the label is drawn.
            glControl.SetBlendOn();
            glControl.DrawSmoothWorldCircleFillBound(glControl.WorldToVector3(hole.Coords), radius, glControl.GetColor(hole.Layer.LayerColor),
                Color.FromArgb(COLLAR_INDICATOR_ALPHA, hole.ExceptionColour((int)_Mode)));
            glControl.SetBlendOff();
            Point labelPt;
            // The label is drawn only when labels were asked for and the collar projects onto the
            // screen. When WorldToGLScreen returns false the label is skipped.
            if (_DrawElements.HasFlag(DrawElements.Label) && glControl.WorldToGLScreen(hole.Coords, out labelPt)) {
                // Shifts the label along Y by the circle radius in pixels, less 5. For example, 20
                // pixels per metre and a 0.5 radius give 10 - 5 = 5 pixels.
                labelPt.Offset(0, Convert.ToInt32(glControl.PixelsPerMetre() * radius) - 5);
                hole.GetExceptionLegendText(glControl.GetColor(Color.Black), glControl.BackColor, (int)_Mode, _SubMode).Draw(glControl, labelPt, 0, 0, 0);
            }
        }

        protected void DrawBaseHoleForPicking() {
            BaseHole hole = Entity as BaseHole;
            // Unlike drawing, picking also skips holes on a frozen layer, so such holes still show
            // but can't be selected.
            if (!hole.IsVisible() || hole.Layer.Frozen)
                return;
            // The select name is registered before the rectangle is drawn, so a hit inside the
            // rectangle resolves to this view object.
            glControl.AddSelectName(this, null);
            Point pz;
            // The pick area is a fixed square of 2 * HOLE_RADIUS screen pixels around the collar,
            // whatever radius the circle was drawn with.
            if (glControl.WorldToGLScreen(hole.Coords, out pz))
                glControl.DrawSelectionRectangle(new Rectangle(pz.X - HOLE_RADIUS, pz.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2));
        }

        public static void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, BaseHole hole, SPHoleException mode, bool showLabels) {
            // SPHoles are printed by the SPHole overload with a sub mode of 0 and return here
            // without drawing twice.
            if (hole is SPHole spHole) {
                PrintRender(gr, rect, viewport, spHole, mode, 0, showLabels);
                return;
            }
            Point p = viewport.WorldToRect(hole.Coords, rect);
            // The print radius is 0.75 % of the page rectangle's width, so it scales with the page
            // and not with the hole. A rect 1000 wide gives a radius of 7.5.
            float radius = 0.0075f * rect.Width;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(COLLAR_INDICATOR_ALPHA, viewport.CheckPrintColor(hole.ExceptionColour((int)mode)))))
                gr.FillEllipse(brush, p.X - radius, p.Y - radius, 2 * radius, 2 * radius);
            if (showLabels) {
                // The label starts one radius below the centre. The radius is truncated to whole
                // pixels, so 7.5 becomes 7.
                p.Offset(0, (int)radius);
                hole.GetExceptionLegendText(viewport.CheckPrintColor(Color.Black), Color.White, (int)mode, 0).PrintRender(gr, viewport, p);
            }
        }
    }
}
