// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A view that shows its rows in columns.</summary>
  public class ColumnView : BaseView
  {
    public GridColumnCollection Columns { get; protected set; }

    /// <summary>Lets the owner order two rows of a column itself.</summary>
    public event CustomColumnSortEventHandler CustomColumnSort;

    /// <summary>The order of two rows as the CustomColumnSort handler gives it; null when no handler decides.</summary>
    protected int? CompareByCustomSort( GridColumn column, int listSourceRowIndex1, int listSourceRowIndex2, object value1, object value2 )
    {
      if( CustomColumnSort == null ) return null;
      var e = new CustomColumnSortEventArgs( column, listSourceRowIndex1, listSourceRowIndex2, value1, value2 );
      CustomColumnSort( this, e );
      return e.Handled ? e.Result : (int?)null;
    }
  }
}
