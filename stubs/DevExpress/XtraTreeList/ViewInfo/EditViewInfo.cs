// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraTreeList.ViewInfo
{
  /// <summary>Where a cell's content (its text) is drawn.</summary>
  public class EditViewInfo
  {
    internal EditViewInfo( Rectangle bounds, Rectangle contentRect )
    {
      Bounds = bounds;
      ContentRect = contentRect;
    }

    public Rectangle Bounds { get; }

    public Rectangle ContentRect { get; }
  }
}
