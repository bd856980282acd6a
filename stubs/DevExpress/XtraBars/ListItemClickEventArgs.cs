// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars
{
  /// <summary>The index of the string clicked in a BarListItem.</summary>
  public class ListItemClickEventArgs : EventArgs
  {
    public ListItemClickEventArgs( BarItem item, int index )
    {
      Item = item;
      Index = index;
    }

    public BarItem Item { get; }
    public int Index { get; }
  }
}
