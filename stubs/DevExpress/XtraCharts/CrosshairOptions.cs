// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The crosshair tip: GroupHeaderPattern ({A}) heads it, each series' CrosshairLabelPattern ({V}) gives a line.</summary>
  [Serializable]
  public class CrosshairOptions : ChartElement
  {
    public string GroupHeaderPattern { get; set; } = "{A}";

    public bool HighlightPoints { get; set; } = true;

    public bool ShowCrosshairLabels { get; set; } = true;
  }
}
