// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsDetail
  {
    public bool AllowZoomDetail { get; set; } = true;
    public bool ShowDetailTabs { get; set; } = true;
    public bool EnableMasterViewMode { get; set; } = true;
    public bool SmartDetailExpand { get; set; } = true;
  }
}
