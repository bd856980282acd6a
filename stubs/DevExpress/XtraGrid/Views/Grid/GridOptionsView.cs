// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsView
  {
    public bool ColumnAutoWidth { get; set; } = true;
    public bool ShowDetailButtons { get; set; } = true;
    public bool ShowGroupPanel { get; set; } = true;
    public bool ShowIndicator { get; set; } = true;
  }
}
