// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.ObjectModel;

namespace DevExpress.XtraCharts
{
  /// <summary>The names of the data members a bound series takes its point values from.</summary>
  [Serializable]
  public class ValueDataMemberCollection : Collection<string>
  {
    private readonly Series _Owner;

    internal ValueDataMemberCollection( Series owner ) { _Owner = owner; }

    public void AddRange( string[] members )
    {
      foreach( string m in members ) base.InsertItem( Count, m );
      _Owner.BindData();
    }

    protected override void InsertItem( int index, string item )
    {
      base.InsertItem( index, item );
      _Owner.BindData();
    }

    protected override void ClearItems()
    {
      base.ClearItems();
      _Owner.BindData();
    }
  }
}
