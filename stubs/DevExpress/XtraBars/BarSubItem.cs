// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A sub menu: shows its own item links in a drop down.</summary>
  public class BarSubItem : BarItem
  {
    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
      // The drop down is filled each time it opens, so links added later show too.
      t.DropDownOpening += ( s, e ) =>
      {
        t.DropDownItems.Clear();
        foreach( BarItemLink l in ItemLinks ) t.DropDownItems.Add( l.Item.MakeToolStripItem( l, true ) );
      };
      t.DropDownItems.Add( new ToolStripMenuItem() );
      return t;
    }
  }
}
