// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
  /// <summary>The series of a chart; a series added without a view takes the template's.</summary>
  public class SeriesCollection : IEnumerable<Series>
  {
    private readonly List<Series> _Series = new List<Series>();
    private readonly ChartControl _Chart;

    internal SeriesCollection(ChartControl chart)
    {
      _Chart = chart;
    }

    public int Count { get { return _Series.Count; } }

    public Series this[int index] { get { return _Series[index]; } }

    public int Add(Series series)
    {
      if (series.View == null && _Chart.SeriesTemplate.View != null)
        series.View = _Chart.SeriesTemplate.View.CloneView();
      series.Points.Changed = _Chart.Invalidate;
      _Series.Add(series);
      _Chart.Invalidate();
      return _Series.Count - 1;
    }

    public void AddRange(Series[] series)
    {
      foreach (var s in series)
        Add(s);
    }

    public void Clear()
    {
      _Series.Clear();
      _Chart.Invalidate();
    }

    public IEnumerator<Series> GetEnumerator()
    {
      return _Series.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _Series.GetEnumerator();
    }
  }
}
