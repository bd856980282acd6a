// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Joins the points in the order they were added.</summary>
  [Serializable]
  public class ScatterLineSeriesView : LineSeriesView
  {
    internal override bool SortsByArgument { get { return false; } }
  }
}
