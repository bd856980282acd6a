// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.Utils
{
  /// <summary>A tool tip of several items (texts, images); the stand-in shows the texts as lines and the first image.</summary>
  public class SuperToolTip
  {
    public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
  }
}
