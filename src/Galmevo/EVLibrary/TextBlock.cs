/*
 * Holds a list of coloured text lines and draws them as a block beside an anchor point, either
 * through an EVOpenGLControl (Draw) or onto a Graphics for printing (PrintRender). Both paths
 * measure the letter A for the line size and take the widest line as the block width. They then
 * choose an offset from LeftBox and TopBox; TopBox is checked last, so it wins when both are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Galmevo.EVLibrary
{
    public class TextBlockItem
    {
        public string Text { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public TextBlockItem(string text, Color fore, Color back)
        {
            Text = text;
            ForeColor = fore;
            BackColor = back;
        }
    }

    public class TextBlock
    {
        private List<TextBlockItem> _Items = new List<TextBlockItem>();
        private bool _LeftBox;

        public List<TextBlockItem> Items { get { return _Items; } }

        public bool LeftBox { get { return _LeftBox; } set { _LeftBox = value; } }

        /// <summary>Places the block centred above the anchor instead of beside it.</summary>
        public bool TopBox { get; set; }

        /// <summary>A block drawn to the right of its anchor.</summary>
        public static TextBlock CreateRightBlock()
        {
            return new TextBlock();
        }

        /// <summary>A block drawn to the left of its anchor.</summary>
        public static TextBlock CreateLeftBlock()
        {
            return new TextBlock { LeftBox = true };
        }

        /// <summary>A block drawn centred above its anchor.</summary>
        public static TextBlock CreateTopBlock()
        {
            return new TextBlock { TopBox = true };
        }
        public void Clear()
        {
            _Items.Clear();
        }
        public void Add(string text, Color fore, Color back)
        {
            _Items.Add(new TextBlockItem(text, fore, back));
        }
        
        public void Draw(EVOpenGLControl glControl, Point p, int dx, int dy, double angle)
        {
            if (_Items.Count == 0)
                return;

            // The width and height of A give the line size and the minimum block width; itemX then
            // grows to fit the widest line.
            RectangleF s = glControl.MeasureString("A");
            int itemX = Convert.ToInt32(s.Width);
            int itemY = Convert.ToInt32(s.Height);
            int textDX = Convert.ToInt32(s.Width);
            int textDY = Convert.ToInt32(s.Height);
            foreach (TextBlockItem tb in _Items)
            {
                s = glControl.MeasureString(tb.Text);
                if (s.Width > itemX)
                    itemX = Convert.ToInt32(s.Width);
            }

            // Example: textDY=14 with three lines gives offY = (12*3+1)/2 + 6 = 18 + 6 = 24. With
            // textDX=8, offX is 6, while LeftBox with itemX=50 gives -50-4-2 = -56.
            int offY =  ((textDY - 2) * (_Items.Count) + 1)/2 + ((textDY-2) / 2);
            int offX = textDX / 2 + 2;
            if (_LeftBox)
                offX = -itemX - (textDX / 2) - 2;
            if (TopBox)
            {
                offX = -itemX / 2;
                offY = -(textDY / 2);
            }

            Point pt = new Point(p.X + offX, p.Y + offY);

            Color[] fore = new Color[_Items.Count];
            Color[] back = new Color[_Items.Count];
            string[] sarr = new string[_Items.Count];
            for (int i = 0; i < _Items.Count; i++)
            {
                sarr[i] = _Items[i].Text;
                back[i] = _Items[i].BackColor;
                fore[i] = _Items[i].ForeColor;
            }
            // DrawString receives the anchor p and the rotation angle separately. The block offset
            // is folded into dx and dy, and textDY-2 is passed as the line spacing.
            glControl.DrawString(sarr, p, angle, dx + offX, dy - offY, Convert.ToDouble(textDY - 2), fore, back);
        }

        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point p)
        {
            // Draws with no extra offset and no rotation.
            PrintRender(gr, viewport, p, 0, 0, 0);
        }

        /// <summary>As the other overloads; the text takes the viewport's print font whether the print goes to the screen (screenPrint) or to paper.</summary>
        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point p, int dx, int dy, double angle, float screenPrint)
        {
            PrintRender(gr, viewport, p, dx, dy, angle);
        }

        public void PrintRender(Graphics gr, IScalePrintViewport viewport, Point p, int dx, int dy, double angle)
        {
            if (_Items.Count == 0)
                return;

            SizeF s = gr.MeasureString("A", viewport.TextPrintFont);
            int itemX = Convert.ToInt32(s.Width);
            int itemY = Convert.ToInt32(s.Height);
            // Unlike Draw, the horizontal gap here is half the width of A.
            int textDX = Convert.ToInt32(s.Width)/2;
            int textDY = Convert.ToInt32(s.Height);
            foreach (TextBlockItem tb in _Items)
            {
                s = gr.MeasureString(tb.Text, viewport.TextPrintFont);
                if (s.Width > itemX)
                    itemX = Convert.ToInt32(s.Width);
            }

            // Example: textDY=14 with three lines gives offY = 43/2 = 21. With TopBox it becomes
            // 14*3+7 = 49, so the lines start at y=-49 and step down to -25, keeping the block
            // above p.
            int offY = (textDY * (_Items.Count) + 1) / 2;
            int offX = textDX;
            if (_LeftBox)
                offX = -itemX - textDX;
            if (TopBox)
            {
                offX = -itemX / 2;
                offY = textDY * _Items.Count + textDY / 2;
            }

            // since the whole textblock is being rotated we can't use the textblock points
            System.Drawing.Drawing2D.Matrix m = gr.Transform;
            // Translating to p and rotating by angle in degrees, as RotateTransform expects, turns
            // the whole block about the anchor; m keeps the earlier transform.
            gr.TranslateTransform(p.X, p.Y);
            if (angle != 0)
                gr.RotateTransform((float)angle);

            foreach (TextBlockItem itm in _Items)
            {
                // White backgrounds are not filled, so whatever is beneath shows through.
                if (itm.BackColor != Color.White)
                {
                    using (Brush bb = new SolidBrush(itm.BackColor))
                    {
                        // The fill uses this line's measured text size at the line's offset.
                        gr.FillRectangle(bb, new RectangleF(new PointF(dx + offX, dy - offY), gr.MeasureString(itm.Text, viewport.TextPrintFont)));
                    }
                }
                using (Brush br = new SolidBrush(itm.ForeColor))
                {
                    Point pt = new Point(dx + offX, dy - offY);
                    gr.DrawString(itm.Text, viewport.TextPrintFont, br, pt.X, pt.Y);
                    // Each following line sits textDY-2 lower, since its y is dy - offY.
                    offY -= textDY - 2;
                }

            }
            // Restores the transform saved before translating, so later drawing on gr is not
            // shifted or rotated.
            gr.Transform = m;


        }
    }
}
