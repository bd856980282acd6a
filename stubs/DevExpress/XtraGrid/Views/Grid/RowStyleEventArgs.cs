// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Asks for the look of a row; the colours and font the handler sets are used for its cells.</summary>
  public class RowStyleEventArgs : EventArgs
  {
    public RowStyleEventArgs( int rowHandle, AppearanceObject appearance )
    {
      RowHandle = rowHandle;
      Appearance = appearance;
    }

    public int RowHandle { get; }

    public AppearanceObject Appearance { get; }

    public bool HighPriority { get; set; }
  }
}
