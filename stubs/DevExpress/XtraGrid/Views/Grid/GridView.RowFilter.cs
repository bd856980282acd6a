// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Custom row filtering of a grid view: rows a handler answers for are shown or hidden.</summary>
  public partial class GridView
  {
    private RowFilterEventHandler _CustomRowFilter;
    private DataGridView _RowFilterGrid;

    /// <summary>
    /// Raised for each data row (by its index in the data source) whenever the rows are loaded;
    /// a handler that sets Handled decides with Visible whether the row shows.
    /// </summary>
    public event RowFilterEventHandler CustomRowFilter
    {
      add { _CustomRowFilter += value; HookRowFilter(); }
      remove { _CustomRowFilter -= value; }
    }

    private void HookRowFilter()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || grid == _RowFilterGrid ) return;
      _RowFilterGrid = grid;
      grid.DataBindingComplete += ( s, e ) => ApplyRowFilter();
    }

    private void ApplyRowFilter()
    {
      DataGridView grid = _RowFilterGrid;
      if( _CustomRowFilter == null || grid == null ) return;
      foreach( DataGridViewRow row in grid.Rows )
      {
        RowFilterEventArgs args = new RowFilterEventArgs( row.Index, true );
        _CustomRowFilter( this, args );
        bool visible = !args.Handled || args.Visible;
        if( row.Visible == visible ) continue;
        // The current row cannot be hidden while it is current.
        if( !visible && grid.CurrentCell != null && grid.CurrentCell.RowIndex == row.Index ) grid.CurrentCell = null;
        row.Visible = visible;
      }
    }
  }
}
