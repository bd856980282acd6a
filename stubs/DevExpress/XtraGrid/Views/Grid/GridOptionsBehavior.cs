// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; only stored.</summary>
  public class GridOptionsBehavior
  {
    public bool AutoPopulateColumns { get; set; } = true;
    public bool Editable { get; set; } = true;
  }
}
