// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
  /// <summary>The headers of the shown columns; a column not shown has an empty place.</summary>
  public class GridColumnsInfo : List<GridColumnInfoArgs>
  {
    public GridColumnInfoArgs this[GridColumn column]
    {
      get { return this.FirstOrDefault( i => i.Column == column ) ?? new GridColumnInfoArgs( column, Rectangle.Empty ); }
    }
  }
}
