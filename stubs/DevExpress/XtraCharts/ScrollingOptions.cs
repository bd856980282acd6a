// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Whether the diagram scrolls by dragging with the mouse (when scrolling is enabled).</summary>
  [Serializable]
  public class ScrollingOptions : ChartElement
  {
    public bool UseMouse { get; set; } = true;

    public bool UseKeyboard { get; set; } = true;
  }
}
