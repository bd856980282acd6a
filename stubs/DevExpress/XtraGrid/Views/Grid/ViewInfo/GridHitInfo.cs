// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
  /// <summary>What lies at a point of a grid view: a column header (InColumnPanel, Column) or a row.</summary>
  public class GridHitInfo
  {
    public bool InColumnPanel { get; internal set; }
    public GridColumn Column { get; internal set; }
    public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    public bool InRow { get { return RowHandle != GridControl.InvalidRowHandle; } }

    /// <summary>The point is on a data row.</summary>
    public bool InDataRow { get { return InRow; } }

    /// <summary>The point is on a cell: in a row and under a column.</summary>
    public bool InRowCell { get { return InRow && Column != null; } }
  }
}
