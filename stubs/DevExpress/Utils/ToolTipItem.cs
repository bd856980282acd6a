// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>One item of a SuperToolTip: a text and/or an image.</summary>
  public class ToolTipItem
  {
    public string Text { get; set; } = "";

    public Image Image { get; set; }
  }
}
