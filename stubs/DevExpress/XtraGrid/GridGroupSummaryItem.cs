// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
  /// <summary>A summary worked out for each group of rows; shown under ShowInGroupColumnFooter in the group's footer.</summary>
  public class GridGroupSummaryItem : GridSummaryItem
  {
    public GridGroupSummaryItem() { }

    public GridGroupSummaryItem( SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat )
      : base( summaryType, fieldName, displayFormat )
    {
      ShowInGroupColumnFooter = showInGroupColumnFooter;
    }

    /// <summary>The column under which the summary is shown in the group footer; null shows it in the group's row.</summary>
    public GridColumn ShowInGroupColumnFooter { get; set; }
  }
}
