// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
  /// <summary>The items of a BarManager.</summary>
  public class BarManagerItems : List<BarItem>
  {
    private readonly BarManager _Manager;

    /// <summary>The item of that name; null when there is none.</summary>
    public BarItem this[string name] { get { return Find( i => i.Name == name ); } }

    public BarManagerItems( BarManager manager )
    {
      _Manager = manager;
    }

    public new void Add( BarItem item )
    {
      if( Contains( item ) ) return;
      base.Add( item );
      item.Manager = _Manager;
    }

    public new void AddRange( IEnumerable<BarItem> items )
    {
      foreach( BarItem item in items ) Add( item );
    }
  }
}
