// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraCharts
{
  /// <summary>The points of a series; between BeginUpdate and EndUpdate the chart is not repainted.</summary>
  [Serializable]
  public class SeriesPointCollection : IEnumerable<SeriesPoint>
  {
    private readonly List<SeriesPoint> _Points = new List<SeriesPoint>();
    private readonly Series _Owner;
    private int _UpdateCount;

    internal SeriesPointCollection( Series owner ) { _Owner = owner; }

    public int Count { get { return _Points.Count; } }

    public SeriesPoint this[ int index ] { get { return _Points[ index ]; } }

    public int Add( SeriesPoint point )
    {
      point.Parent = _Owner;
      _Points.Add( point );
      Changed();
      return _Points.Count - 1;
    }

    public void AddRange( IEnumerable<SeriesPoint> points )
    {
      foreach( SeriesPoint p in points )
      {
        p.Parent = _Owner;
        _Points.Add( p );
      }
      Changed();
    }

    public void Remove( SeriesPoint point )
    {
      _Points.Remove( point );
      Changed();
    }

    public void RemoveAt( int index )
    {
      _Points.RemoveAt( index );
      Changed();
    }

    public void Clear()
    {
      _Points.Clear();
      Changed();
    }

    public void BeginUpdate() { _UpdateCount++; }

    public void EndUpdate()
    {
      if( _UpdateCount > 0 ) _UpdateCount--;
      Changed();
    }

    private void Changed()
    {
      if( _UpdateCount == 0 ) _Owner.Changed();
    }

    public IEnumerator<SeriesPoint> GetEnumerator() { return _Points.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return _Points.GetEnumerator(); }
  }
}
