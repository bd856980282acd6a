// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Bars of several series stacked on each other at each argument, in series order.</summary>
  [Serializable]
  public class StackedBarSeriesView : BarSeriesView
  {
  }
}
