// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Localization
{
  /// <summary>The strings of the grid's own menus.</summary>
  public enum GridStringId
  {
    MenuColumnSortAscending,
    MenuColumnSortDescending,
    MenuColumnClearSorting,
    MenuColumnBestFit,
    MenuColumnAutoFilterRowShow,
    MenuColumnAutoFilterRowHide,
    MenuColumnFilterEditor,
    MenuColumnRemoveColumn
  }
}
