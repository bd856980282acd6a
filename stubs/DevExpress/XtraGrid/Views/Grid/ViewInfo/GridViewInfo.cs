// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
  /// <summary>
  /// Where a grid view draws its parts now, in the grid control's client coordinates: the headers of the
  /// shown columns (ColumnsInfo), the shown rows (RowsInfo), and the appearances painted.
  /// </summary>
  public class GridViewInfo
  {
    internal GridViewInfo( GridView view )
    {
      PaintAppearance = view.Appearance;
      DataGridView grid = view.GridControl?.Grid;
      if( grid == null ) return;
      Point offset = grid.Location;
      foreach( DataGridViewColumn c in grid.Columns )
      {
        GridColumn column = c.Tag as GridColumn;
        if( column == null || !c.Displayed ) continue;
        Rectangle r = grid.GetCellDisplayRectangle( c.Index, -1, false );
        r.Offset( offset );
        ColumnsInfo.Add( new GridColumnInfoArgs( column, r ) );
      }
      foreach( DataGridViewRow row in grid.Rows )
      {
        if( !row.Displayed ) continue;
        Rectangle r = grid.GetRowDisplayRectangle( row.Index, false );
        r.Offset( offset );
        RowsInfo.Add( new GridRowInfo( row.Index, r ) );
      }
    }

    public GridViewAppearances PaintAppearance { get; }

    public GridColumnsInfo ColumnsInfo { get; } = new GridColumnsInfo();

    public List<GridRowInfo> RowsInfo { get; } = new List<GridRowInfo>();
  }
}
