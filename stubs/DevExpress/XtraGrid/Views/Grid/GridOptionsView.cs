// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options; RowAutoHeight and GroupFooterShowMode are used, the others only stored.</summary>
  public class GridOptionsView
  {
    public bool ColumnAutoWidth { get; set; } = true;
    public bool ShowDetailButtons { get; set; } = true;
    public bool ShowGroupPanel { get; set; } = true;
    public bool ShowColumnHeaders { get; set; } = true;
    public bool ShowGroupExpandCollapseButtons { get; set; } = true;
    public bool ShowIndicator { get; set; } = true;
    public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
    public DevExpress.Utils.DefaultBoolean ColumnHeaderAutoHeight { get; set; }
    public bool EnableAppearanceEvenRow { get; set; }
    public bool EnableAppearanceOddRow { get; set; }

    /// <summary>Rows grow to show their whole text; put on the grid.</summary>
    public bool RowAutoHeight { get; set; }

    /// <summary>When groups show their group summaries (printing and export write them under each group).</summary>
    public GroupFooterShowMode GroupFooterShowMode { get; set; } = GroupFooterShowMode.VisibleIfExpanded;
  }
}
