// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A user control.</summary>
  public class XtraUserControl : UserControl
  {
  }
}
