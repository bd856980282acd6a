// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>How the tree lines between nodes are drawn.</summary>
  public enum LineStyle
  {
    None,
    Percent50,
    Dark,
    Light,
    Wide,
    Large,
    Solid
  }
}
