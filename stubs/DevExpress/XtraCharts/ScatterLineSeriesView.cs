// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The points of the series joined by a line in argument order, markers optional.</summary>
  public class ScatterLineSeriesView : SeriesViewBase
  {
    public DefaultBoolean MarkerVisibility { get; set; } = DefaultBoolean.Default;

    internal override SeriesViewBase CloneView()
    {
      return new ScatterLineSeriesView { Color = Color, MarkerVisibility = MarkerVisibility };
    }
  }
}
