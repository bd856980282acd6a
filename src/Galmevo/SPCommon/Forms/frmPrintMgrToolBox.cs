using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Tool box of the print manager. Its north indicator drawing is shared with the report pages.
    /// </summary>
    public class frmPrintMgrToolBox : Form
    {
        /// <summary>
        /// Draws a north arrow with an "N" in the given box, turned by the viewport's Z rotation so it
        /// points to grid north on the printed view.
        /// </summary>
        public static void PrintNorth(Graphics gr, Rectangle rect, IScalePrintViewport viewport)
        {
            float size = Math.Min(rect.Width, rect.Height);
            if (size <= 0) return;
            GraphicsState state = gr.Save();
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            gr.TranslateTransform(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
            gr.RotateTransform(-(float)(viewport?.ZRotateAngle ?? 0));
            float r = size / 2f;
            Color color = viewport != null ? viewport.CheckPrintColor(Color.Black) : Color.Black;
            using (Pen pen = new Pen(color, Math.Max(1f, size / 50f)))
            using (Brush brush = new SolidBrush(color))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(1f, r * 0.4f), FontStyle.Bold, GraphicsUnit.Pixel))
            {
                PointF tip = new PointF(0, -r * 0.55f);
                PointF[] arrow = { tip, new PointF(r * 0.25f, r * 0.55f), new PointF(0, r * 0.3f), new PointF(-r * 0.25f, r * 0.55f) };
                gr.FillPolygon(brush, new[] { arrow[0], arrow[2], arrow[3] });
                gr.DrawPolygon(pen, arrow);
                SizeF ts = gr.MeasureString("N", font);
                gr.DrawString("N", font, brush, -ts.Width / 2f, -r);
            }
            gr.Restore(state);
        }
    }
}
