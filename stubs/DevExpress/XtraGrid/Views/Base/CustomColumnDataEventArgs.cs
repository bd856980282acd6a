// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>Asks for the value of an unbound column's cell (IsGetData): the handler sets Value.</summary>
  public class CustomColumnDataEventArgs : EventArgs
  {
    public CustomColumnDataEventArgs( GridColumn column, int listSourceRowIndex, object value, bool isGetData )
    {
      Column = column;
      ListSourceRowIndex = listSourceRowIndex;
      Value = value;
      IsGetData = isGetData;
    }

    public GridColumn Column { get; }

    public int ListSourceRowIndex { get; }

    public object Value { get; set; }

    public bool IsGetData { get; }

    public bool IsSetData { get { return !IsGetData; } }
  }
}
