// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>Joins the points, in argument order, by a line; markers when MarkerVisibility is True.</summary>
  [Serializable]
  public class LineSeriesView : PointSeriesView
  {
    private DefaultBoolean _MarkerVisibility = DefaultBoolean.Default;

    public LineSeriesView()
    {
      LineStyle = Own( new LineStyle() );
      LineMarkerOptions = PointMarkerOptions;
    }

    public DefaultBoolean MarkerVisibility { get { return _MarkerVisibility; } set { _MarkerVisibility = value; Changed(); } }

    public LineStyle LineStyle { get; }

    public Marker LineMarkerOptions { get; }

    /// <summary>A line view sorts its points by argument; a scatter line keeps their order.</summary>
    internal virtual bool SortsByArgument { get { return true; } }
  }
}
