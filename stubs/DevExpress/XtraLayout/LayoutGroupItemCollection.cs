// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;

namespace DevExpress.XtraLayout
{
  /// <summary>The items of a layout group.</summary>
  public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
  {
    private readonly LayoutControlGroup _Group;

    internal LayoutGroupItemCollection( LayoutControlGroup group ) { _Group = group; }

    public void AddRange( BaseLayoutItem[] items )
    {
      foreach( BaseLayoutItem i in items ) Add( i );
    }

    protected override void InsertItem( int index, BaseLayoutItem item )
    {
      item.Parent = _Group;
      base.InsertItem( index, item );
      _Group.Owner?.LayoutChanged();
    }

    protected override void RemoveItem( int index )
    {
      base.RemoveItem( index );
      _Group.Owner?.LayoutChanged();
    }
  }
}
