// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>A column and the way it sorts the rows.</summary>
  public class GridColumnSortInfo
  {
    public GridColumnSortInfo( GridColumn column, ColumnSortOrder sortOrder )
    {
      Column = column;
      SortOrder = sortOrder;
    }

    public GridColumn Column { get; }

    public ColumnSortOrder SortOrder { get; }
  }
}
