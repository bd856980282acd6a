// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Asks for the editor of the cell at RowHandle and Column; a handler may set RepositoryItem.</summary>
  public class CustomRowCellEditEventArgs : EventArgs
  {
    public CustomRowCellEditEventArgs( int rowHandle, GridColumn column, RepositoryItem repositoryItem )
    {
      RowHandle = rowHandle;
      Column = column;
      RepositoryItem = repositoryItem;
    }

    public int RowHandle { get; }
    public GridColumn Column { get; }
    public RepositoryItem RepositoryItem { get; set; }
  }
}
