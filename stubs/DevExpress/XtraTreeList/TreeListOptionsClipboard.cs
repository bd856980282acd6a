// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
  /// <summary>Whether Ctrl+C copies the selected nodes' texts (with their parents' when CopyNodeHierarchy).</summary>
  public class TreeListOptionsClipboard
  {
    public DefaultBoolean AllowCopy { get; set; } = DefaultBoolean.Default;

    public DefaultBoolean CopyNodeHierarchy { get; set; } = DefaultBoolean.Default;
  }
}
