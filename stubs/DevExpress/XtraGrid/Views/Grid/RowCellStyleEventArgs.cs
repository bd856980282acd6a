// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>A cell about to be shown; a handler may change its Appearance (colours, font).</summary>
  public class RowCellStyleEventArgs : EventArgs
  {
    public RowCellStyleEventArgs( int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance )
    {
      RowHandle = rowHandle;
      Column = column;
      CellValue = cellValue;
      Appearance = appearance;
    }

    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }
    public AppearanceObject Appearance { get; }
  }
}
