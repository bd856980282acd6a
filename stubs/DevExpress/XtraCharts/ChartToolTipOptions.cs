// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Tool tip settings of a chart.</summary>
  [Serializable]
  public class ChartToolTipOptions : ChartElement
  {
    public ToolTipPositionBase ToolTipPosition { get; set; } = new ToolTipRelativePosition();
  }
}
