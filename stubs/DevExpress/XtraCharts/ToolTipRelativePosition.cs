// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A tool tip placed by an offset from its point.</summary>
  [Serializable]
  public class ToolTipRelativePosition : ToolTipPositionBase
  {
    public int OffsetX { get; set; } = 2;

    public int OffsetY { get; set; } = 2;
  }
}
