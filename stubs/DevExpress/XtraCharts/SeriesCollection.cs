// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraCharts
{
  /// <summary>The series of a chart; between BeginUpdate and EndUpdate the chart is not repainted.</summary>
  [Serializable]
  public class SeriesCollection : Collection<Series>
  {
    private readonly ChartElement _Owner;
    private int _UpdateCount;

    internal SeriesCollection( ChartElement owner ) { _Owner = owner; }

    public Series this[ string name ] { get { return this.FirstOrDefault( s => s.Name == name ); } }

    public void AddRange( Series[] series )
    {
      foreach( Series s in series ) Add( s );
    }

    public void BeginUpdate() { _UpdateCount++; }

    public void EndUpdate()
    {
      if( _UpdateCount > 0 ) _UpdateCount--;
      Changed();
    }

    protected override void InsertItem( int index, Series item )
    {
      item.Parent = _Owner;
      base.InsertItem( index, item );
      Changed();
    }

    protected override void RemoveItem( int index )
    {
      base.RemoveItem( index );
      Changed();
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      Changed();
    }

    private void Changed()
    {
      if( _UpdateCount == 0 ) _Owner.Changed();
    }
  }
}
