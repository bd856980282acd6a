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
      BarItemLink link = new BarItemLink( item );
      base.Add( link );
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
