// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Menu
{
  /// <summary>The items of a menu, in order.</summary>
  public class DXMenuItemCollection : Collection<DXMenuItem>
  {
    public void AddRange( DXMenuItem[] items )
    {
      foreach( DXMenuItem i in items ) Add( i );
    }
  }
}
