// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>How axis labels that overlap are resolved.</summary>
  [Serializable]
  public class ResolveOverlappingOptions : ChartElement
  {
    public bool AllowHide { get; set; } = true;
    public bool AllowRotate { get; set; } = true;
    public bool AllowStagger { get; set; } = true;
    public int MinIndent { get; set; } = 5;
  }
}
