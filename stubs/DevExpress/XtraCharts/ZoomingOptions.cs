// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Whether the diagram zooms by the mouse wheel (when zooming is enabled).</summary>
  [Serializable]
  public class ZoomingOptions : ChartElement
  {
    public bool UseMouseWheel { get; set; } = true;

    public bool UseKeyboard { get; set; } = true;
  }
}
