/*
 * Draws a vertical scale beside a hole outline and lets the user set a minimum and maximum
 * tolerance by dragging either marker or the coloured band between them. Tolerances map linearly
 * to pixels through GetDepthY and GetDepthFromY, with zero at mid-height and negative values drawn
 * higher, inside the hole. MouseDown picks what to drag by hit test and records the starting
 * values, MouseMove pushes new values through the setters and repaints, and MouseUp reorders min
 * and max if they crossed. The setters clamp to ±5 and raise OnUpdate on each change; the public
 * getters round to one decimal in the display unit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Galmevo.CommonDesign.Properties;
using QuateLio;

namespace Galmevo.CommonDesign.Controls
{
    public class ucToleranceRangeEditor : XtraUserControl, Calnoza.WinForms.IucTranslationCheck
    {
        // Chart Layout settings
        private int _TapeLeft => (int)(Width * 1.5 / 6);
        /// <summary>
        /// Horizontal layout as fractions of the current width, recomputed on each access; at the
        /// default 104 px width the tape spans x 26–43 and the hole walls sit at x 69 and 86.
        /// </summary>
        private int _TapeRight => (int)(Width * 2.5 / 6);
        private int _HoleLipLeft => (int)(Width * 3.5 / 6);
        private int _HoleLeft => (int)(Width * 4.0 / 6);
        private int _HoleRight => (int)(Width * 5.0 / 6);
        private int _HoleLipRight => (int)(Width * 5.5 / 6);
        /// <summary>
        /// At the default 122 px height the tape runs from y 6 to 115 and zero tolerance, the hole
        /// bottom, sits at y 61.
        /// </summary>
        private int _TapeTop => (int)(Height * 0.05);
        private int _TapeBottom => (int)(Height * 0.95);
        private int _HoleBottom => (int)(Height * 0.5);
        /// <summary>
        /// Pixels per tolerance unit: ten units fill the tape, so with zero at mid-height the ±5
        /// limits land exactly on the tape ends; 10.9 px at the default size.
        /// </summary>
        private float _YScale => (_TapeBottom - _TapeTop) / 10.0f;

        private readonly double MIN_ALLOWED_TOLERANCE = -5;
        private readonly double MAX_ALLOWED_TOLERANCE = 5;

        private readonly int indicatorHeight = 8;
        private readonly int indicatorPointWidth = 8;

        /// <summary>
        /// The int overload leaves alpha at zero, which is why the drawing code rebuilds these with
        /// FromArgb(255, ...).
        /// </summary>
        private readonly Color Color_Short = Color.FromArgb(0xd40057);
        private readonly Color Color_Long = Color.FromArgb(0xfc7f2e);
        private readonly Color Color_Indicator = Color.FromArgb(0x0294d0);

        private double _MinTolerance = -0.3;
        private double _MaxTolerance = 0.3;

        private System.ComponentModel.IContainer components;

        #region UserControl Code

        private enum HitTestResult
        {
            None,
            Min,
            Max,
            Range
        }

        public ucToleranceRangeEditor()
        {
            InitializeComponent();

            // Closed-hand cursor built from resource bytes, shown while a drag is in progress.
            Hand_Move_Cursor = new Cursor(new MemoryStream(Resources.HandClosed));
        }

        #endregion UserControl Code

        #region Public

        /// <summary>
        /// The setter clamps to ±5 but does not keep min below max; that ordering is only restored
        /// on mouse up.
        /// </summary>
        public double MinTolerance
        {
            get { return GetMinTolerance(); }
            set { SetMinTolerance(value); }
        }

        public double MaxTolerance
        {
            get { return GetMaxTolerance(); }
            set { SetMaxTolerance(value); }
        }

        public delegate void ToleranceRangeUpdateEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised from each setter call, so a drag fires it on every mouse move, and again on mouse
        /// up.
        /// </summary>
        public event ToleranceRangeUpdateEventHandler OnUpdate;

        #endregion Public

        #region IucTranslationCheck

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        #endregion IucTranslationCheck

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        private void ucToleranceRangeEditor_Load(object sender, EventArgs e)
        {
        }

        #region User Events

        private void ucToleranceRangeEditor_MouseDown(object sender, MouseEventArgs e)
        {
            // Snapshot of the pointer and both tolerances, so a band drag is measured from the
            // start of the drag rather than accumulating per move.
            _Dragging = GetHitTest(e.Location);
            _DragStart = e.Location;
            _DragStartMinTolerance = _MinTolerance;
            _DragStartMaxTolerance = _MaxTolerance;
        }

        private void ucToleranceRangeEditor_MouseMove(object sender, MouseEventArgs e)
        {
            // Without a drag the cursor previews what is under the pointer.
            if (_Dragging == HitTestResult.None)
            {
                switch (GetHitTest(e.Location))
                {
                    case HitTestResult.None: Cursor = Cursors.Arrow; break;
                    case HitTestResult.Min:
                    case HitTestResult.Max:
                    case HitTestResult.Range: Cursor = Cursors.Hand; break;
                }
            }
            else
            {
                Cursor = Hand_Move_Cursor;
            }

            // Marker drags set the value straight from the pointer's depth; Refresh repaints at
            // once instead of waiting for the invalidation.
            if (_Dragging == HitTestResult.Min)
            {
                SetMinTolerance(GetDepthFromY(e.Location.Y));
                Refresh();
            }
            else if (_Dragging == HitTestResult.Max)
            {
                SetMaxTolerance(GetDepthFromY(e.Location.Y));
                Refresh();
            }
            else if (_Dragging == HitTestResult.Range)
            {
                SetMinMaxTolerance(e.Location.Y);
                Refresh();
            }
        }

        private void ucToleranceRangeEditor_MouseUp(object sender, MouseEventArgs e)
        {
            // A marker dragged past the other leaves min above max, and swapping here restores the
            // order. It runs on every mouse up, even with no drag, and still raises OnUpdate.
            double MinTemp = Math.Min(_MinTolerance, _MaxTolerance);
            double MaxTemp = Math.Max(_MinTolerance, _MaxTolerance);
            _MinTolerance = MinTemp;
            _MaxTolerance = MaxTemp;

            OnUpdate?.Invoke(this, new EventArgs());
            Invalidate();

            _Dragging = HitTestResult.None;
            _DragStart = Point.Empty;
        }

        private double GetMinTolerance()
        {
            return GetRoundedTolerance(_MinTolerance);
        }

        private double GetMaxTolerance()
        {
            return GetRoundedTolerance(_MaxTolerance);
        }

        /// <summary>
        /// Metric values round directly; otherwise the value is converted with the same
        /// UnitsMgr.Convert used for the labels, rounded to a tenth there and mapped back with
        /// ConvertExternal, so the label and the returned value agree.
        /// </summary>
        private double GetRoundedTolerance(double tolerance)
        {
            if (UnitsMgr.IsMetric)
            {
                return Math.Round(tolerance, 1);
            }
            else
            {
                var imperialTol = UnitsMgr.Convert(tolerance, UnitType.Length);
                imperialTol = Math.Round(imperialTol, 1);
                return UnitsMgr.ConvertExternal(imperialTol, UnitType.Length);
            }
        }

        private void SetMinTolerance(double value)
        {
            // Clamps into [-5, 5]; e.g. -7 becomes -5.
            _MinTolerance = Math.Min(Math.Max(value, MIN_ALLOWED_TOLERANCE), MAX_ALLOWED_TOLERANCE);
            OnUpdate?.Invoke(this, new EventArgs());
            Invalidate();
        }

        private void SetMaxTolerance(double value)
        {
            _MaxTolerance = Math.Max(Math.Min(value, MAX_ALLOWED_TOLERANCE), MIN_ALLOWED_TOLERANCE);
            OnUpdate?.Invoke(this, new EventArgs());
            Invalidate();
        }

        private void SetMinMaxTolerance(int mouseY)
        {
            var DragStartDepth = GetDepthFromY(_DragStart.Y);
            var DragDepth = GetDepthFromY(mouseY);
            var delta = DragDepth - DragStartDepth;
            // Limits the offset so neither edge leaves the range and the band keeps its width:
            // from -0.3/0.3 with a delta of 4.9, max would be 5.2, so delta becomes 4.7, giving
            // 4.4/5.0.
            if (_DragStartMinTolerance + delta < MIN_ALLOWED_TOLERANCE)
            { delta = (float)(MIN_ALLOWED_TOLERANCE - _DragStartMinTolerance); }
            if (_DragStartMaxTolerance + delta > MAX_ALLOWED_TOLERANCE)
            { delta = (float)(MAX_ALLOWED_TOLERANCE - _DragStartMaxTolerance); }
            _MinTolerance = _DragStartMinTolerance + delta;
            _MaxTolerance = _DragStartMaxTolerance + delta;
            OnUpdate?.Invoke(this, new EventArgs());
            Invalidate();
        }

        private HitTestResult GetHitTest(Point location)
        {
            // Tolerance ticker > Min
            var r = new RectangleF(new PointF(0, GetDepthY(_MinTolerance) - indicatorHeight), new SizeF(_TapeRight - _TapeLeft, indicatorHeight * 2));
            // Each marker's grab area is 16 px tall, centred on the marker, from x 0 across the
            // tape's width. Min is tested first, so it wins where the areas overlap, as the
            // default ±0.3 markers at y 58 and 64 do.
            if (r.Contains(location.X, location.Y)) { return HitTestResult.Min; }

            // Tolerance ticker > Max
            r = new RectangleF(new PointF(0, GetDepthY(_MaxTolerance) - indicatorHeight), new SizeF(_TapeRight - _TapeLeft, indicatorHeight * 2));
            if (r.Contains(location.X, location.Y)) { return HitTestResult.Max; }

            // Tolerance Range > Range
            r = new RectangleF(
                new PointF(_HoleLeft, GetDepthY(_MinTolerance)),
                new SizeF(_HoleRight - _HoleLeft, GetDepthY(_MaxTolerance) - GetDepthY(_MinTolerance)));
            // The band spans the hole width from the min marker to the max marker; if max sits
            // above min the height is negative and Contains never matches.
            if (r.Contains(location.X, location.Y)) { return HitTestResult.Range; }

            // All else false
            return HitTestResult.None;
        }

        private int GetDepthY(double depth)
        {
            // The cast truncates toward zero: at 10.9 px per unit, -0.3 gives 61 - 3 = 58.
            return _HoleBottom + (int)(_YScale * depth);
        }

        private float GetDepthFromY(int y)
        {
            // Inverse of GetDepthY without rounding: y 58 gives (58 - 61) / 10.9 ≈ -0.275.
            return (y - _HoleBottom) / _YScale;
        }

        #endregion User Events


        #region Chart Draw

        readonly float _TicIncre = 0.5f;

        Point _DragStart = Point.Empty;

        private double _DragStartMinTolerance;
        private double _DragStartMaxTolerance;

        private HitTestResult _Dragging;
        private readonly Cursor Hand_Move_Cursor;

        private void Draw(Graphics gr, Rectangle rect)
        {
            using (Brush b = new SolidBrush(BackColor))
            {
                gr.FillRectangle(b, rect);
            }

            DrawTape(gr);
            DrawColours(gr);
            DrawFrame(gr);


            // Markers go last so they overlap the tape, bands and frame. The format shows a sign
            // even for zero, and a small negative such as -0.04 that rounds to zero prints as
            // +0.0.
            DrawIndicator(gr, GetDepthY(_MinTolerance), UnitsMgr.Convert(_MinTolerance, UnitType.Length).ToString("+0.0;-0.0;+0.0"));
            DrawIndicator(gr, GetDepthY(_MaxTolerance), UnitsMgr.Convert(_MaxTolerance, UnitType.Length).ToString("+0.0;-0.0;+0.0"));
        }

        private void DrawTape(Graphics gr)
        {
            gr.FillRectangle(Brushes.Silver, new RectangleF(_TapeLeft, _TapeTop, (_TapeRight - _TapeLeft), (_TapeBottom - _TapeTop)));

            // Tic start positions
            var xShortTic = _TapeLeft + (_TapeRight - _TapeLeft) * 0.5F;
            var xLongTic = _TapeLeft + (_TapeRight - _TapeLeft) * 0.75F;

            int counter = 0;
            float tY;
            // Walks upward from zero until a tick would fall above the tape.
            for (double i = 0; ; i = i - _TicIncre)
            {
                tY = GetDepthY(i);
                if (tY < _TapeTop) { break; }

                // Ticks are 0.5 units apart, so even counts are whole units; these start at
                // mid-width and half units at three-quarters, making whole-unit ticks longer.
                if (((counter) & 1) == 0) // Even
                {
                    gr.DrawLine(Pens.White, new PointF(xShortTic, tY), new PointF(_TapeRight, tY));
                }
                else                    // Odd
                {
                    gr.DrawLine(Pens.White, new PointF(xLongTic, tY), new PointF(_TapeRight, tY));
                }
                counter++;
            }

            counter = 0;
            // Walks downward from zero to the tape bottom; the zero tick is drawn again here.
            for (double i = 0; ; i = i + _TicIncre)
            {
                tY = GetDepthY(i);
                if (tY > _TapeBottom) { break; }

                if (((counter) & 1) == 0) // Even
                {
                    gr.DrawLine(Pens.White, new PointF(xShortTic, tY), new PointF(_TapeRight, tY));
                }
                else // Odd
                {
                    gr.DrawLine(Pens.White, new PointF(xLongTic, tY), new PointF(_TapeRight, tY));
                }
                counter++;
            }
        }

        private void DrawFrame(Graphics gr)
        {
            float tY;

            using (Pen p = new Pen(Color.Black, 2.0f))
            {
                // Frame
                tY = GetDepthY(0.0);
                // One 2 px polyline: left lip, down the left wall to zero depth, across the
                // bottom, up the right wall and out along the right lip.
                gr.DrawLines(p, new PointF[]{
                    new PointF(_HoleLipLeft, _TapeTop),
                    new PointF(_HoleLeft, _TapeTop),
                    new PointF(_HoleLeft, tY),
                    new PointF(_HoleRight, tY),
                    new PointF(_HoleRight, _TapeTop),
                    new PointF(_HoleLipRight, _TapeTop)
                });
            }

            // A thin line closes the hole mouth between the walls.
            gr.DrawLine(Pens.Black, new PointF(_HoleLeft, _TapeTop), new PointF(_HoleRight, _TapeTop));
        }

        /// <summary>
        /// Draws a right-pointing pentagon, 16 px tall, with its tip on the tape's left edge at y,
        /// then a line from the tip to the left hole wall, then the label.
        /// </summary>
        private void DrawIndicator(Graphics gr, int y, string value)
        {
            // the indicator polygon
            var p = new[]
                {
                    new Point(0, y - indicatorHeight),
                    new Point(_TapeLeft - indicatorPointWidth, y - indicatorHeight),
                    new Point(_TapeLeft, y),
                    new Point(_TapeLeft - indicatorPointWidth, y + indicatorHeight),
                    new Point(0, y + indicatorHeight)
                };

            // Indicator fill
            using (Brush b = new SolidBrush(Color.FromArgb(255, Color_Indicator)))
            {
                gr.FillPolygon(b, p);
            }

            // Indicator outline
            gr.DrawPolygon(Pens.Black, p);

            // Indicator line
            gr.DrawLine(Pens.Black, new PointF(_TapeLeft, y), new PointF(_HoleLeft, y));

            var sf = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };
            // The label starts at x 0, vertically centred on the marker, in white over the
            // indicator fill.
            gr.DrawString(value, Font, Brushes.White, new PointF(0, y), sf);
        }

        /// <summary>
        /// The part of the band above zero depth, inside the hole, gets Color_Short and the part
        /// below gets Color_Long; a band crossing zero gets both.
        /// </summary>
        private void DrawColours(Graphics gr)
        {
            float tY;
            RectangleF r;

            using (Pen p = new Pen(Color.Black, 2.0f))
            {
                #region below

                // Short part: from min to zero, or to max if max is also negative; e.g. min -0.3
                // and max 0.3 fill y 58 to 61.
                if (_MinTolerance < 0)
                {
                    tY = GetDepthY(_MinTolerance);
                    var tY2 = GetDepthY(Math.Min(0.0, _MaxTolerance));

                    r = new RectangleF(_HoleLeft, tY, (_HoleRight - _HoleLeft), tY2 - tY);

                    using (Brush b = new SolidBrush(Color.FromArgb(255, Color_Short)))
                    {
                        gr.FillRectangle(b, r);
                    }

                    gr.DrawRectangle(p, Rectangle.Truncate(r));
                }

                #endregion below

                #region above

                // Long part: from zero, or from min if min is positive, down to max.
                if (_MaxTolerance > 0)
                {
                    tY = GetDepthY(Math.Max(0.0, _MinTolerance));
                    var tY2 = GetDepthY(_MaxTolerance);

                    r = new RectangleF(_HoleLeft, tY, (_HoleRight - _HoleLeft), tY2 - tY);

                    using (Brush b = new SolidBrush(Color.FromArgb(255, Color_Long)))
                    {
                        gr.FillRectangle(b, r);
                    }

                    gr.DrawRectangle(p, Rectangle.Truncate(r));
                }

                #endregion above

                #region above-below
                // 0 guide lines
                if (_MinTolerance > 0)
                {
                    // When the whole band lies below zero, dashed lines extend both hole walls
                    // from zero depth down to the min marker.
                    p.DashStyle = DashStyle.Dash;
                    gr.DrawLine(p, new PointF(_HoleLeft, GetDepthY(0)), new PointF(_HoleLeft, GetDepthY(_MinTolerance)));
                    gr.DrawLine(p, new PointF(_HoleRight, GetDepthY(0)), new PointF(_HoleRight, GetDepthY(_MinTolerance)));
                }
                #endregion
            }
        }

        #endregion Chart Draw

        #region Boilerplate

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default 104×122 size and wires the mouse handlers that drive dragging.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Appearance.Font = new Font("Tahoma", 6F);
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(4F, 10F);
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(2, 2, 2, 2);
            Name = "ucToleranceRangeEditor";
            Size = new Size(104, 122);
            Load += ucToleranceRangeEditor_Load;
            MouseDown += ucToleranceRangeEditor_MouseDown;
            MouseMove += ucToleranceRangeEditor_MouseMove;
            MouseUp += ucToleranceRangeEditor_MouseUp;
            ResumeLayout(false);
        }

        #endregion Boilerplate
    }
}
