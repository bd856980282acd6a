// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid
{
  /// <summary>A column's summary over all the view's rows, shown in the view's footer under the column.</summary>
  public class GridColumnSummaryItem : GridSummaryItem
  {
  }
}
