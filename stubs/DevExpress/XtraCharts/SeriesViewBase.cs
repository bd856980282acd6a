// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>How a series is drawn; Color empty takes the chart palette's colour for the series.</summary>
  [Serializable]
  public abstract class SeriesViewBase : ChartElement
  {
    private Color _Color = Color.Empty;

    public Color Color { get { return _Color; } set { _Color = value; Changed(); } }

    public bool ColorEach { get; set; }

    internal static SeriesViewBase Create( ViewType viewType )
    {
      switch( viewType )
      {
        case ViewType.Bar: return new SideBySideBarSeriesView();
        case ViewType.StackedBar: return new StackedBarSeriesView();
        case ViewType.Point: return new PointSeriesView();
        case ViewType.ScatterLine: return new ScatterLineSeriesView();
        case ViewType.Area: return new AreaSeriesView();
        case ViewType.SwiftPlot: return new SwiftPlotSeriesView();
        default: return new LineSeriesView();
      }
    }
  }
}
