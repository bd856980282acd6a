// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Where a chart tool tip stands.</summary>
  [Serializable]
  public abstract class ToolTipPositionBase : ChartElement
  {
  }
}
