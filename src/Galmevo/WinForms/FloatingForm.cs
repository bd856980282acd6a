/*
 * A borderless form with no taskbar entry that the user drags with the left mouse button, kept
 * inside the client area of a parent control. The ParentControl setter, ResizeParent and
 * MoveParent refresh the screen rectangle that limits dragging. MoveChild records the form's
 * position relative to the parent so that MoveParent can put it back after the parent moves.
 * ResizeParent keeps the form pinned to the half of the parent it sits in. ParentControl must be
 * set before MoveChild, MoveParent or a non-first ResizeParent runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuateLio;

using Calnoza.WinForms;

namespace Galmevo.WinForms
{
	/// <summary>
	/// Summary description for FloatingForm.
	/// </summary>
	public class FloatingForm : DevExpress.XtraEditors.XtraForm , IFormTranslationCheck
	{
		protected System.Windows.Forms.IWin32Window _ParentWindow;
		
		protected System.Windows.Forms.Control _ParentControl;
		/// <summary>
		/// Parent client area in screen coordinates. It is refreshed by the ParentControl setter,
		/// ResizeParent and MoveParent, and drags are clipped to it.
		/// </summary>
		protected System.Drawing.Rectangle _RectangleLimit;
		/// <summary>
		/// Stays Empty until the first ResizeParent call that has a parent. The else branch of
		/// ResizeParent compares against it to find how far the parent grew.
		/// </summary>
		private Size _ParentSize = Size.Empty;
		/// <summary>
		/// The form's top-left corner in parent client coordinates. MoveChild writes it and
		/// MoveParent reads it.
		/// </summary>
		private Point _ParentOffset;
		private bool _Dragging = false;
		/// <summary>
		/// Where the cursor was inside the form when the left button went down. Keeping this offset
		/// makes the grabbed point stay under the cursor.
		/// </summary>
		private System.Drawing.Point _DragOffset;
		private System.ComponentModel.IContainer components;

		private const Int32 WM_SYSKEYDOWN = 0x0104 ;

		public FloatingForm()
		{
			InitializeComponent();
		}

		public IWin32Window ParentWindow
		{
			get{ return _ParentWindow;}
			set{ _ParentWindow = value;}
		}

		public Control ParentControl
		{
			get{ return _ParentControl;}
			set
			{
				_ParentControl = value;
				// Converts the client rectangle to screen coordinates, because Location and
				// Cursor.Clip both use screen space.
				_RectangleLimit = _ParentControl.RectangleToScreen( _ParentControl.ClientRectangle);
			}
		}

		public void ResizeParent()
		{
			if( _ParentControl != null)
			{
				_RectangleLimit = _ParentControl.RectangleToScreen( _ParentControl.ClientRectangle);
			}

			// On the first call, the form is only pushed back inside the parent.
			if( _ParentSize == Size.Empty)
				CheckWithinParent(); // initialising
			else
			{
				// The form's top-left corner in parent client coordinates, compared with half of
				// the previous parent size.
				Point nearest = _ParentControl.PointToClient( Location);
				Point newLocation = Location;

				// For example, a parent 400 wide with the form at client X 300 (more than 200)
				// that grows to 500 moves the form right by 100. A form at X 100 stays where it
				// is.
				if( nearest.X > _ParentSize.Width / 2)
					newLocation.X += _ParentControl.ClientRectangle.Width - _ParentSize.Width;
				if( nearest.Y > _ParentSize.Height / 2)
					newLocation.Y += _ParentControl.ClientRectangle.Height - _ParentSize.Height;
			
				if( Location.X != newLocation.X || Location.Y != newLocation.Y)
				{
					Location = newLocation;
					// Saves the new offset so that a later MoveParent does not undo the shift.
					MoveChild();
				}
			}

			if( _ParentControl != null)
			{
				// Saves the size for the next call's half-size test.
				_ParentSize = _ParentControl.ClientRectangle.Size;
			}
		}

		private void CheckWithinParent()
		{
			if( _ParentControl == null )
				return;

			Point newLocation = Location;

			// Only the right and bottom edges are checked. If the parent's bottom-right is at
			// screen (800, 600) and the form's Right is 850, the form moves left by 50.
			Point bottomRight = _ParentControl.PointToScreen( new Point(_ParentControl.ClientRectangle.Right, _ParentControl.ClientRectangle.Bottom ));
			if( Right > bottomRight.X)
				newLocation.X -= Right - bottomRight.X;
			if( Bottom > bottomRight.Y)
				newLocation.Y -= Bottom - bottomRight.Y;

			if( Location.X != newLocation.X || Location.Y != newLocation.Y)
			{
				Location = newLocation;
				MoveChild();
			}
		}

		public void MoveParent()
		{
			if( _ParentControl != null)
			{
				_RectangleLimit = _ParentControl.RectangleToScreen( _ParentControl.ClientRectangle);
				// Puts the form back at its saved parent-relative offset, then pulls it inside the
				// parent's new bounds.
				Location = _ParentControl.PointToScreen( _ParentOffset);
				CheckWithinParent();
			}
		}

		public void MoveChild()
		{
			_ParentOffset = _ParentControl.PointToClient( Location);
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingForm));
            SuspendLayout();
            //
            // FloatingForm
            //
            Appearance.BackColor = ((Color)(resources.GetObject("FloatingForm.Appearance.BackColor")));
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ControlBox = false;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "FloatingForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            TransparencyKey = System.Drawing.Color.White;
            MouseDown += new System.Windows.Forms.MouseEventHandler(FloatingForm_MouseDown);
            MouseUp += new MouseEventHandler(FloatingForm_MouseUp);
            MouseMove += new System.Windows.Forms.MouseEventHandler(FloatingForm_MouseMove);
            MouseEnter += new System.EventHandler(FloatingForm_MouseEnter);
            MouseLeave += new System.EventHandler(FloatingForm_MouseLeave);
            ResumeLayout(false);
        }
		#endregion

		private void FloatingForm_MouseDown(object sender, MouseEventArgs e)
		{
			_Dragging = e.Button == MouseButtons.Left;
			if( !_Dragging)
				return;

			_DragOffset = e.Location;
			// Confines the cursor so that the form's top-left corner can only travel within the
			// limit. With a limit X of 100 and width 500, a form 200 wide and the cursor 30 px
			// into the form, the cursor stays between 130 and 430, so the form's left edge stays
			// between 100 and 400.
			Cursor.Clip = new Rectangle(
                _RectangleLimit.X + (Cursor.Position.X - Location.X),
                _RectangleLimit.Y + (Cursor.Position.Y - Location.Y),
                _RectangleLimit.Width - Width,
                _RectangleLimit.Height - Height);
		}

		private void FloatingForm_MouseEnter(object sender, System.EventArgs e)
		{
			// While the pointer is over the form, no colour is see-through. When the pointer
			// leaves, white areas become transparent again.
			TransparencyKey = Color.Empty;
			Invalidate();
		}

		private void FloatingForm_MouseLeave(object sender, System.EventArgs e)
		{
			TransparencyKey = Color.White;
			Invalidate();
		}

		private void FloatingForm_MouseMove(object sender, MouseEventArgs e)
		{
			if( !_Dragging)
				return;

			// The cursor position in screen coordinates, minus the offset taken at mouse-down.
			Point offset = PointToScreen( e.Location);
			Location = new Point( offset.X - _DragOffset.X, offset.Y - _DragOffset.Y);
		}

		private void FloatingForm_MouseUp(object sender, MouseEventArgs e)
		{
			_Dragging = false;
			// Also runs for non-left buttons. With a parent set, MoveChild then records the position
			// relative to the parent.
			Cursor.Clip = new Rectangle(); // clear clipping
			if( _ParentControl != null)
				MoveChild();
		}

		/// <summary>
		/// Swallows the Alt+F4 system key-down so the form is not closed by it. Every other key
		/// returns false.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Check for ALT + F4 in dropdowns
			if ( msg.Msg == WM_SYSKEYDOWN  && keyData == ( Keys.F4 | Keys.Alt ))
			{
				// eat it
				return true;
			}
			return false;
		}

		#region IFormTranslationCheck Members

		public int GetNumTranslationViews()
		{
			// Reports a single view; ShowTranslationView shows the form whatever index it is
			// given.
			return 1;
		}

		Point IFormTranslationCheck.Location
		{
			get
			{return base.Location;}
			set
			{base.Location = value;}
		}
		
		public void ShowTranslationView(int view)
		{base.Show();}

		void IFormTranslationCheck.Hide()
		{base.Hide();}

		void IFormTranslationCheck.Close()
		{base.Close();}

		#endregion
	}
}
