// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>Tells that another column got the focus.</summary>
  public class FocusedColumnChangedEventArgs : EventArgs
  {
    public FocusedColumnChangedEventArgs( GridColumn prevFocusedColumn, GridColumn focusedColumn )
    {
      PrevFocusedColumn = prevFocusedColumn;
      FocusedColumn = focusedColumn;
    }

    public GridColumn PrevFocusedColumn { get; }

    public GridColumn FocusedColumn { get; }
  }
}
