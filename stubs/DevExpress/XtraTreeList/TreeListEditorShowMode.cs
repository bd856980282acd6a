// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>When a cell editor opens.</summary>
  public enum TreeListEditorShowMode
  {
    Default,
    MouseDown,
    MouseUp,
    Click,
    MouseDownFocused,
    DoubleClick
  }
}
