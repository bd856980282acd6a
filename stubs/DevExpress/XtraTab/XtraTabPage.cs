// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
  /// <summary>One page of an XtraTabControl (its Text is the tab's caption).</summary>
  public class XtraTabPage : TabPage
  {
  }
}
