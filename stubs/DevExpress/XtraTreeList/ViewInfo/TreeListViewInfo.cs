// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList.ViewInfo
{
  /// <summary>What the tree list drew last: the colours in use and its drawing resources.</summary>
  public class TreeListViewInfo
  {
    public TreeListAppearanceCollection PaintAppearance { get; internal set; } = new TreeListAppearanceCollection();

    public TreeListResourceCache RC { get; } = new TreeListResourceCache();
  }
}
