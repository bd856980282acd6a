// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraCharts
{
  /// <summary>The titles of a chart, drawn top down in order.</summary>
  [Serializable]
  public class ChartTitleCollection : Collection<ChartTitle>
  {
    private readonly ChartElement _Owner;

    internal ChartTitleCollection( ChartElement owner ) { _Owner = owner; }

    public void AddRange( ChartTitle[] titles )
    {
      foreach( ChartTitle t in titles ) Add( t );
    }

    protected override void InsertItem( int index, ChartTitle item )
    {
      base.InsertItem( index, _Owner.Own( item ) );
    }

    protected override void RemoveItem( int index )
    {
      base.RemoveItem( index );
      _Owner.Changed();
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      _Owner.Changed();
    }
  }
}
