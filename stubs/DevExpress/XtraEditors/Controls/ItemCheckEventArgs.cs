// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The item at Index got the check state State.</summary>
  public class ItemCheckEventArgs : EventArgs
  {
    public ItemCheckEventArgs( int index, CheckState state )
    {
      Index = index;
      State = state;
    }

    public int Index { get; }

    public CheckState State { get; }
  }
}
