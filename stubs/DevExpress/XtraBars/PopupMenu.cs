// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
  /// <summary>A context menu of bar item links, shown at a screen point by ShowPopup.</summary>
  public class PopupMenu : Component, ISupportInitialize, IDXDropDownControl
  {
    private ContextMenuStrip _Strip;

    /// <summary>Raised before the menu shows; setting Cancel keeps it closed.</summary>
    public event CancelEventHandler BeforePopup;

    public PopupMenu() { }

    public PopupMenu( IContainer container )
    {
      container?.Add( this );
    }

    public BarManager Manager { get; set; }

    public string Name { get; set; }

    public bool Visible { get { return _Strip != null && _Strip.Visible; } }

    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    /// <summary>Links the designer adds; they become links of ItemLinks.</summary>
    public LinksInfo LinksPersistInfo { get { return new LinksInfo( ItemLinks ); } }

    /// <summary>Raised when the menu has been shown.</summary>
    public event System.EventHandler Popup;

    /// <summary>Raised when the shown menu has closed.</summary>
    public event System.EventHandler CloseUp;

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }

    public void ClearLinks()
    {
      ItemLinks.Clear();
    }

    public void ShowPopup( Point p )
    {
      CancelEventArgs e = new CancelEventArgs();
      BeforePopup?.Invoke( this, e );
      if( e.Cancel ) return;
      if( _Strip == null )
      {
        _Strip = new ContextMenuStrip();
        _Strip.Closed += ( s, a ) => CloseUp?.Invoke( this, System.EventArgs.Empty );
      }
      Bar.DisposeItems( _Strip.Items );
      foreach( BarItemLink link in ItemLinks )
      {
        if( link.BeginGroup && _Strip.Items.Count > 0 ) _Strip.Items.Add( new ToolStripSeparator() );
        _Strip.Items.Add( link.Item.MakeToolStripItem( link, true ) );
      }
      _Strip.Show( p );
      Popup?.Invoke( this, System.EventArgs.Empty );
    }

    public void HidePopup()
    {
      _Strip?.Close();
    }

    void IDXDropDownControl.Show( Control control, Point pos )
    {
      ShowPopup( control.PointToScreen( pos ) );
    }

    void IDXDropDownControl.Hide()
    {
      HidePopup();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing ) _Strip?.Dispose();
      base.Dispose( disposing );
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
