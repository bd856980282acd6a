// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>
  /// Shows the grid control's rows in a table, one column a GridColumn (every field when it has none);
  /// a row handle is the row's index in the data source. FocusedRowChanged tells a change of the focused row.
  /// </summary>
  public partial class GridView : ColumnView
  {
    public GridViewAppearances Appearance { get; } = new GridViewAppearances();

    /// <summary>Raised before a cell's editor opens; Cancel keeps it closed.</summary>
    public event CancelEventHandler ShowingEditor;

    private int _FocusedRowHandle = GridControl.InvalidRowHandle;
    private bool _Syncing;
    private int _UpdateDepth;

    public event FocusedRowChangedEventHandler FocusedRowChanged;

    /// <summary>Raised for each cell shown; the colours and font a handler sets are used for it.</summary>
    public event RowCellStyleEventHandler RowCellStyle;

    /// <summary>Raised for each row shown; the colours and font a handler sets are used for its cells (RowCellStyle may override them).</summary>
    public event RowStyleEventHandler RowStyle;

    public event RowCellClickEventHandler RowCellClick;

    /// <summary>Raised for each cell painted; a handler may paint it (Handled) or change its text.</summary>
    public event RowCellCustomDrawEventHandler CustomDrawCell;

    /// <summary>Raised after the user or SetRowCellValue changed a cell's value.</summary>
    public event CellValueChangedEventHandler CellValueChanged;

    /// <summary>Raised when the user has entered a new value in a cell, before it is stored.</summary>
    public event CellValueChangedEventHandler CellValueChanging;

    /// <summary>Raised for a cell about to be edited; the editor a handler sets is only stored in the args (cells edit in the column's editor).</summary>
    public event CustomRowCellEditEventHandler CustomRowCellEdit;

    public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

    public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;

    /// <summary>Raised on a right click before the column header or row menu shows; the handler may change its items.</summary>
    public event PopupMenuShowingEventHandler PopupMenuShowing;

    /// <summary>Raised before each column header is drawn.</summary>
    public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

    /// <summary>Raised for each cell of an unbound column shown, for its value.</summary>
    public event CustomColumnDataEventHandler CustomUnboundColumnData;

    /// <summary>Raised when another column gets the focus.</summary>
    public event FocusedColumnChangedEventHandler FocusedColumnChanged;

    /// <summary>Raised for a value entered in a cell before it is stored; a handler may refuse it (Valid false, ErrorText).</summary>
    public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;

    private GridColumn _FocusedColumn;

    /// <summary>The column of the current cell.</summary>
    public GridColumn FocusedColumn
    {
      get { return _FocusedColumn; }
      set
      {
        DataGridView grid = GridControl?.Grid;
        if( grid != null && value != null && IsValidRowHandle( _FocusedRowHandle ) && _FocusedRowHandle < grid.Rows.Count )
        {
          DataGridViewColumn c = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault( x => x.Tag == value );
          if( c != null && c.Visible ) grid.CurrentCell = grid.Rows[ _FocusedRowHandle ].Cells[ c.Index ];
        }
        SetFocusedColumn( value );
      }
    }

    private void SetFocusedColumn( GridColumn column )
    {
      if( column == _FocusedColumn ) return;
      GridColumn prev = _FocusedColumn;
      _FocusedColumn = column;
      FocusedColumnChanged?.Invoke( this, new FocusedColumnChangedEventArgs( prev, column ) );
    }

    public GridView()
    {
      Columns = new GridColumnCollection( this );
    }

    public GridView( GridControl grid ) : this()
    {
      GridControl = grid;
    }

    public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
    public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
    public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
    public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
    public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
    public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
    public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
    public GridOptionsView OptionsView { get; } = new GridOptionsView();
    public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();

    /// <summary>The summaries worked out for each group of rows.</summary>
    public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();

    /// <summary>The sorted columns; adding one sets its column's SortOrder.</summary>
    public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();

    /// <summary>Whether the view's filter is in force; only stored (the stand-in does not filter).</summary>
    public bool ActiveFilterEnabled { get; set; } = true;

    /// <summary>The height of the column header row; 0 or less keeps the grid's own.</summary>
    public int ColumnPanelRowHeight { get; set; } = -1;

    /// <summary>Raised for a click on the grid.</summary>
    public event EventHandler Click;

    /// <summary>Raised for a key pressed in the grid.</summary>
    public event KeyEventHandler KeyDown;

    /// <summary>The value of the focused cell.</summary>
    public object FocusedValue
    {
      get { return _FocusedColumn == null ? null : GetRowCellValue( _FocusedRowHandle, _FocusedColumn ); }
    }

    /// <summary>Gives the grid the input focus.</summary>
    public bool Focus()
    {
      DataGridView grid = GridControl?.Grid;
      return grid != null && grid.Focus();
    }

    /// <summary>The handles of the selected rows (of the selected cells' rows), in order.</summary>
    public int[] GetSelectedRows()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null ) return new int[0];
      IEnumerable<int> rows = grid.SelectionMode == DataGridViewSelectionMode.CellSelect
        ? grid.SelectedCells.Cast<DataGridViewCell>().Select( c => c.RowIndex )
        : grid.SelectedRows.Cast<DataGridViewRow>().Select( r => r.Index );
      return rows.Where( r => r >= 0 ).Distinct().OrderBy( r => r ).ToArray();
    }

    public bool IsRowSelected( int rowHandle )
    {
      return GetSelectedRows().Contains( rowHandle );
    }

    public void UnselectRow( int rowHandle )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count ) return;
      grid.Rows[rowHandle].Selected = false;
      foreach( DataGridViewCell c in grid.Rows[rowHandle].Cells ) c.Selected = false;
    }

    // looks, only stored
    public int DetailHeight { get; set; } = 350;
    public DrawFocusRectStyle FocusRectStyle { get; set; }
    public int LevelIndent { get; set; } = -1;
    public int PreviewIndent { get; set; } = -1;

    /// <summary>Holds back showing column changes until EndUpdate.</summary>
    public void BeginUpdate()
    {
      _UpdateDepth++;
    }

    public void EndUpdate()
    {
      if( _UpdateDepth > 0 ) _UpdateDepth--;
      if( _UpdateDepth == 0 ) Bind();
    }

    internal void ColumnsChanged()
    {
      if( _UpdateDepth == 0 ) Bind();
    }

    /// <summary>Shows a column's caption and width anew.</summary>
    internal void ShowColumn( GridColumn column )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null ) return;
      foreach( DataGridViewColumn c in grid.Columns )
      {
        if( c.Tag != column ) continue;
        c.HeaderText = string.IsNullOrEmpty( column.Caption ) ? column.FieldName : column.Caption;
        c.Width = column.Width;
        c.ToolTipText = column.ToolTip ?? "";
      }
    }

    /// <summary>What lies at a point given in the grid control's client coordinates.</summary>
    public GridHitInfo CalcHitInfo( System.Drawing.Point pt )
    {
      GridHitInfo info = new GridHitInfo();
      DataGridView grid = GridControl?.Grid;
      if( grid == null ) return info;
      DataGridView.HitTestInfo hit = grid.HitTest( pt.X - grid.Left, pt.Y - grid.Top );
      if( hit.ColumnIndex >= 0 ) info.Column = grid.Columns[hit.ColumnIndex].Tag as GridColumn;
      info.InColumnPanel = hit.Type == DataGridViewHitTestType.ColumnHeader;
      if( hit.RowIndex >= 0 ) info.RowHandle = hit.RowIndex;
      return info;
    }

    /// <summary>
    /// Counts every row of the data source, including rows CustomRowFilter has hidden. DevExpress
    /// counts only the rows the view shows after filtering.
    /// </summary>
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

    /// <summary>The handle of the data source's row at the index (the same number here); invalid when out of range.</summary>
    public int GetRowHandle( int dataSourceIndex )
    {
      return IsValidRowHandle( dataSourceIndex ) ? dataSourceIndex : GridControl.InvalidRowHandle;
    }

    /// <summary>Scrolls the grid so that the row is shown.</summary>
    public void MakeRowVisible( int rowHandle )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count ) return;
      if( !grid.Rows[rowHandle].Displayed ) grid.FirstDisplayedScrollingRowIndex = rowHandle;
    }

    /// <summary>Draws the row anew.</summary>
    public void RefreshRow( int rowHandle )
    {
      DataGridView grid = GridControl?.Grid;
      if( grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count ) grid.InvalidateRow( rowHandle );
    }

    /// <summary>Opens the editor of the focused cell.</summary>
    public void ShowEditor()
    {
      GridControl?.Grid?.BeginEdit( true );
    }

    /// <summary>Writes the open editor's value to the row, keeping the editor open.</summary>
    public void PostEditor()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid != null && grid.IsCurrentCellInEditMode ) grid.CommitEdit( DataGridViewDataErrorContexts.Commit );
    }

    /// <summary>Writes the open editor's value to the row and closes the editor.</summary>
    public void CloseEditor()
    {
      GridControl?.Grid?.EndEdit();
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

    /// <summary>Row handles are the rows' indexes in the data source.</summary>
    public int GetDataSourceRowIndex( int rowHandle )
    {
      // DevExpress row handles are positions in the view, which differ from data source indexes
      // once rows are sorted or grouped, and GetDataSourceRowIndex maps one to the other. Here
      // both are the same number. After the user sorts the DataGridView, a handle still names the
      // data source row at that index, not the row shown there.
      return rowHandle;
    }

    public void SetRowCellValue( int rowHandle, GridColumn column, object value )
    {
      SetRowCellValue( rowHandle, column.FieldName, value );
    }

    /// <summary>Stores a value in a row's field, shows it and raises CellValueChanged.</summary>
    public void SetRowCellValue( int rowHandle, string fieldName, object value )
    {
      object row = GetRow( rowHandle );
      if( row == null ) return;
      PropertyDescriptor p = TypeDescriptor.GetProperties( row ).Find( fieldName, true );
      if( p == null || p.IsReadOnly ) return;
      p.SetValue( row, value );
      DataGridView grid = GridControl?.Grid;
      if( grid != null && rowHandle < grid.Rows.Count ) grid.InvalidateRow( rowHandle );
      CellValueChanged?.Invoke( this, new CellValueChangedEventArgs( rowHandle, Columns.FirstOrDefault( c => c.FieldName == fieldName ), value ) );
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
      Unbind();
      grid.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
      grid.AllowUserToAddRows = OptionsBehavior.AllowAddRows == DefaultBoolean.True;
      grid.AllowUserToDeleteRows = OptionsBehavior.AllowDeleteRows == DefaultBoolean.True;
      grid.StandardTab = OptionsBehavior.FocusLeaveOnTab;
      grid.EditMode = OptionsBehavior.EditorShowMode == EditorShowMode.Default ? DataGridViewEditMode.EditOnKeystrokeOrF2 : DataGridViewEditMode.EditOnEnter;
      grid.MultiSelect = OptionsSelection.MultiSelect;
      grid.SelectionMode = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
      grid.AutoSizeRowsMode = OptionsView.RowAutoHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
      if( OptionsView.RowAutoHeight ) grid.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      if( ColumnPanelRowHeight > 0 )
      {
        grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        grid.ColumnHeadersHeight = ColumnPanelRowHeight;
      }
      Appearance.ApplyTo( grid );
      grid.DataSource = null;
      grid.Columns.Clear();
      grid.AutoGenerateColumns = Columns.Count == 0;
      foreach( GridColumn col in Columns.Where( c => c.Visible ).OrderBy( c => c.VisibleIndex ) )
      {
        DataGridViewColumn c = NewColumn( col.ColumnEdit );
        c.DataPropertyName = col.UnboundType == DevExpress.Data.UnboundColumnType.Bound ? col.FieldName : "";
        c.HeaderText = string.IsNullOrEmpty( col.Caption ) ? col.FieldName : col.Caption;
        c.Width = col.Width;
        c.Tag = col;
        if( col.OptionsColumn.ReadOnly || !col.OptionsColumn.AllowEdit ) c.ReadOnly = true;
        if( !col.OptionsColumn.AllowSize || col.OptionsColumn.FixedWidth ) c.Resizable = DataGridViewTriState.False;
        if( col.Fixed == FixedStyle.Left && grid.Columns.Cast<DataGridViewColumn>().All( x => x.Frozen ) ) c.Frozen = true;
        c.SortMode = col.OptionsColumn.AllowSort == DevExpress.Utils.DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
        if( !col.AppearanceCell.BackColor.IsEmpty ) c.DefaultCellStyle.BackColor = col.AppearanceCell.BackColor;
        if( !col.AppearanceCell.ForeColor.IsEmpty ) c.DefaultCellStyle.ForeColor = col.AppearanceCell.ForeColor;
        if( col.AppearanceCell.Font != null ) c.DefaultCellStyle.Font = col.AppearanceCell.Font;
        if( col.DisplayFormat.FormatType != FormatType.None ) c.DefaultCellStyle.Format = col.DisplayFormat.FormatString;
        if( col.AppearanceCell.Options.UseTextOptions && col.AppearanceCell.TextOptions.HAlignment != HorzAlignment.Default )
          c.DefaultCellStyle.Alignment = col.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Near ? DataGridViewContentAlignment.MiddleLeft
            : col.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight;
        grid.Columns.Add( c );
      }
      grid.DataBindingComplete += Grid_DataBindingComplete;
      grid.DataSource = GridControl.Rows;
      ApplyRowFilter( grid );
      grid.CurrentCellChanged += Grid_CurrentCellChanged;
      grid.CellFormatting += Grid_CellFormatting;
      grid.CellMouseClick += Grid_CellMouseClick;
      grid.CellPainting += Grid_CellPainting;
      grid.CellValidating += Grid_CellValidating;
      grid.CellValueChanged += Grid_CellValueChanged;
      grid.CellBeginEdit += Grid_CellBeginEdit;
      grid.EditingControlShowing += Grid_EditingControlShowing;
      grid.SelectionChanged += Grid_SelectionChanged;
      grid.KeyDown += Grid_KeyDown;
      grid.Click += Grid_Click;
      grid.CellDoubleClick += Grid_CellDoubleClick;
      HookCells( grid );
      int focused = _FocusedRowHandle;
      _FocusedRowHandle = GridControl.InvalidRowHandle;
      FocusedRowHandle = RowCount == 0 ? GridControl.InvalidRowHandle : ( focused < 0 ? 0 : focused );
    }

    internal protected override void Unbind()
    {
      DataGridView grid = GridControl?.Grid;
      if( grid == null ) return;
      grid.CurrentCellChanged -= Grid_CurrentCellChanged;
      grid.CellFormatting -= Grid_CellFormatting;
      grid.CellMouseClick -= Grid_CellMouseClick;
      grid.CellPainting -= Grid_CellPainting;
      grid.CellValidating -= Grid_CellValidating;
      grid.CellValueChanged -= Grid_CellValueChanged;
      grid.CellBeginEdit -= Grid_CellBeginEdit;
      grid.EditingControlShowing -= Grid_EditingControlShowing;
      grid.SelectionChanged -= Grid_SelectionChanged;
      grid.KeyDown -= Grid_KeyDown;
      grid.Click -= Grid_Click;
      grid.CellDoubleClick -= Grid_CellDoubleClick;
      grid.DataBindingComplete -= Grid_DataBindingComplete;
      grid.MouseDown -= Grid_MouseDown;
      grid.CellFormatting -= Grid_CellDisplayText;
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
        // A row the grid has not yet given its cells (as it rebinds) is left without a current cell.
        DataGridViewRow row = grid.Rows[_FocusedRowHandle];
        if( first != null && first.Index < row.Cells.Count ) grid.CurrentCell = row.Cells[first.Index];
      }
      finally { _Syncing = false; }
    }

    private GridColumn ColumnAt( int index )
    {
      return index < 0 ? null : GridControl.Grid.Columns[index].Tag as GridColumn;
    }

    private void Grid_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
    {
      GridColumn unbound = e.RowIndex >= 0 ? ColumnAt( e.ColumnIndex ) : null;
      if( unbound != null && unbound.UnboundType != DevExpress.Data.UnboundColumnType.Bound && CustomUnboundColumnData != null )
      {
        var data = new CustomColumnDataEventArgs( unbound, e.RowIndex, null, true );
        CustomUnboundColumnData( this, data );
        e.Value = data.Value;
        e.FormattingApplied = true;
      }
      DevExpress.XtraEditors.Repository.RepositoryItem edit = e.RowIndex >= 0 ? ColumnAt( e.ColumnIndex )?.ColumnEdit : null;
      if( edit != null && edit.FormatsValue )
      {
        e.Value = edit.DisplayTextOf( this, e.Value, Convert.ToString( e.Value ) );
        e.FormattingApplied = true;
      }
      if( ( RowCellStyle == null && RowStyle == null ) || e.RowIndex < 0 ) return;
      AppearanceObject appearance = new AppearanceObject();
      RowStyle?.Invoke( this, new RowStyleEventArgs( e.RowIndex, appearance ) );
      RowCellStyle?.Invoke( this, new RowCellStyleEventArgs( e.RowIndex, ColumnAt( e.ColumnIndex ), e.Value, appearance ) );
      if( !appearance.BackColor.IsEmpty ) e.CellStyle.BackColor = appearance.BackColor;
      if( !appearance.ForeColor.IsEmpty ) e.CellStyle.ForeColor = appearance.ForeColor;
      if( appearance.Font != null ) e.CellStyle.Font = appearance.Font;
    }

    private Control _EditingControl;

    /// <summary>Keys let go in a cell's editor go to the KeyUp of the column's editor settings.</summary>
    private void Grid_EditingControlShowing( object sender, DataGridViewEditingControlShowingEventArgs e )
    {
      if( _EditingControl != null ) _EditingControl.KeyUp -= EditingControl_KeyUp;
      if( _EditingControl is ComboBox picks ) picks.SelectedIndexChanged -= Picks_SelectedIndexChanged;
      _EditingControl = e.Control;
      ShowEditValue( e );
      if( _EditingControl != null ) _EditingControl.KeyUp += EditingControl_KeyUp;
      if( _EditingControl is ComboBox list ) list.SelectedIndexChanged += Picks_SelectedIndexChanged;
    }

    private void EditingControl_KeyUp( object sender, KeyEventArgs e )
    {
      DataGridViewCell cell = GridControl?.Grid?.CurrentCell;
      if( cell != null ) ColumnAt( cell.ColumnIndex )?.ColumnEdit?.RaiseKeyUp( this, e );
    }

    private void Grid_CellBeginEdit( object sender, DataGridViewCellCancelEventArgs e )
    {
      if( e.RowIndex < 0 ) return;
      if( ShowingEditor != null )
      {
        var args = new CancelEventArgs();
        ShowingEditor( this, args );
        if( args.Cancel ) { e.Cancel = true; return; }
      }
      // DevExpress raises CustomRowCellEdit with the cell's current editor in RepositoryItem and
      // shows the cell in whatever editor the handler assigns. This stub passes null and throws
      // both events' args away after the call, so a handler's choice never reaches the cell.
      CustomRowCellEdit?.Invoke( this, new CustomRowCellEditEventArgs( e.RowIndex, ColumnAt( e.ColumnIndex ), null ) );
      CustomRowCellEditForEditing?.Invoke( this, new CustomRowCellEditEventArgs( e.RowIndex, ColumnAt( e.ColumnIndex ), null ) );
    }

    private void Grid_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
    {
      DataGridView grid = GridControl.Grid;
      if( e.RowIndex < 0 || !grid.IsCurrentCellDirty ) return;
      if( ValidatingEditor != null )
      {
        var v = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs( e.FormattedValue );
        ValidatingEditor( this, v );
        grid.Rows[ e.RowIndex ].ErrorText = v.Valid ? "" : v.ErrorText;
        if( !v.Valid ) { e.Cancel = true; return; }
      }
      // DevExpress raises CellValueChanging while the user is still changing the editor's value,
      // before it is posted. Here it is raised once, from cell validation, only for a dirty cell
      // and only after ValidatingEditor has let the value pass.
      CellValueChanging?.Invoke( this, new CellValueChangedEventArgs( e.RowIndex, ColumnAt( e.ColumnIndex ), e.FormattedValue ) );
    }

    private void Grid_CellValueChanged( object sender, DataGridViewCellEventArgs e )
    {
      if( e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
      object value = GridControl.Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
      CellValueChanged?.Invoke( this, new CellValueChangedEventArgs( e.RowIndex, ColumnAt( e.ColumnIndex ), value ) );
    }

    private void Grid_KeyDown( object sender, KeyEventArgs e )
    {
      KeyDown?.Invoke( this, e );
      if( !e.Handled ) GridControl?.RaiseProcessGridKey( e );
    }

    private void Grid_Click( object sender, EventArgs e )
    {
      Click?.Invoke( this, e );
    }

    /// <summary>A double click on a cell whose editor settings are a button editor's presses its first button.</summary>
    private void Grid_CellDoubleClick( object sender, DataGridViewCellEventArgs e )
    {
      var edit = e.RowIndex >= 0 ? ColumnAt( e.ColumnIndex )?.ColumnEdit : null;
      if( edit == null || edit.GetType() != typeof( DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ) ) return;
      var buttons = ( (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)edit ).Buttons;
      if( buttons.Count > 0 ) ( (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)edit ).RaiseButtonClick( this, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs( buttons[0] ) );
    }

    private void Grid_SelectionChanged( object sender, EventArgs e )
    {
      // The args are built with the parameterless constructor. DevExpress fills them with the kind
      // of change and the row it concerns.
      SelectionChanged?.Invoke( this, new DevExpress.Data.SelectionChangedEventArgs() );
    }

    private void Grid_CellMouseClick( object sender, DataGridViewCellMouseEventArgs e )
    {
      if( e.Button == MouseButtons.Right ) ShowPopupMenu( e );
      if( e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
      object value = GridControl.Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
      RowCellClick?.Invoke( this, new RowCellClickEventArgs( e, e.RowIndex, ColumnAt( e.ColumnIndex ), value ) );
    }

    /// <summary>Shows the column header menu (sorting when the rows can be sorted, best fit) or the row menu (the handler's items).</summary>
    private void ShowPopupMenu( DataGridViewCellMouseEventArgs e )
    {
      DataGridView grid = GridControl.Grid;
      var hit = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo();
      if( e.ColumnIndex >= 0 ) hit.Column = ColumnAt( e.ColumnIndex );
      hit.InColumnPanel = e.RowIndex < 0;
      if( e.RowIndex >= 0 ) hit.RowHandle = e.RowIndex;
      Rectangle cell = grid.GetCellDisplayRectangle( e.ColumnIndex, e.RowIndex, false );
      Point at = new Point( cell.Left + e.X, cell.Top + e.Y );
      DevExpress.XtraGrid.Menu.GridViewMenu menu;
      GridMenuType type;
      if( e.RowIndex < 0 && e.ColumnIndex >= 0 )
      {
        if( !OptionsMenu.EnableColumnMenu ) return;
        type = GridMenuType.Column;
        menu = new DevExpress.XtraGrid.Menu.GridViewColumnMenu( this, hit.Column );
        DataGridViewColumn column = grid.Columns[ e.ColumnIndex ];
        var loc = DevExpress.XtraGrid.Localization.GridLocalizer.Active;
        if( grid.DataSource is IBindingList list && list.SupportsSorting )
        {
          menu.Items.Add( new DevExpress.Utils.Menu.DXMenuItem( loc.GetLocalizedString( DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortAscending ),
            ( s, a ) => grid.Sort( column, ListSortDirection.Ascending ) ) );
          menu.Items.Add( new DevExpress.Utils.Menu.DXMenuItem( loc.GetLocalizedString( DevExpress.XtraGrid.Localization.GridStringId.MenuColumnSortDescending ),
            ( s, a ) => grid.Sort( column, ListSortDirection.Descending ) ) );
          menu.Items.Add( new DevExpress.Utils.Menu.DXMenuItem( loc.GetLocalizedString( DevExpress.XtraGrid.Localization.GridStringId.MenuColumnClearSorting ),
            ( s, a ) => list.RemoveSort() ) );
        }
        menu.Items.Add( new DevExpress.Utils.Menu.DXMenuItem( loc.GetLocalizedString( DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit ),
          ( s, a ) => grid.AutoResizeColumn( column.Index ) ) { BeginGroup = true } );
      }
      else if( e.RowIndex >= 0 )
      {
        type = GridMenuType.Row;
        menu = new DevExpress.XtraGrid.Menu.GridViewMenu( this );
      }
      else return;
      var args = new PopupMenuShowingEventArgs( type, menu, hit, at );
      PopupMenuShowing?.Invoke( this, args );
      if( args.Allow && args.Menu != null && args.Menu.HasShownItems ) args.Menu.Show( grid, at );
    }

    /// <summary>Lets CustomDrawColumnHeader draw a header, or draws it (highlighted in a Hot or Pressed state).</summary>
    private void DrawColumnHeader( DataGridViewCellPaintingEventArgs e )
    {
      var info = new DevExpress.Utils.Drawing.HeaderObjectInfoArgs { Bounds = e.CellBounds, Caption = Convert.ToString( e.FormattedValue ) };
      var appearance = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
      var args = new ColumnHeaderCustomDrawEventArgs( e.Graphics, ColumnAt( e.ColumnIndex ), info, appearance );
      CustomDrawColumnHeader( this, args );
      if( args.Handled ) { e.Handled = true; return; }
      if( ( info.State & ( DevExpress.Utils.Drawing.ObjectState.Hot | DevExpress.Utils.Drawing.ObjectState.Pressed ) ) == 0 ) return;
      e.PaintBackground( e.CellBounds, false );
      using( var hot = new SolidBrush( Color.FromArgb( 90, SystemColors.Highlight ) ) ) e.Graphics.FillRectangle( hot, e.CellBounds );
      TextRenderer.DrawText( e.Graphics, info.Caption, e.CellStyle.Font, e.CellBounds, appearance.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter );
      e.Handled = true;
    }

    private void Grid_CellPainting( object sender, DataGridViewCellPaintingEventArgs e )
    {
      if( e.RowIndex == -1 && e.ColumnIndex >= 0 && CustomDrawColumnHeader != null )
      {
        DrawColumnHeader( e );
        return;
      }
      if( CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0 ) return;
      AppearanceObject appearance = new AppearanceObject();
      appearance.BackColor = e.CellStyle.BackColor;
      appearance.ForeColor = e.CellStyle.ForeColor;
      RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs( e.Graphics, e.CellBounds, appearance, e.RowIndex, ColumnAt( e.ColumnIndex ), e.Value, Convert.ToString( e.FormattedValue ) );
      CustomDrawCell( this, args );
      if( args.Handled )
      {
        e.Handled = true;
        return;
      }
      if( GridControl.Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn )
      {
        // a check box paints itself, in the colours the handler gave
        e.CellStyle.BackColor = appearance.BackColor;
        e.CellStyle.ForeColor = appearance.ForeColor;
        return;
      }
      // Unlike DevExpress, which paints a cell its normal way when the CustomDrawCell handler
      // leaves Handled unset, this path paints the text itself. It always draws the text
      // left-aligned and vertically centred, so a column's right or centre alignment does not
      // apply to cells painted while a CustomDrawCell handler is attached.
      e.CellStyle.BackColor = appearance.BackColor;
      e.PaintBackground( e.CellBounds, true );
      TextRenderer.DrawText( e.Graphics, args.DisplayText, e.CellStyle.Font, e.CellBounds, appearance.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter );
      e.Handled = true;
    }

    private void Grid_CurrentCellChanged( object sender, System.EventArgs e )
    {
      if( _Syncing ) return;
      DataGridViewCell cell = GridControl.Grid.CurrentCell;
      if( cell == null ) return;
      SetFocusedColumn( ColumnAt( cell.ColumnIndex ) );
      _Syncing = true;
      try { FocusedRowHandle = cell.RowIndex; }
      finally { _Syncing = false; }
    }
  }
}
