// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Localization
{
  /// <summary>Gives the grid's menu texts (in English).</summary>
  public class GridLocalizer
  {
    public static GridLocalizer Active { get; set; } = new GridLocalizer();

    public virtual string GetLocalizedString( GridStringId id )
    {
      switch( id )
      {
        case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
        case GridStringId.MenuColumnSortDescending: return "Sort Descending";
        case GridStringId.MenuColumnClearSorting: return "Clear Sorting";
        case GridStringId.MenuColumnBestFit: return "Best Fit";
        case GridStringId.MenuColumnAutoFilterRowShow: return "Show Auto Filter Row";
        case GridStringId.MenuColumnAutoFilterRowHide: return "Hide Auto Filter Row";
        case GridStringId.MenuColumnFilterEditor: return "Filter Editor...";
        case GridStringId.MenuColumnRemoveColumn: return "Hide This Column";
        default: return id.ToString();
      }
    }
  }
}
