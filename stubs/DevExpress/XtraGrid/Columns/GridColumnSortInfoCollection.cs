// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>The sorted columns of a view, first sort first; adding one sets its column's SortOrder.</summary>
  public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
  {
    public new void AddRange( IEnumerable<GridColumnSortInfo> infos )
    {
      foreach( GridColumnSortInfo info in infos )
      {
        base.Add( info );
        info.Column.SortOrder = info.SortOrder;
      }
    }
  }
}
