// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid
{
  /// <summary>What a column sorts by: its values, display texts, or a handler's comparison.</summary>
  public enum ColumnSortMode
  {
    Default,
    Value,
    DisplayText,
    Custom
  }
}
