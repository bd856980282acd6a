// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>The dock panel an event is about.</summary>
  public class DockPanelEventArgs : EventArgs
  {
    public DockPanelEventArgs( DockPanel panel )
    {
      Panel = panel;
    }

    public DockPanel Panel { get; }
  }
}
