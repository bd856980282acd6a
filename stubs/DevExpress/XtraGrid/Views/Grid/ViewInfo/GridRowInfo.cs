// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
  /// <summary>Where a shown row is drawn.</summary>
  public class GridRowInfo
  {
    public GridRowInfo( int rowHandle, Rectangle bounds )
    {
      RowHandle = rowHandle;
      Bounds = bounds;
    }

    public int RowHandle { get; }

    public Rectangle Bounds { get; }
  }
}
