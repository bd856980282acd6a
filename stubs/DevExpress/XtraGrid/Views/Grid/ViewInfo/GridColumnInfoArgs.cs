// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
  /// <summary>Where a column header is drawn.</summary>
  public class GridColumnInfoArgs
  {
    public GridColumnInfoArgs( GridColumn column, Rectangle bounds )
    {
      Column = column;
      Bounds = bounds;
    }

    public GridColumn Column { get; }

    public Rectangle Bounds { get; }
  }
}
