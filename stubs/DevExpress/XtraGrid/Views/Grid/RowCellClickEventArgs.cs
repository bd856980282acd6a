// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>A click on a cell: the mouse, the row and column, and the cell's value.</summary>
  public class RowCellClickEventArgs : MouseEventArgs
  {
    public RowCellClickEventArgs( MouseEventArgs e, int rowHandle, GridColumn column, object cellValue )
      : base( e.Button, e.Clicks, e.X, e.Y, e.Delta )
    {
      RowHandle = rowHandle;
      Column = column;
      CellValue = cellValue;
    }

    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }

    /// <summary>Set by a handler that dealt with the click.</summary>
    public bool Handled { get; set; }
  }
}
