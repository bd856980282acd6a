// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Scale settings of an axis.</summary>
  [Serializable]
  public abstract class ScaleGridOptionsBase : ChartElement
  {
    public bool AutoGrid { get; set; } = true;
  }
}
