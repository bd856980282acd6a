// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A view that shows its rows in columns.</summary>
  public class ColumnView : BaseView
  {
    public GridColumnCollection Columns { get; protected set; }

    /// <summary>Lets the owner decide how two rows compare when a column is sorted.</summary>
    public event CustomColumnSortEventHandler CustomColumnSort;

    /// <summary>Asks the CustomColumnSort handlers; null when none handled the pair.</summary>
    protected int? RaiseCustomColumnSort( CustomColumnSortEventArgs e )
    {
      CustomColumnSort?.Invoke( this, e );
      return e.Handled ? e.Result : (int?)null;
    }
  }
}
