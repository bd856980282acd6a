// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
  /// <summary>The popup menu of a column header.</summary>
  public class GridViewColumnMenu : GridViewMenu
  {
    public GridViewColumnMenu( GridView view, GridColumn column ) : base( view )
    {
      Column = column;
    }

    public GridColumn Column { get; }
  }
}
