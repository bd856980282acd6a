// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A push button that stays pressed: a check box drawn as a button.</summary>
  public class CheckButton : CheckBox
  {
    public CheckButton()
    {
      Appearance = System.Windows.Forms.Appearance.Button;
      TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    }
  }
}
