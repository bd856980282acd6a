// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
  /// <summary>A command of a popup menu: shown as a Windows Forms menu item; Click is raised when it is chosen.</summary>
  public class DXMenuItem
  {
    public event EventHandler Click;

    public DXMenuItem() : this( "" ) { }

    public DXMenuItem( string caption ) : this( caption, null ) { }

    public DXMenuItem( string caption, EventHandler click ) : this( caption, click, null ) { }

    public DXMenuItem( string caption, EventHandler click, Image image )
    {
      Caption = caption ?? "";
      Image = image;
      if( click != null ) Click += click;
    }

    public string Caption { get; set; }

    public Image Image { get; set; }

    public bool Enabled { get; set; } = true;

    public bool Visible { get; set; } = true;

    public bool BeginGroup { get; set; }

    public object Tag { get; set; }

    protected internal virtual void OnClick()
    {
      Click?.Invoke( this, EventArgs.Empty );
    }

    /// <summary>The Windows Forms menu item showing this item.</summary>
    internal virtual ToolStripItem CreateToolStripItem()
    {
      var item = new ToolStripMenuItem( Caption, Image ) { Enabled = Enabled };
      item.Click += ( s, e ) => OnClick();
      return item;
    }
  }
}
