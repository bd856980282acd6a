// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A plain fast line through many points, in argument order.</summary>
  [Serializable]
  public class SwiftPlotSeriesView : SeriesViewBase
  {
    public SwiftPlotSeriesView()
    {
      LineStyle = Own( new LineStyle() { Thickness = 1 } );
    }

    public LineStyle LineStyle { get; }
  }
}
