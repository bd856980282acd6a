/*
 * Shows a tooltip whose text depends on where the mouse rests over a control, using a list of
 * rectangle and text pairs. Mouse moves on the control record the point and start a 500 ms timer.
 * When the timer fires, the first rectangle that contains the last point supplies the tooltip
 * text, or the tooltip is cleared if none does. Leaving the control stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calnoza.WinForms
	{
	public class HoverHint : IDisposable
		{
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

		private Control _Parent;
		private List<HoverHint.HoverHintItem> _Items = new List<HoverHint.HoverHintItem>();
		private Point _LastPt;
		private System.Windows.Forms.Timer _Timer;
		private System.Windows.Forms.ToolTip _ToolTip;

		public HoverHint(Control aControl, System.Windows.Forms.ToolTip toolTip)
			{
			_Parent = aControl;
			_ToolTip = toolTip;

			_Timer = new System.Windows.Forms.Timer();
			_Timer.Interval = 500;
			_Timer.Tick += new System.EventHandler(ControlHover);
			_Timer.Stop();

			if (_Parent != null)
				{
				_Parent.MouseMove += new MouseEventHandler(ControlMouseMove);
				_Parent.MouseLeave += new System.EventHandler(ControlMouseLeave);
				}
			}

		public void Clear()
			{
			StopTimer();
			_Items.Clear();
			}

		public void AddHint(Rectangle rect, string hint)
			{
			_Items.Add(new HoverHint.HoverHintItem(rect, hint));
			}

		/// <summary>
		/// Rectangles are checked in the order AddHint added them, so the earlier of two
		/// overlapping hints wins.
		/// </summary>
		private void ControlHover(object Sender, System.EventArgs e)
			{
			StopTimer();
			foreach (HoverHint.HoverHintItem hoverHintItem in _Items)
				{
				if (hoverHintItem.Rect.Contains(_LastPt))
					{
					_ToolTip.SetToolTip(_Parent, hoverHintItem.Hint);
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

		public void Dispose()
			{
			_Timer.Dispose();

			if (_Parent != null)
				{
				// Removing a freshly created delegate works because delegates compare equal by
				// target and method.
				_Parent.MouseLeave -= new System.EventHandler(ControlMouseLeave);
				_Parent.MouseMove -= new MouseEventHandler(ControlMouseMove);
				}
			}
		}
	}
