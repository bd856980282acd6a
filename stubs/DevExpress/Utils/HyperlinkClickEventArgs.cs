// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.Utils
{
  /// <summary>The link clicked in a label's text.</summary>
  public class HyperlinkClickEventArgs : EventArgs
  {
    public string Link { get; set; }
    public string Text { get; set; }
  }
}
