// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
  /// <summary>An item holding one control, sized to the item (less its padding and its text).</summary>
  public class LayoutControlItem : BaseLayoutItem
  {
    private Control _Control;

    public Control Control { get { return _Control; } set { _Control = value; Changed(); } }
  }
}
