// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>What lies under a point of the chart: the diagram, and the series point nearest within a few pixels.</summary>
  public class ChartHitInfo
  {
    internal ChartHitInfo( Diagram diagram, Series series, SeriesPoint point )
    {
      Diagram = diagram;
      Series = series;
      SeriesPoint = point;
    }

    public Diagram Diagram { get; }

    public bool InDiagram { get { return Diagram != null; } }

    public Series Series { get; }

    public SeriesPoint SeriesPoint { get; }

    public bool InSeries { get { return Series != null; } }
  }
}
