// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.Utils
{
  /// <summary>Raised when a layout saved under another version is restored; PreviousVersion is that version.</summary>
  public class LayoutUpgradeEventArgs : EventArgs
  {
    public LayoutUpgradeEventArgs( string previousVersion )
    {
      PreviousVersion = previousVersion;
    }

    public string PreviousVersion { get; }
  }
}
