// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout
{
  /// <summary>Whether an item may be dragged or dropped on when the layout is customized.</summary>
  public enum ItemDragDropMode
  {
    Default,
    Allow,
    Forbid,
    UseParentOptions
  }
}
