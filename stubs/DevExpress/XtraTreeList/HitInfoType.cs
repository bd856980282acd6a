// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>What part of a tree list lies under a point.</summary>
  public enum HitInfoType
  {
    None,
    Empty,
    Row,
    Cell,
    Button,
    StateImage,
    SelectImage,
    Check,
    Column,
    ColumnButton
  }
}
