// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors;

namespace DevExpress.Utils
{
  /// <summary>A panel that flies out over its form when shown; it stays hidden until then.</summary>
  public class FlyoutPanel : PanelControl
  {
    public FlyoutPanel()
    {
      Visible = false;
    }
  }
}
