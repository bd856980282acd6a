// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Bars of several series standing side by side at each argument.</summary>
  [Serializable]
  public class SideBySideBarSeriesView : BarSeriesView
  {
  }
}
