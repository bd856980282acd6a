// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A panel of controls that pops up under a drop-down button: hidden where it is placed, it is moved
  /// into a ToolStripDropDown while shown and put back when that closes.
  /// </summary>
  public class PopupControlContainer : Panel, IDXDropDownControl, ISupportInitialize
  {
    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() { }

    private ToolStripDropDown _DropDown;
    private Control _Home;

    public event EventHandler Popup;

    /// <summary>Raised when the popup closes.</summary>
    public event EventHandler CloseUp;

    public PopupControlContainer()
    {
      Visible = false;
      base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    }

    private DevExpress.XtraEditors.Controls.BorderStyles _BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;

    /// <summary>NoBorder draws no frame; any other style a single line.</summary>
    public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
    {
      get { return _BorderStyle; }
      set
      {
        _BorderStyle = value;
        base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
      }
    }

    public PopupControlContainer( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public BarManager Manager { get; set; }

    public bool IsOpen { get { return _DropDown != null && _DropDown.Visible; } }

    bool IDXDropDownControl.Visible { get { return IsOpen; } }

    /// <summary>Shows the panel at a point on the screen.</summary>
    public void ShowPopup( Point p )
    {
      if( IsOpen ) return;
      Popup?.Invoke( this, EventArgs.Empty );
      _Home = Parent;
      Size size = Size;
      _Home?.Controls.Remove( this );
      _DropDown = new ToolStripDropDown();
      _DropDown.Padding = Padding.Empty;
      ToolStripControlHost host = new ToolStripControlHost( this );
      host.Margin = Padding.Empty;
      host.Padding = Padding.Empty;
      host.AutoSize = false;
      host.Size = size;
      Visible = true;
      _DropDown.Items.Add( host );
      _DropDown.Closed += ( s, e ) => PutBack();
      _DropDown.Show( p );
    }

    public void HidePopup()
    {
      _DropDown?.Close();
    }

    void IDXDropDownControl.Show( Control control, Point pos )
    {
      ShowPopup( control.PointToScreen( pos ) );
    }

    void IDXDropDownControl.Hide()
    {
      HidePopup();
    }

    private void PutBack()
    {
      ToolStripDropDown dropDown = _DropDown;
      _DropDown = null;
      if( dropDown == null ) return;
      Size size = Size;
      dropDown.Items.Clear();
      Visible = false;
      if( _Home != null && !_Home.IsDisposed ) _Home.Controls.Add( this );
      Size = size;
      dropDown.Dispose();
      CloseUp?.Invoke( this, EventArgs.Empty );
    }
  }
}
