// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A cell to be painted; a handler that paints it itself sets Handled. DisplayText may be changed.</summary>
  public class RowCellCustomDrawEventArgs : EventArgs
  {
    public RowCellCustomDrawEventArgs( Graphics graphics, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText )
    {
      Graphics = graphics;
      Bounds = bounds;
      Appearance = appearance;
      RowHandle = rowHandle;
      Column = column;
      CellValue = cellValue;
      DisplayText = displayText;
    }

    public Graphics Graphics { get; }
    public Rectangle Bounds { get; }
    public AppearanceObject Appearance { get; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }
    public string DisplayText { get; set; }
    public bool Handled { get; set; }
  }
}
