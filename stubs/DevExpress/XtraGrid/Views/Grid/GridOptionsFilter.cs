// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsFilter
  {
    public bool AllowColumnMRUFilterList { get; set; } = true;
    public bool AllowFilterEditor { get; set; } = true;
    public bool AllowFilterIncrementalSearch { get; set; } = true;
    public bool AllowMRUFilterList { get; set; } = true;
    public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
  }
}
