// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Columns
{
  /// <summary>Where a column is held while the others scroll: nowhere, at the left or at the right.</summary>
  public enum FixedStyle
  {
    None,
    Left,
    Right
  }
}
