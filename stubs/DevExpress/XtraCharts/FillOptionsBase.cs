// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Settings of one fill mode.</summary>
  [Serializable]
  public abstract class FillOptionsBase : ChartElement
  {
  }
}
