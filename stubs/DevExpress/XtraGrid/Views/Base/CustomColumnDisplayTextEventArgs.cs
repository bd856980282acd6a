// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A cell's value about to be shown; the handler may set the text shown.</summary>
  public class CustomColumnDisplayTextEventArgs : EventArgs
  {
    public CustomColumnDisplayTextEventArgs( GridColumn column, int listSourceRowIndex, object value, string displayText )
    {
      Column = column;
      ListSourceRowIndex = listSourceRowIndex;
      Value = value;
      DisplayText = displayText;
    }

    public GridColumn Column { get; }

    public int ListSourceRowIndex { get; }

    public object Value { get; }

    public string DisplayText { get; set; }
  }
}
