// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A record navigator bar of a data control; only its settings are kept.</summary>
  public class ControlNavigator : Control
  {
  }
}
