// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>When a group's footer (its group summaries) is shown: never, while the group is open, or always.</summary>
  public enum GroupFooterShowMode
  {
    Hidden,
    VisibleIfExpanded,
    VisibleAlways
  }
}
