// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A list of strings shown as a sub menu, one entry a string; clicking an entry raises ListItemClick with
  /// its index. GetItemData is raised each time the list opens, before the entries are made.
  /// </summary>
  public class BarListItem : BarItem
  {
    public event ListItemClickEventHandler ListItemClick;

    public event EventHandler GetItemData;

    public List<string> Strings { get; } = new List<string>();

    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
      t.DropDownOpening += ( s, e ) =>
      {
        GetItemData?.Invoke( this, EventArgs.Empty );
        t.DropDownItems.Clear();
        for( int i = 0; i < Strings.Count; i++ )
        {
          int index = i;
          ToolStripMenuItem entry = new ToolStripMenuItem( Strings[i] );
          entry.Click += ( s2, e2 ) => ListItemClick?.Invoke( this, new ListItemClickEventArgs( this, index ) );
          t.DropDownItems.Add( entry );
        }
      };
      t.DropDownItems.Add( new ToolStripMenuItem() );
      return t;
    }
  }
}
