// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>Whether several nodes may be selected (Ctrl and Shift clicks).</summary>
  public class TreeListOptionsSelection
  {
    public bool MultiSelect { get; set; }

    public bool EnableAppearanceFocusedCell { get; set; } = true;

    public bool EnableAppearanceFocusedRow { get; set; } = true;
  }
}
