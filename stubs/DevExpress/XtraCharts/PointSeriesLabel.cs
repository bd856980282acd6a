// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The label of a point, line or area series point, drawn above the point.</summary>
  [Serializable]
  public class PointSeriesLabel : SeriesLabelBase
  {
  }
}
