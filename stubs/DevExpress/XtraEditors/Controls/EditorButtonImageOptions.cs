// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The image of an editor button, shown on it in place of its caption.</summary>
  public class EditorButtonImageOptions
  {
    public Image Image { get; set; }
  }
}
