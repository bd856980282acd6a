// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The label of a bar, drawn above the bar.</summary>
  [Serializable]
  public class SideBySideBarSeriesLabel : SeriesLabelBase
  {
  }
}
