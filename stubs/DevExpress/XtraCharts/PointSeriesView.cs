// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Draws a marker at each point.</summary>
  [Serializable]
  public class PointSeriesView : SeriesViewBase
  {
    public PointSeriesView()
    {
      PointMarkerOptions = Own( new Marker() );
    }

    public Marker PointMarkerOptions { get; }
  }
}
