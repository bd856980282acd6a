// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A panel that scrolls its controls when they do not fit.</summary>
  public class XtraScrollableControl : ScrollableControl
  {
    public XtraScrollableControl()
    {
      AutoScroll = true;
    }
  }
}
