// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors
{
  /// <summary>
  /// A button with a drop-down: a click on its arrow (drawn at the right unless DropDownArrowStyle is Hide)
  /// opens DropDownControl below it; with the arrow hidden, or with ActAsDropDown, any click opens it.
  /// Other clicks raise Click.
  /// </summary>
  public class DropDownButton : SimpleButton
  {
    private const int ArrowWidth = 16;

    public IDXDropDownControl DropDownControl { get; set; }

    public DropDownArrowStyle DropDownArrowStyle { get; set; }

    public bool ActAsDropDown { get; set; }

    public IDXMenuManager MenuManager { get; set; }

    private bool ShowsArrow { get { return DropDownArrowStyle != DropDownArrowStyle.Hide; } }

    public void ShowDropDown()
    {
      DropDownControl?.Show( this, new Point( 0, Height ) );
    }

    protected override void OnMouseUp( MouseEventArgs mevent )
    {
      if( DropDownControl != null && mevent.Button == MouseButtons.Left && ClientRectangle.Contains( mevent.Location )
          && ( ActAsDropDown || !ShowsArrow || mevent.X >= Width - ArrowWidth ) )
      {
        // The drop down opens in place of the click.
        _OpenedDropDown = true;
      }
      base.OnMouseUp( mevent );
    }

    private bool _OpenedDropDown;

    protected override void OnClick( EventArgs e )
    {
      if( _OpenedDropDown )
      {
        _OpenedDropDown = false;
        ShowDropDown();
        return;
      }
      base.OnClick( e );
    }

    protected override void OnPaint( PaintEventArgs pevent )
    {
      base.OnPaint( pevent );
      if( !ShowsArrow ) return;
      int x = Width - ArrowWidth / 2 - 4, y = Height / 2 - 2;
      pevent.Graphics.FillPolygon( Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
        new[] { new Point( x - 4, y ), new Point( x + 4, y ), new Point( x, y + 4 ) } );
    }
  }
}
