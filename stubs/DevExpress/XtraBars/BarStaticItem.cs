// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A text shown on a bar (status text).</summary>
  public class BarStaticItem : BarItem
  {
    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      return new ToolStripLabel();
    }
  }
}
