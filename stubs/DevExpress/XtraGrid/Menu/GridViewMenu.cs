// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu
{
  /// <summary>A popup menu of a grid view.</summary>
  public class GridViewMenu : DXPopupMenu
  {
    public GridViewMenu( GridView view )
    {
      View = view;
    }

    public GridView View { get; }
  }
}
