// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsSelection
  {
    public bool EnableAppearanceFocusedCell { get; set; } = true;
    public bool EnableAppearanceFocusedRow { get; set; } = true;
    public bool EnableAppearanceHideSelection { get; set; } = true;
  }
}
