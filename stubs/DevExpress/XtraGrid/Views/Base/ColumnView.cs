// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>A view that shows its rows in columns.</summary>
  public class ColumnView : BaseView
  {
    public GridColumnCollection Columns { get; protected set; }
  }
}
