// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A cell of a grid view: its row handle and column.</summary>
  public class GridCell
  {
    public GridCell( int rowHandle, GridColumn column )
    {
      RowHandle = rowHandle;
      Column = column;
    }

    public int RowHandle { get; }

    public GridColumn Column { get; }
  }
}
