// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Data
{
  /// <summary>How a grid column sorts the rows: not, rising or falling.</summary>
  public enum ColumnSortOrder
  {
    None,
    Ascending,
    Descending
  }
}
