// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Data
{
  /// <summary>The kind of a summary over a column's values.</summary>
  public enum SummaryItemType
  {
    Sum,
    Min,
    Max,
    Count,
    Average,
    Custom,
    None
  }
}
