// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A sub menu: shows its own item links in a drop down.</summary>
  public class BarSubItem : BarLinkContainerItem
  {
    public BarSubItem() { }

    public BarSubItem( BarManager manager, string caption )
    {
      Manager = manager;
      Caption = caption;
      manager?.Items.Add( this );
    }

    /// <summary>Raised each time the sub menu opens, before its links are shown.</summary>
    public event EventHandler Popup;

    /// <summary>Raised each time the sub menu opens, before its links are shown, so that the handler can fill them.</summary>
    public event EventHandler GetItemData;

    /// <summary>Whether the item has a link in this sub menu or in one of its sub menus.</summary>
    public bool ContainsItem( BarItem item )
    {
      foreach( BarItemLink l in ItemLinks )
        if( l.Item == item || ( l.Item is BarSubItem sub && sub.ContainsItem( item ) ) ) return true;
      return false;
    }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
      // The drop down is filled each time it opens, so links added later show too.
      t.DropDownOpening += ( s, e ) =>
      {
        GetItemData?.Invoke( this, EventArgs.Empty );
        Popup?.Invoke( this, EventArgs.Empty );
        Bar.DisposeItems( t.DropDownItems );
        foreach( BarItemLink l in ItemLinks ) t.DropDownItems.Add( l.Item.MakeToolStripItem( l, true ) );
      };
      t.DropDownItems.Add( new ToolStripMenuItem() );
      return t;
    }
  }
}
