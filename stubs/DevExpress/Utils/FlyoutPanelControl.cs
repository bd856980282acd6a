// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.Utils
{
  /// <summary>The body of a FlyoutPanel, holding its controls; it fills the flyout panel it belongs to.</summary>
  public class FlyoutPanelControl : PanelControl
  {
    private FlyoutPanel _FlyoutPanel;

    public FlyoutPanel FlyoutPanel
    {
      get { return _FlyoutPanel; }
      set
      {
        _FlyoutPanel = value;
        Dock = DockStyle.Fill;
      }
    }
  }
}
