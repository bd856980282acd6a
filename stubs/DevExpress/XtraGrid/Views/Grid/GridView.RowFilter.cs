// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>The custom row filter of a grid view: rows the handler marks not visible (and handled) are hidden.</summary>
  public partial class GridView
  {
    /// <summary>Asked for each data source row whenever the rows are shown anew.</summary>
    public event RowFilterEventHandler CustomRowFilter;

    private void Grid_DataBindingComplete( object sender, DataGridViewBindingCompleteEventArgs e )
    {
      ApplyRowFilter( (DataGridView)sender );
    }

    private void ApplyRowFilter( DataGridView grid )
    {
      if( CustomRowFilter == null ) return;
      for( int i = 0; i < grid.Rows.Count; i++ )
      {
        if( grid.Rows[i].IsNewRow ) continue;
        RowFilterEventArgs args = new RowFilterEventArgs( i, true );
        CustomRowFilter( this, args );
        bool visible = !args.Handled || args.Visible;
        if( !visible && grid.CurrentCell != null && grid.CurrentCell.RowIndex == i ) grid.CurrentCell = null;
        grid.Rows[i].Visible = visible;
      }
    }
  }
}
