/*
 * A borderless form that floats over a parent control and keeps itself inside that control's
 * client area while it is dragged and while the parent moves or resizes. A left-button drag clips
 * the cursor to a cached screen rectangle of the parent. On release, the form's position is stored
 * as an offset in parent client coordinates, which MoveParent reapplies. White areas are
 * see-through until the mouse enters the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;

namespace Galmevo.WinForms
{
  public partial class FloatingForm : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
  {
    protected IWin32Window _ParentWindow = null;
    protected Control _ParentControl = null;
    /// <summary>
    /// Screen-coordinate copy of the parent's client area, used as the cursor clip bounds during a
    /// drag.
    /// </summary>
    protected Rectangle _RectangleLimit = new Rectangle();
    /// <summary>
    /// Parent client size at the last ResizeParent; while it is still Empty, that call only clamps
    /// the form.
    /// </summary>
    private Size _ParentSize = Size.Empty;
    /// <summary>
    /// Form location in parent client coordinates, recorded by MoveChild and turned back into
    /// screen coordinates by MoveParent.
    /// </summary>
    private Point _ParentOffset;
    private bool _Dragging = false;
    private Point _DragOffset = new Point();

    public FloatingForm()
    {
      InitializeComponent();
    }

    public IWin32Window ParentWindow
    {
      get { return _ParentWindow; }
      set { _ParentWindow = value; }
    }

    public Control ParentControl
    {
      get { return _ParentControl; }
      set
      {
        _ParentControl = value;
        // Must not be null. This is a screen snapshot, refreshed by ResizeParent and MoveParent.
        _RectangleLimit = _ParentControl.RectangleToScreen(_ParentControl.ClientRectangle);
      }
    }

    public void ResizeParent()
    {
      if (_ParentControl != null)
        _RectangleLimit = _ParentControl.RectangleToScreen(_ParentControl.ClientRectangle);

      if (_ParentSize == Size.Empty)
        CheckWithinParent();
      else
      {
        Point point = _ParentControl.PointToClient(Location);
        Point location = Location;

        // A form in the far half follows the matching edge; for example, old width 400, new width
        // 500, point.X 300 > 200, so the form moves right by 100.
        if (point.X > _ParentSize.Width / 2)
          location.X += _ParentControl.ClientRectangle.Width - _ParentSize.Width;

        if (point.Y > _ParentSize.Height / 2)
          location.Y += _ParentControl.ClientRectangle.Height - _ParentSize.Height;

        if (Location.X != location.X || Location.Y != location.Y)
        {
          Location = location;
          MoveChild();
        }
      }

      // Saved after the adjustment so the next resize measures the change from this size.
      if (_ParentControl != null)
        _ParentSize = _ParentControl.ClientRectangle.Size;
    }

    private void CheckWithinParent()
    {
      if (_ParentControl == null)
        return;

      Point point = Location;
      // Only right and bottom overflow are pulled back; for example, Right 820 against a parent
      // right edge of 800 moves X left by 20.
      Point bottomRight = _ParentControl.PointToScreen(new Point(_ParentControl.ClientRectangle.Right, _ParentControl.ClientRectangle.Bottom));

      if (Right > bottomRight.X)
        point.X -= Right - bottomRight.X;

      if (Bottom > bottomRight.Y)
        point.Y -= Bottom - bottomRight.Y;

      if (Location.X != point.X || Location.Y != point.Y)
      {
        Location = point;
        MoveChild();
      }
    }

    public void MoveParent()
    {
      if (_ParentControl != null)
      {
        _RectangleLimit = _ParentControl.RectangleToScreen(_ParentControl.ClientRectangle);
        Location = _ParentControl.PointToScreen(_ParentOffset);
        CheckWithinParent();
      }
    }

    public void MoveChild()
    {
      _ParentOffset = _ParentControl.PointToClient(Location);
    }

    private void FloatingForm_MouseDown(object sender, MouseEventArgs e)
    {
      _Dragging = e.Button == MouseButtons.Left;

      if (!_Dragging)
        return;

      _DragOffset = e.Location;

      // The cursor's offset from the form is added to the origin so the form's top-left can only
      // travel over the limit less the form's size; for example, limit X 100, width 500, form
      // width 200, cursor 30 in gives cursor X 130 to 430.
      Cursor.Clip = new Rectangle(_RectangleLimit.X + (Cursor.Position.X - Location.X),
                                  _RectangleLimit.Y + (Cursor.Position.Y - Location.Y),
                                  _RectangleLimit.Width - Width,
                                  _RectangleLimit.Height - Height);
    }

    private void FloatingForm_MouseEnter(object sender, EventArgs e)
    {
      // An empty key turns transparency off so the whole form shows while hovered.
      TransparencyKey = Color.Empty;
      Invalidate();
    }

    private void FloatingForm_MouseLeave(object sender, EventArgs e)
    {
      TransparencyKey = Color.White;
      Invalidate();
    }

    private void FloatingForm_MouseMove(object sender, MouseEventArgs e)
    {
      if (!_Dragging)
        return;

      Point screenPoint = PointToScreen(e.Location);
      // _DragOffset is the client point that was grabbed, so that point stays under the cursor.
      Location = new Point(screenPoint.X - _DragOffset.X,
                           screenPoint.Y - _DragOffset.Y);
    }

    private void FloatingForm_MouseUp(object sender, MouseEventArgs e)
    {
      _Dragging = false;
      // An empty rectangle lifts the cursor clip.
      Cursor.Clip = new Rectangle();
      if (_ParentControl != null)
        MoveChild();
    }

    private const int WM_SYSKEYDOWN = 0x0104;

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Alt+F4 is consumed here; every other key returns false without calling base.ProcessCmdKey.
      if ((msg.Msg == WM_SYSKEYDOWN) && (keyData == (Keys.F4 | Keys.Alt)))
      {
        // disable alt f4
        return true;
      }

      return false;
    }

    #region IFormTranslationCheck

    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      // The view number is ignored, since only one view is reported.
      this.Show();
    }

    void IFormTranslationCheck.Hide()
    {
      this.Hide();
    }

    void IFormTranslationCheck.Close()
    {
      this.Close();
    }

    Point IFormTranslationCheck.Location
    {
      get { return this.Location; }
      set { this.Location = value; }
    }

    #endregion
  }
}
