// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
  /// <summary>Sizes and brushes the tree list draws with.</summary>
  public class TreeListResourceCache
  {
    public int LevelWidth { get; internal set; }

    public Brush TreeLineBrush { get; internal set; }
  }
}
