// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsMenu
  {
    public bool EnableColumnMenu { get; set; } = true;
    public bool ShowAutoFilterRowItem { get; set; } = true;
    public bool EnableFooterMenu { get; set; } = true;
    public bool EnableGroupPanelMenu { get; set; } = true;
    public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
    public bool ShowGroupSortSummaryItems { get; set; } = true;
  }
}
