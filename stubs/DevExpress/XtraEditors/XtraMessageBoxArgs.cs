// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>What XtraMessageBox.Show shows: the owner, text, caption, icon and the buttons in display order.</summary>
  public class XtraMessageBoxArgs
  {
    public IWin32Window Owner { get; set; }
    public string Text { get; set; }
    public string Caption { get; set; }
    public DialogResult[] Buttons { get; set; }
    public Icon Icon { get; set; }
  }
}
