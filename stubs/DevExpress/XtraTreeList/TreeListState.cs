// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>What the tree list is doing now.</summary>
  public enum TreeListState
  {
    Regular,
    Editing,
    NodePressed,
    ColumnDragging
  }
}
