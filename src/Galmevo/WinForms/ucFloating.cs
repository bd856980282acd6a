/*
 * A draggable, see-through child control. Its window is created with the transparent extended
 * style. It paints BackColor at alpha Opacity, or while dragging an opaque blend of BackColor with
 * the parent's color. A left press starts a drag, and the cursor is clipped so the control stays
 * inside a limit rectangle taken from the parent's client area. The owner is expected to call
 * ResizeParent when the parent changes size. That refreshes the limit and either clamps the
 * control inside or keeps it beside the edges it was nearer to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galmevo.WinForms
{
	public class ucFloating : Control
	{
		/// <summary>
		/// Alpha from 0 to 255, passed to Color.FromArgb when painting; a value outside that range
		/// makes painting throw.
		/// </summary>
		protected int _Opacity;
		protected Rectangle _RectangleLimit;
		protected bool _Dragging;
		private Point _DragOffset;

		private IContainer components;

		/// <summary>
		/// Empty until the first ResizeParent, which clamps the control instead of anchoring it,
		/// then records the parent's size.
		/// </summary>
		protected Size _ParentSize = Size.Empty;

		public ucFloating()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			BackColor = Color.Transparent;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams parms = base.CreateParams;

				parms.ExStyle |= 0x20; // WS_EX_TRANSPARENT
				// Assigned rather than OR'd, so every style bit from the base is replaced by these
				// two.
				parms.Style = 0x44000000; // WS_CHILD | WS_CLIPSIBLINGS

				return parms;
			}
		}

		public int Opacity
		{
			get { return _Opacity; }
			set
			{
				// The parent area under the control is invalidated with its children, so what
				// shows through is redrawn.
				_Opacity = value;
				if (Parent != null)
				{
					Parent.Invalidate(Bounds, true);
				}
			}
		}

		public void SetParent(Control parent)
		{
			Parent = parent;
			_RectangleLimit = Parent.ClientRectangle;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Color color = Color.FromArgb(Opacity, BackColor);
			using (SolidBrush backgroundBrush = new SolidBrush(color))
			{
				e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Only the left button starts a drag, but the offset and cursor clip are set for any
			// button.
			_Dragging = e.Button == MouseButtons.Left;
			_DragOffset = e.Location;
			// Cursor minus Location gives the screen position of the parent's client origin plus
			// the press point. Example: limit (0,0,400,300), a 100x60 control at (50,40) and the
			// cursor at screen (250,180) give a clip of (200,140,300,240), so the control's X
			// stays within 0..300.
			Cursor.Clip = new Rectangle(_RectangleLimit.X + (Cursor.Position.X - Location.X), _RectangleLimit.Y + (Cursor.Position.Y - Location.Y), _RectangleLimit.Width - Width, _RectangleLimit.Height - Height);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// Written to the field without invalidating, so the change shows on the next repaint.
			_Opacity = 0;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_Opacity = 255;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (!_Dragging)
			{
				return;
			}

			Point location = Location;
			// e.Location is relative to the control, so its distance from the press point is the
			// move. Example: pressed at (10,10), a move at (15,12) shifts Location by (5,2).
			location.Offset(e.Location.X - _DragOffset.X, e.Location.Y - _DragOffset.Y);
			Location = location;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			_Dragging = false;
			// An empty rectangle releases the cursor clip.
			Cursor.Clip = new Rectangle();
		}

		public void ResizeParent()
		{
			if (Parent == null)
			{
				return;
			}

			_RectangleLimit = Parent.ClientRectangle;

			if (_ParentSize == Size.Empty)
			{
				CheckWithinParent();
			}
			else
			{
				Point p = Location;
				Point r = Location;

				// Keeps the control by the far edge when it sat past the old centre. Example: old
				// width 400, new 500, X 300 becomes 400, while X 100 stays.
				if (p.X > _ParentSize.Width / 2)
					r.X += Parent.ClientRectangle.Width - _ParentSize.Width;

				if (p.Y > _ParentSize.Height / 2)
					r.Y += Parent.ClientRectangle.Height - _ParentSize.Height;

				if (Location.X != r.X || Location.Y != r.Y)
					Location = r;
			}
			// Saved for the next call, which compares against it.
			_ParentSize = Parent.ClientRectangle.Size;
		}

		private void CheckWithinParent()
		{
			Point point = Location;
			Point topLeft = new Point(Parent.ClientRectangle.Left, Parent.ClientRectangle.Top);
			Point bottomRight = new Point(Parent.ClientRectangle.Right, Parent.ClientRectangle.Bottom);

			// Each overflowing side is pushed back in by its overflow, e.g. Left -10 moves X by
			// +10. If the control is larger than the parent, the right and bottom corrections are
			// applied last and win.
			if (Left < topLeft.X)
				point.X = point.X + (topLeft.X - Left);

			if (Top < topLeft.Y)
				point.Y = point.Y + (topLeft.Y - Top);

			if (Right > bottomRight.X)
				point.X = point.X - (Right - bottomRight.X);

			if (Bottom > bottomRight.Y)
				point.Y = point.Y - (Bottom - bottomRight.Y);

			if (Location.X != point.X || Location.Y != point.Y)
				Location = point;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			if (Parent != null)
			{
				Parent.Invalidate(Bounds, true);
			}
			base.OnBackColorChanged(e);
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			Invalidate();
			base.OnParentBackColorChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
			// Reads Parent directly, so painting requires a parent.
			Color backcolor = Parent.BackColor;
			Brush brush = null;

			if (_Dragging)
			{
				Color color = new Color();
				if (BackColor != Color.Transparent)
				{
					// Weighted blend per channel in integer arithmetic. Example: opacity 128, own
					// red 255 and parent red 0 give 128.
					int red = (BackColor.R * _Opacity / 255) + (backcolor.R * (255 - _Opacity) / 255);
					int green = (BackColor.G * _Opacity / 255) + (backcolor.G * (255 - _Opacity) / 255);
					int blue = (BackColor.B * _Opacity / 255) + (backcolor.B * (255 - _Opacity) / 255);
					color = Color.FromArgb(red, green, blue);
				}
				else
				{
					color = backcolor;
				}
				brush = new SolidBrush(Color.FromArgb(255, color));
			}

			else
			{
				brush = new SolidBrush(Color.FromArgb(_Opacity, BackColor));
			}

			// The non-short-circuit | evaluates both sides. Nothing is filled when the control is
			// transparent and not being dragged.
			if (BackColor != Color.Transparent | _Dragging)
			{
				graphics.FillRectangle(brush, rectangle);
			}

			// The brush is created in both branches, so it is always disposed here.
			brush.Dispose();

			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			ResumeLayout(false);
		}
	}
}
