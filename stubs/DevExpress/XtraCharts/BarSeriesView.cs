// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Draws a bar from the zero level to each point; BarWidth is in argument units.</summary>
  [Serializable]
  public abstract class BarSeriesView : SeriesViewBase
  {
    private double _BarWidth = 0.6;

    protected BarSeriesView()
    {
      Border = Own( new BorderOptions() );
      FillStyle = Own( new FillStyle2D() );
    }

    public double BarWidth { get { return _BarWidth; } set { _BarWidth = value; Changed(); } }

    public BorderOptions Border { get; }

    public FillStyle2D FillStyle { get; }
  }
}
