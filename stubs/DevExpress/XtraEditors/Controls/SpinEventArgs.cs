// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>Raised before a spin button changes the value; Handled keeps the spin from changing it.</summary>
  public class SpinEventArgs : EventArgs
  {
    public SpinEventArgs( bool isSpinUp ) { IsSpinUp = isSpinUp; }

    public bool IsSpinUp { get; }

    public bool Handled { get; set; }
  }
}
