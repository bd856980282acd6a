// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars
{
  /// <summary>The bar item clicked and the link it was clicked through.</summary>
  public class ItemClickEventArgs : EventArgs
  {
    public ItemClickEventArgs( BarItem item, BarItemLink link )
    {
      Item = item;
      Link = link;
    }

    public BarItem Item { get; }
    public BarItemLink Link { get; }
  }
}
