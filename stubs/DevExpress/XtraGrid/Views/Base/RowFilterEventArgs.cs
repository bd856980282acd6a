// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>Asks whether a data source row is shown: the handler sets Visible and Handled.</summary>
  public class RowFilterEventArgs : EventArgs
  {
    public RowFilterEventArgs( int listSourceRow, bool visible )
    {
      ListSourceRow = listSourceRow;
      Visible = visible;
    }

    public int ListSourceRow { get; }

    public bool Visible { get; set; }

    public bool Handled { get; set; }
  }
}
