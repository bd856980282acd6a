// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>Holds the controls of a dock panel.</summary>
  public class ControlContainer : Panel
  {
  }
}
