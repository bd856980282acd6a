/*
 * Shows a tooltip whose text depends on where the mouse rests over one control. Callers register
 * rectangles with hint strings. Each mouse move records the point and starts a 500 ms timer, and
 * when it ticks the first registered rectangle containing the last point supplies the text; if
 * none contains it, the tooltip is cleared. Leaving the control stops the timer, so no hint
 * appears after the pointer has gone. Dispose releases the timer and unhooks the mouse handlers
 * but leaves the ToolTip to its owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Generates contextual hints (tooltips) for areas of a control.
    /// </summary>
    public class HoverHint : IDisposable
    {
        private Control _Parent;

        private class HoverHintItem
        {
            public Rectangle Rect { get; set; }
            public string Hint { get; set; }

            public HoverHintItem(Rectangle rect, string hint)
            {
                Rect = rect;
                Hint = hint;
            }
        }

        /// <summary>
        /// Kept in insertion order, so when rectangles overlap the one added first wins.
        /// </summary>
        private List<HoverHintItem> _Items;
        private Point _LastPt;
        private System.Windows.Forms.Timer _Timer;
        private ToolTip _ToolTip;

        /// <summary>
        /// A null control is accepted, but then no mouse events are hooked and the timer never
        /// starts.
        /// </summary>
        public HoverHint(Control aControl, ToolTip toolTip)
        {
            _Items = new List<HoverHintItem>();
            _Parent = aControl;
            _ToolTip = toolTip;
            _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 500;
            _Timer.Tick += new EventHandler(ControlHover);
            _Timer.Stop();
            if (_Parent != null)
            {
                _Parent.MouseMove += new MouseEventHandler(ControlMouseMove);
                _Parent.MouseLeave += new EventHandler(ControlMouseLeave);
            }
        }

        #region Actions

        public void Clear()
        {
            StopTimer();
            _Items.Clear();
        }

        public void AddHint(Rectangle rect, string hint)
        {
            _Items.Add(new HoverHintItem(rect, hint));
        }

        #endregion Actions

        #region Control

        private void ControlHover(object Sender, EventArgs e)
        {
            StopTimer();
            foreach (HoverHintItem zItem in _Items)
            {
                // _LastPt comes from MouseEventArgs.Location, so rectangles must be given in the
                // control's client coordinates.
                if (zItem.Rect.Contains(_LastPt))
                {
                    _ToolTip.SetToolTip(_Parent, zItem.Hint);
                    return;
                }
            }
            _ToolTip.SetToolTip(_Parent, "");
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            _LastPt = e.Location;
            StartTimer();
        }

        private void ControlMouseLeave(object sender, EventArgs e)
        {
            StopTimer();
        }

        private void StopTimer()
        {
            _Timer.Stop();
        }

        private void StartTimer()
        {
            _Timer.Start();
        }

        #endregion Control

        #region Dispose

        public void Dispose()
        {
            _Timer.Dispose();
            if (_Parent != null)
            {
                // Removing a freshly created delegate works because delegates compare equal when
                // their target and method match.
                _Parent.MouseLeave -= new EventHandler(ControlMouseLeave);
                _Parent.MouseMove -= new MouseEventHandler(ControlMouseMove);
            }
        }

        #endregion Dispose
    }
}
