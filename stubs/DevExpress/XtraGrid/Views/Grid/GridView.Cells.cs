// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>The shown columns, cell selection, display texts and scrolling of a grid view.</summary>
  public partial class GridView
  {
    /// <summary>Raised for a mouse button pressed on the grid (in the grid control's client coordinates).</summary>
    public event MouseEventHandler MouseDown;

    /// <summary>Raised for each cell shown; the handler may set the text shown.</summary>
    public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

    private int _RowHeight = -1;

    /// <summary>The height of the rows; -1 keeps the grid's own.</summary>
    public int RowHeight
    {
      get { return _RowHeight; }
      set
      {
        _RowHeight = value;
        DataGridView grid = GridControl?.Grid;
        if( grid != null && value > 0 ) grid.RowTemplate.Height = value;
      }
    }

    /// <summary>How many of the sorted columns group the rows; only stored (the stand-in shows the rows ungrouped).</summary>
    public int GroupCount { get; set; }

    /// <summary>The shown columns, in the order shown.</summary>
    public List<GridColumn> VisibleColumns
    {
      get { return Columns.Where( c => c.Visible ).OrderBy( c => c.VisibleIndex ).ToList(); }
    }

    /// <summary>The shown column at the index; null when there is none.</summary>
    public GridColumn GetVisibleColumn( int visibleIndex )
    {
      List<GridColumn> shown = VisibleColumns;
      return visibleIndex >= 0 && visibleIndex < shown.Count ? shown[visibleIndex] : null;
    }

    /// <summary>The number of data rows (row handles are data source indexes).</summary>
    public int DataRowCount { get { return RowCount; } }

    public int GetFocusedDataSourceRowIndex()
    {
      return GetDataSourceRowIndex( FocusedRowHandle );
    }

    /// <summary>The DataRow of a row of a DataTable or DataView source; null for other rows.</summary>
    public DataRow GetDataRow( int rowHandle )
    {
      object row = GetRow( rowHandle );
      return row is DataRowView view ? view.Row : row as DataRow;
    }

    /// <summary>A cell's value by the row's data source index (the row handle here).</summary>
    public object GetListSourceRowCellValue( int listSourceRowIndex, GridColumn column )
    {
      return GetRowCellValue( listSourceRowIndex, column );
    }

    /// <summary>The text a cell shows: its editor settings' format, else its value as text; CustomColumnDisplayText may change it.</summary>
    public string GetRowCellDisplayText( int rowHandle, GridColumn column )
    {
      object value = GetRowCellValue( rowHandle, column );
      string text = Convert.ToString( value );
      if( column.ColumnEdit != null && column.ColumnEdit.FormatsValue ) text = column.ColumnEdit.DisplayTextOf( this, value, text );
      return DisplayText( column, rowHandle, value, text );
    }

    private string DisplayText( GridColumn column, int rowHandle, object value, string text )
    {
      if( CustomColumnDisplayText == null ) return text;
      CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs( column, rowHandle, value, text );
      CustomColumnDisplayText( this, e );
      return e.DisplayText;
    }

    /// <summary>Selects the row (all its cells when cells are selected one by one).</summary>
    public void SelectRow( int rowHandle )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count ) return;
      if( grid.SelectionMode == DataGridViewSelectionMode.CellSelect )
        foreach( DataGridViewCell c in grid.Rows[rowHandle].Cells ) c.Selected = true;
      else grid.Rows[rowHandle].Selected = true;
    }

    public void ClearSelection()
    {
      GridControl?.Grid?.ClearSelection();
    }

    /// <summary>The selected cells (every cell of a selected row).</summary>
    public GridCell[] GetSelectedCells()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null ) return new GridCell[0];
      return grid.SelectedCells.Cast<DataGridViewCell>()
        .Where( c => c.RowIndex >= 0 && grid.Columns[c.ColumnIndex].Tag is GridColumn )
        .OrderBy( c => c.RowIndex ).ThenBy( c => c.ColumnIndex )
        .Select( c => new GridCell( c.RowIndex, (GridColumn)grid.Columns[c.ColumnIndex].Tag ) ).ToArray();
    }

    /// <summary>The columns of the selected cells of one row.</summary>
    public GridColumn[] GetSelectedCells( int rowHandle )
    {
      return GetSelectedCells().Where( c => c.RowHandle == rowHandle ).Select( c => c.Column ).ToArray();
    }

    public bool IsCellSelected( int rowHandle, GridColumn column )
    {
      return GetSelectedCells().Any( c => c.RowHandle == rowHandle && c.Column == column );
    }

    /// <summary>The row shown at the top.</summary>
    public int TopRowIndex
    {
      get { DataGridView grid = GridControl?.Grid; return grid == null ? 0 : Math.Max( 0, grid.FirstDisplayedScrollingRowIndex ); }
      set
      {
        DataGridView grid = GridControl?.Grid;
        if( grid != null && value >= 0 && value < grid.Rows.Count ) grid.FirstDisplayedScrollingRowIndex = value;
      }
    }

    /// <summary>Where the view draws its parts now.</summary>
    public GridViewInfo GetViewInfo()
    {
      return new GridViewInfo( this );
    }

    /// <summary>Draws the view anew.</summary>
    public void Invalidate()
    {
      GridControl?.Grid?.Invalidate();
    }

    /// <summary>Hooks the grid's mouse presses and display texts; called when the view binds to its grid.</summary>
    private void HookCells( DataGridView grid )
    {
      grid.MouseDown -= Grid_MouseDown;
      grid.MouseDown += Grid_MouseDown;
      grid.CellFormatting -= Grid_CellDisplayText;
      grid.CellFormatting += Grid_CellDisplayText;
      if( _RowHeight > 0 ) grid.RowTemplate.Height = _RowHeight;
    }

    private void Grid_MouseDown( object sender, MouseEventArgs e )
    {
      DataGridView grid = (DataGridView)sender;
      MouseDown?.Invoke( this, new MouseEventArgs( e.Button, e.Clicks, e.X + grid.Left, e.Y + grid.Top, e.Delta ) );
    }

    /// <summary>The column a grid column shows in: a list of its editor's items to pick from (a lookup, an image combo), a check box (a check edit), else a text box.</summary>
    private static DataGridViewColumn NewColumn( DevExpress.XtraEditors.Repository.RepositoryItem edit )
    {
      if( edit?.PickValues() != null ) return new DataGridViewComboBoxColumn { CellTemplate = new PickCell() };
      if( edit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ) return new DataGridViewCheckBoxColumn();
      return new DataGridViewTextBoxColumn();
    }

    /// <summary>A cell whose list shows its editor's items; it keeps the value of the item picked.</summary>
    private class PickCell : DataGridViewComboBoxCell
    {
      public override object ParseFormattedValue( object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter )
      {
        ComboBox list = DataGridView?.EditingControl as ComboBox;
        System.Collections.IList values = list?.Tag as System.Collections.IList;
        return values != null && list.SelectedIndex >= 0 ? values[list.SelectedIndex] : Value;
      }
    }

    /// <summary>An opened editor shows the cell's value: a list shows its editor's items (read now), with the cell's item picked;
    /// a text box of a formatted number the whole number.</summary>
    private void ShowEditValue( DataGridViewEditingControlShowingEventArgs e )
    {
      DataGridViewCell cell = GridControl.Grid.CurrentCell;
      DevExpress.XtraEditors.Repository.RepositoryItem edit = ColumnAt( cell.ColumnIndex )?.ColumnEdit;
      System.Collections.IList values = edit?.PickValues();
      if( e.Control is ComboBox list && values != null )
      {
        list.Items.Clear();
        foreach( object v in values ) list.Items.Add( edit.DisplayTextOf( this, v, Convert.ToString( v ) ) );
        list.Tag = values;
        list.SelectedIndex = values.IndexOf( cell.Value );
      }
      else if( e.Control is TextBox && !string.IsNullOrEmpty( e.CellStyle.Format ) ) e.Control.Text = Convert.ToString( cell.Value );
    }

    /// <summary>An item picked from a cell's list is the new value of the column's editor, posted to the row at once.
    /// The open list is closed first: posting may end the edit and dispose the list, which a typed letter's handling then would use.</summary>
    private void Picks_SelectedIndexChanged( object sender, EventArgs e )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || grid.EditingControl != sender || ( (ComboBox)sender ).SelectedIndex < 0 ) return;
      ( (ComboBox)sender ).DroppedDown = false;
      ColumnAt( grid.CurrentCell.ColumnIndex )?.ColumnEdit?.RaiseEditValueChanged( this );
      PostEditor();
    }

    private void Grid_CellDisplayText( object sender, DataGridViewCellFormattingEventArgs e )
    {
      if( CustomColumnDisplayText == null || e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
      GridColumn column = ColumnAt( e.ColumnIndex );
      if( column == null ) return;
      e.Value = DisplayText( column, e.RowIndex, GetRowCellValue( e.RowIndex, column ), Convert.ToString( e.Value ) );
      e.FormattingApplied = true;
    }
  }
}
