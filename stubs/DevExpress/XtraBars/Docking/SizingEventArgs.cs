// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>A dock panel being resized and its new size.</summary>
  public class SizingEventArgs : DockPanelEventArgs
  {
    public SizingEventArgs( DockPanel panel, Size newSize ) : base( panel )
    {
      NewSize = newSize;
    }

    public Size NewSize { get; }
  }
}
