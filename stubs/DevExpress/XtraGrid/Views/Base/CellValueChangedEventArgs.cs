// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>The value of the cell at RowHandle and Column became (or is becoming) Value.</summary>
  public class CellValueChangedEventArgs : EventArgs
  {
    public CellValueChangedEventArgs( int rowHandle, GridColumn column, object value )
    {
      RowHandle = rowHandle;
      Column = column;
      Value = value;
    }

    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object Value { get; }
  }
}
