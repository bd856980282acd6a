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

    /// <summary>True: the text's tags are taken out, and its &lt;href=...&gt; parts become links that raise HyperlinkClick.</summary>
    public DevExpress.Utils.DefaultBoolean AllowHtmlText { get; set; }

    public event DevExpress.Utils.HyperlinkClickEventHandler HyperlinkClick;

    internal void RaiseHyperlinkClick( object sender, DevExpress.Utils.HyperlinkClickEventArgs e )
    {
      HyperlinkClick?.Invoke( sender, e );
    }
  }
}
