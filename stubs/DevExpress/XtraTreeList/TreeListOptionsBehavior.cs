// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>How the tree list behaves.</summary>
  public class TreeListOptionsBehavior
  {
    public bool Editable { get; set; } = true;

    public bool ReadOnly { get; set; }

    public bool ImmediateEditor { get; set; } = true;

    public TreeListEditorShowMode EditorShowMode { get; set; } = TreeListEditorShowMode.Default;

    public bool AllowExpandOnDblClick { get; set; } = true;

    public bool AutoPopulateColumns { get; set; } = true;

    public bool ResizeNodes { get; set; } = true;
  }
}
