// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>
  /// Shows the grid control's rows in a table, one column a GridColumn (every field when it has none);
  /// a row handle is the row's index in the data source. FocusedRowChanged tells a change of the focused row.
  /// </summary>
  public class GridView : BaseView
  {
    private int _FocusedRowHandle = GridControl.InvalidRowHandle;
    private bool _Syncing;

    public event FocusedRowChangedEventHandler FocusedRowChanged;

    public GridView() { }

    public GridView( GridControl grid )
    {
      GridControl = grid;
    }

    public GridColumnCollection Columns { get; } = new GridColumnCollection();

    public int RowCount
    {
      get { IList rows = GridControl?.Rows; return rows == null ? 0 : rows.Count; }
    }

    public int FocusedRowHandle
    {
      get { return _FocusedRowHandle; }
      set
      {
        if( value != GridControl.InvalidRowHandle )
          value = RowCount == 0 ? GridControl.InvalidRowHandle : System.Math.Max( 0, System.Math.Min( RowCount - 1, value ) );
        if( value == _FocusedRowHandle ) return;
        int prev = _FocusedRowHandle;
        _FocusedRowHandle = value;
        ShowFocus();
        FocusedRowChanged?.Invoke( this, new FocusedRowChangedEventArgs( prev, value ) );
      }
    }

    public bool IsValidRowHandle( int rowHandle )
    {
      return rowHandle >= 0 && rowHandle < RowCount;
    }

    public object GetRow( int rowHandle )
    {
      return IsValidRowHandle( rowHandle ) ? GridControl.Rows[rowHandle] : null;
    }

    public object GetFocusedRow()
    {
      return GetRow( _FocusedRowHandle );
    }

    public object GetRowCellValue( int rowHandle, GridColumn column )
    {
      return GetRowCellValue( rowHandle, column.FieldName );
    }

    public object GetRowCellValue( int rowHandle, string fieldName )
    {
      object row = GetRow( rowHandle );
      if( row == null ) return null;
      PropertyDescriptor p = TypeDescriptor.GetProperties( row ).Find( fieldName, true );
      return p == null ? null : p.GetValue( row );
    }

    /// <summary>Shows the data source's rows anew.</summary>
    public void RefreshData()
    {
      Bind();
    }

    internal protected override void Bind()
    {
      if( GridControl == null || GridControl.MainView != this ) return;
      DataGridView grid = GridControl.Grid;
      grid.CurrentCellChanged -= Grid_CurrentCellChanged;
      grid.DataSource = null;
      grid.Columns.Clear();
      grid.AutoGenerateColumns = Columns.Count == 0;
      foreach( GridColumn col in Columns.Where( c => c.Visible ).OrderBy( c => c.VisibleIndex ) )
      {
        DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
        c.DataPropertyName = col.FieldName;
        c.HeaderText = string.IsNullOrEmpty( col.Caption ) ? col.FieldName : col.Caption;
        grid.Columns.Add( c );
      }
      grid.DataSource = GridControl.Rows;
      grid.CurrentCellChanged += Grid_CurrentCellChanged;
      int focused = _FocusedRowHandle;
      _FocusedRowHandle = GridControl.InvalidRowHandle;
      FocusedRowHandle = RowCount == 0 ? GridControl.InvalidRowHandle : ( focused < 0 ? 0 : focused );
    }

    private void ShowFocus()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || _Syncing ) return;
      if( !IsValidRowHandle( _FocusedRowHandle ) || _FocusedRowHandle >= grid.Rows.Count || grid.Columns.Count == 0 ) return;
      _Syncing = true;
      try
      {
        DataGridViewColumn first = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault( c => c.Visible );
        if( first != null ) grid.CurrentCell = grid.Rows[_FocusedRowHandle].Cells[first.Index];
      }
      finally { _Syncing = false; }
    }

    private void Grid_CurrentCellChanged( object sender, System.EventArgs e )
    {
      if( _Syncing ) return;
      DataGridViewCell cell = GridControl.Grid.CurrentCell;
      if( cell == null ) return;
      _Syncing = true;
      try { FocusedRowHandle = cell.RowIndex; }
      finally { _Syncing = false; }
    }
  }
}
