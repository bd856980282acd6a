// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
  /// <summary>The points of a series; the chart redraws when they change (after EndUpdate).</summary>
  public class SeriesPointCollection : IEnumerable<SeriesPoint>
  {
    private readonly List<SeriesPoint> _Points = new List<SeriesPoint>();
    private int _UpdateCount;

    internal System.Action Changed;

    public int Count { get { return _Points.Count; } }

    public SeriesPoint this[int index] { get { return _Points[index]; } }

    public int Add(SeriesPoint point)
    {
      _Points.Add(point);
      OnChanged();
      return _Points.Count - 1;
    }

    public void AddRange(SeriesPoint[] points)
    {
      _Points.AddRange(points);
      OnChanged();
    }

    public void Clear()
    {
      _Points.Clear();
      OnChanged();
    }

    public void BeginUpdate()
    {
      _UpdateCount++;
    }

    public void EndUpdate()
    {
      if (_UpdateCount > 0)
        _UpdateCount--;
      OnChanged();
    }

    private void OnChanged()
    {
      if (_UpdateCount == 0)
        Changed?.Invoke();
    }

    public IEnumerator<SeriesPoint> GetEnumerator()
    {
      return _Points.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _Points.GetEnumerator();
    }
  }
}
