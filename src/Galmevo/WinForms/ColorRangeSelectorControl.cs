/*
 * Draws a horizontal red-to-blue gradient bar in the top half of the panel and three draggable
 * arrow markers below it, each at a fraction from 0 to 1 along the bar. A mouse press picks the
 * marker under the cursor. Dragging with the left button moves that marker, clamped to the bar. A
 * move is kept only if Min, Mid and Max stay in order with at least SNAP between neighbours. Every
 * accepted change and selection change calls Invalidate, so OnPaint redraws the bar and markers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Galmevo.WinForms
{
    public class ColorRangeSelectorControl : PanelControl
    {
        /// <summary>
        /// Pixel inset on each side, so the usable track is ClientSize.Width minus 2 * MARGIN wide.
        /// </summary>
        const int MARGIN = 4;
        const int ARROW_HALF_WIDTH = 5;
        /// <summary>
        /// Smallest gap, as a fraction of the track, that a dragged marker must keep from its
        /// neighbour.
        /// </summary>
        const double SNAP = 0.1;

        private IContainer components;

        /// <summary>
        /// Holds a fraction of the track; the public setter checks neither range nor order and does
        /// not repaint.
        /// </summary>
        private double _MinValue;
        [Browsable(false)]
        public double MinColor
        {
            get { return _MinValue; }
            set
            {
                _MinValue = value;
            }
        }

        private double _MaxValue = 1;
        [Browsable(false)]
        public double MaxColor
        {
            get { return _MaxValue; }
            set
            {
                _MaxValue = value;
            }
        }

        private double _MidValue = 0.5;
        [Browsable(false)]
        public double MidColor
        {
            get { return _MidValue; }
            set
            {
                _MidValue = value;
            }
        }

        /// <summary>
        /// X values are pixel offsets from the marker centre and Y values are fractions of the
        /// lower half. The tip at (0,0) lands on the vertical midline, so the arrow points up at
        /// the bar, with a 20 px head and 10 px shaft.
        /// </summary>
        PointF[] BASE_ARROW = new PointF[] {
            new PointF(0, 0),
            new PointF(2 * ARROW_HALF_WIDTH, 1f/2),
            new PointF(1f*ARROW_HALF_WIDTH, 1f/2),
            new PointF(1f * ARROW_HALF_WIDTH, 1),
            new PointF(-1f*ARROW_HALF_WIDTH, 1),
            new PointF(-1f * ARROW_HALF_WIDTH, 1f/2),
            new PointF(-2 * ARROW_HALF_WIDTH, 1f/2) };

        enum SelectorType
        {
            None,
            Min,
            Mid,
            Max
        }

        public ColorRangeSelectorControl()
        {
            InitializeComponent();
        }

        private void Draw(Graphics gr)
        {
            // The bar fills the top half inside the margins, and the arrows use the bottom half.
            Rectangle rect = new Rectangle(MARGIN, MARGIN, ClientSize.Width - 2 * MARGIN, ClientSize.Height / 2 - MARGIN);

            using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, LinearGradientMode.Horizontal))
            {
                ColorBlend cb = new ColorBlend(5);
                cb.Positions = new float[] { 0f, 1f / 4, 2f / 4, 3f / 4, 1f };
                cb.Colors = new Color[] { Color.Red, Color.Yellow, Color.Green, Color.Cyan, Color.Blue };
                brush.InterpolationColors = cb;

                gr.FillRectangle(brush, rect);
            }

            gr.DrawRectangle(Pens.Black, rect);

            // The selected marker is filled red and the others yellow; a marker drawn later covers
            // an earlier one where they overlap.
            DrawArrow(gr, _MinValue, _Selected == SelectorType.Min);
            DrawArrow(gr, _MidValue, _Selected == SelectorType.Mid);
            DrawArrow(gr, _MaxValue, _Selected == SelectorType.Max);
        }

        private void DrawArrow(Graphics gr, double loc, bool selected)
        {
            using (Brush brush = new SolidBrush(selected ? Color.Red : Color.Yellow))
            {
                gr.FillPolygon(brush, BASE_ARROW.Select(x => ScalePoint(x, loc)).ToArray());
            }
        }

        private PointF ScalePoint(PointF p, double x)
        {
            // Example: a width of 208 gives a 200 px track, so x = 0.5 puts the centre at 104 px,
            // and with a height of 40 a Y of 0.5 maps to 20 * 1.5 = 30.
            return new PointF(
                MARGIN + p.X + (ClientSize.Width - 2 * MARGIN)*(float)x,
                ClientSize.Height / 2 * (1 + p.Y));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            pe.Graphics.Clear(BackColor);

            Draw(pe.Graphics);
        }

        /// <summary>
        /// Hit test: the click must be in the lower half and less than ARROW_HALF_WIDTH px to
        /// either side of the marker centre.
        /// </summary>
        private bool OnArrow(Point mouse, double x)
        {
            // Above the arrow area?
            if (mouse.Y < ClientSize.Height / 2)
                return false;

            float pos = (ClientSize.Width - 2 * MARGIN) * (float)x + MARGIN;

            return (Math.Abs(pos - mouse.X) < ARROW_HALF_WIDTH);
        }

        SelectorType _Selected;

        private void ColorRangeSelectorControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            // Min is tested first, then Mid, so Min wins when hit zones overlap.
            if (OnArrow(e.Location, _MinValue))
                _Selected = SelectorType.Min;
            else if (OnArrow(e.Location, _MidValue))
                _Selected = SelectorType.Mid;
            else if (OnArrow(e.Location, _MaxValue))
                _Selected = SelectorType.Max;
            else
                _Selected = SelectorType.None;
            Invalidate();
        }

        private void ColorRangeSelectorControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (DesignMode)
                return;

            // Dragging only happens while a marker is picked and the left button is held.
            if (_Selected == SelectorType.None || e.Button != MouseButtons.Left)
                return;

            // Example: a width of 208 and e.X = 54 give (54 - 4) / 200 = 0.25.
            double newValue = (e.X - MARGIN) / (double)(ClientRectangle.Width - 2 * MARGIN);

            newValue = Math.Max(0, newValue);
            newValue = Math.Min(newValue, 1);

            switch (_Selected)
            {
                case SelectorType.Min:
                    // A move past the limit is dropped rather than clamped, so on a fast drag the
                    // marker stays at its last accepted spot.
                    if (newValue < _MidValue - SNAP)
                    {
                        _MinValue = newValue;
                        Invalidate();
                    }
                    break;
                case SelectorType.Mid:
                    if (newValue > _MinValue + SNAP && newValue < _MaxValue - SNAP)
                    {
                        _MidValue = newValue;
                        Invalidate();
                    }
                    break;
                case SelectorType.Max:
                    if (newValue > _MidValue + SNAP)
                    {
                        _MaxValue = newValue;
                        Invalidate();
                    }
                    break;
            }
        }

        private void ColorRangeSelectorControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Clearing the selection and repainting turns the red marker back to yellow.
            _Selected = SelectorType.None;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Attaches the mouse handlers; the constructor must call this for dragging to work.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ColorRangeSelectorControl
            // 
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColorRangeSelectorControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorRangeSelectorControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColorRangeSelectorControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
