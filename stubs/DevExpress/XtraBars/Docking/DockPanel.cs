// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>A dockable panel: a panel with its docking style and the place and size it has when floating.</summary>
  public class DockPanel : Panel
  {
    public new DockingStyle Dock { get; set; } = DockingStyle.Float;
    public Point FloatLocation { get; set; }
    public Size FloatSize { get; set; }
  }
}
