// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsCustomization
  {
    public bool AllowColumnMoving { get; set; } = true;
    public bool AllowRowSizing { get; set; }
    public bool AllowColumnResizing { get; set; } = true;
    public bool AllowFilter { get; set; } = true;
    public bool AllowGroup { get; set; } = true;
    public bool AllowQuickHideColumns { get; set; } = true;
    public bool AllowSort { get; set; } = true;
    public DevExpress.Utils.DefaultBoolean AllowMergedGrouping { get; set; }
  }
}
