// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A context menu of bar item links, shown at a screen point by ShowPopup.</summary>
  public class PopupMenu : Component, ISupportInitialize
  {
    private ContextMenuStrip _Strip;

    public PopupMenu() { }

    public PopupMenu( IContainer container )
    {
      container?.Add( this );
    }

    public BarManager Manager { get; set; }

    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }

    public void ShowPopup( Point p )
    {
      if( _Strip == null ) _Strip = new ContextMenuStrip();
      _Strip.Items.Clear();
      foreach( BarItemLink link in ItemLinks ) _Strip.Items.Add( link.Item.MakeToolStripItem( link, true ) );
      _Strip.Show( p );
    }

    public void HidePopup()
    {
      _Strip?.Close();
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
