// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
  /// <summary>The links of a bar, popup menu or sub item; Changed tells the owner to rebuild what it shows.</summary>
  public class BarItemLinkCollection : List<BarItemLink>
  {
    public event EventHandler Changed;

    public new BarItemLink Add( BarItem item )
    {
      return Insert( Count, item );
    }

    /// <summary>Shows the item at the given place among the links.</summary>
    public BarItemLink Insert( int index, BarItem item )
    {
      BarItemLink link = item is BarButtonItem ? new BarButtonItemLink( item ) : new BarItemLink( item );
      base.Insert( index, link );
      item.Links.Add( link );
      Changed?.Invoke( this, EventArgs.Empty );
      return link;
    }

    public new void Clear()
    {
      foreach( BarItemLink link in this ) link.Item.Links.Remove( link );
      base.Clear();
      Changed?.Invoke( this, EventArgs.Empty );
    }
  }
}
