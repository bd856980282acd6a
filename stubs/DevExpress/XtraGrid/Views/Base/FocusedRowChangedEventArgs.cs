// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>The row handles focused before and after a change.</summary>
  public class FocusedRowChangedEventArgs : EventArgs
  {
    public FocusedRowChangedEventArgs( int prevFocusedRowHandle, int focusedRowHandle )
    {
      PrevFocusedRowHandle = prevFocusedRowHandle;
      FocusedRowHandle = focusedRowHandle;
    }

    public int PrevFocusedRowHandle { get; }
    public int FocusedRowHandle { get; }
  }
}
