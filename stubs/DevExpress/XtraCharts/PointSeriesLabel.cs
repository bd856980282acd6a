// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The label of a point, with a line from the point to it.</summary>
  public class PointSeriesLabel : SeriesLabelBase
  {
    public DefaultBoolean LineVisibility { get; set; } = DefaultBoolean.Default;
  }
}
