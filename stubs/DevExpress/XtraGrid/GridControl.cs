// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
  /// <summary>A grid on a DataGridView: shows the rows of DataSource the way its MainView says; printed as its grid view's lines (groups and summaries).</summary>
  public class GridControl : Control, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
  {
    public const int InvalidRowHandle = -2147483648;

    private readonly DataGridView _Grid;
    private BaseView _MainView;
    private object _DataSource;

    public GridControl()
    {
      _Grid = new DataGridView();
      _Grid.Dock = DockStyle.Fill;
      _Grid.ReadOnly = true;
      _Grid.AllowUserToAddRows = false;
      _Grid.AllowUserToDeleteRows = false;
      _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      _Grid.MultiSelect = false;
      // Mono's DataGridView sizes its horizontal scroll bar from its first column whenever the row headers
      // alone are wider than the grid (a page not yet laid out): no row headers while there are no columns.
      _Grid.RowHeadersVisible = false;
      _Grid.ColumnAdded += ( s, e ) => _Grid.RowHeadersVisible = true;
      _Grid.ColumnRemoved += ( s, e ) => _Grid.RowHeadersVisible = _Grid.ColumnCount > 0;
      Controls.Add( _Grid );
      // Drag and drop over the table is the grid control's.
      _Grid.DragEnter += ( s, e ) => OnDragEnter( e );
      _Grid.DragOver += ( s, e ) => OnDragOver( e );
      _Grid.DragDrop += ( s, e ) => OnDragDrop( e );
    }

    public override bool AllowDrop
    {
      get { return base.AllowDrop; }
      set { base.AllowDrop = value; _Grid.AllowDrop = value; }
    }

    /// <summary>The navigator bar under the grid; not shown by this stand-in.</summary>
    public DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator { get; } = new DevExpress.XtraEditors.ControlNavigator();

    private int _UpdateCount;

    /// <summary>Holds the grid's drawing until the matching EndUpdate.</summary>
    public void BeginUpdate()
    {
      if( _UpdateCount++ == 0 ) _Grid.SuspendLayout();
    }

    /// <summary>Ends a BeginUpdate; the last one draws the grid anew.</summary>
    public void EndUpdate()
    {
      if( _UpdateCount == 0 ) return;
      if( --_UpdateCount == 0 )
      {
        _Grid.ResumeLayout();
        _Grid.Invalidate();
      }
    }

    public BaseView MainView
    {
      get { return _MainView; }
      set
      {
        // Only the main view handles the grid's events: the one it replaces lets them go.
        if( _MainView != null && _MainView != value ) _MainView.Unbind();
        _MainView = value;
        if( value != null )
        {
          value.GridControl = this;
          value.Bind();
        }
      }
    }

    /// <summary>The detail levels of the grid; only kept (the stand-in shows no detail rows).</summary>
    public GridLevelNode LevelTree { get; } = new GridLevelNode();

    public bool ShowOnlyPredefinedDetails { get; set; }

    /// <summary>Raised for a key pressed in the grid that its view did not handle.</summary>
    public event KeyEventHandler ProcessGridKey;

    internal void RaiseProcessGridKey( KeyEventArgs e )
    {
      ProcessGridKey?.Invoke( this, e );
    }

    /// <summary>Ends initialization now: the main view shows the data source with its columns.</summary>
    public void ForceInitialize()
    {
      _MainView?.Bind();
    }

    private DevExpress.Utils.ToolTipController _ToolTipController;

    /// <summary>The controller that shows this grid's hints (asked through its GetActiveObjectInfo).</summary>
    public DevExpress.Utils.ToolTipController ToolTipController
    {
      get { return _ToolTipController; }
      set { _ToolTipController = value; value?.Attach( _Grid, this ); }
    }

    public object DataSource
    {
      get { return _DataSource; }
      set
      {
        _DataSource = value;
        _MainView?.Bind();
      }
    }

    public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

    /// <summary>The main view and the views of ViewCollection.</summary>
    public System.Collections.Generic.List<BaseView> Views
    {
      get
      {
        var views = new System.Collections.Generic.List<BaseView>();
        if( _MainView != null ) views.Add( _MainView );
        foreach( BaseView v in ViewCollection )
          if( !views.Contains( v ) ) views.Add( v );
        return views;
      }
    }

    /// <summary>The editor settings the grid's columns share.</summary>
    public System.Collections.Generic.List<DevExpress.XtraEditors.Repository.RepositoryItem> RepositoryItems { get; } = new System.Collections.Generic.List<DevExpress.XtraEditors.Repository.RepositoryItem>();

    /// <summary>Shows the data source's rows anew.</summary>
    public void RefreshDataSource()
    {
      _MainView?.Bind();
    }

    internal DataGridView Grid { get { return _Grid; } }

    /// <summary>The manager whose look the grid's menus take; only stored.</summary>
    public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }

    /// <summary>The rows of DataSource (a list, a DataTable, a DataSet's first table, a BindingSource).</summary>
    internal IList Rows
    {
      get { return _DataSource == null ? null : ListBindingHelper.GetList( _DataSource ) as IList; }
    }

    public void BeginInit() { }
    public void EndInit() { }

    // Printing: the header goes in the detail header, the rows and groups in the detail, the summaries in the detail footer.
    bool DevExpress.XtraPrinting.IPrintable.CreatesIntersectedBricks { get { return false; } }
    UserControl DevExpress.XtraPrinting.IPrintable.PropertyEditorControl { get { return null; } }
    bool DevExpress.XtraPrinting.IPrintable.HasPropertyEditor() { return false; }
    bool DevExpress.XtraPrinting.IPrintable.SupportsHelp() { return false; }
    void DevExpress.XtraPrinting.IPrintable.ShowHelp() { }
    void DevExpress.XtraPrinting.IPrintable.AcceptChanges() { }
    void DevExpress.XtraPrinting.IPrintable.RejectChanges() { }
    void DevExpress.XtraPrinting.IPrintable.Initialize( DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link ) { }
    void DevExpress.XtraPrinting.IPrintable.Finalize( DevExpress.XtraPrinting.PrintingSystemBase ps, DevExpress.XtraPrinting.LinkBase link ) { }

    void DevExpress.XtraPrinting.IPrintable.CreateArea( string areaName, DevExpress.XtraPrinting.BrickGraphics graph )
    {
      var view = _MainView as DevExpress.XtraGrid.Views.Grid.GridView;
      if( view == null ) return;
      var kinds = areaName == "DetailHeader" ? new[] { DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.Header }
        : areaName == "DetailFooter" ? new[] { DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.Footer }
        : areaName == "Detail" ? new[] { DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.GroupRow, DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.Row, DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.GroupFooter }
        : new DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind[0];
      var columns = view.PrintedColumns();
      float pageWidth = graph.ClientPageSize.Width;
      float total = System.Math.Max( 1, columns.Sum( c => c.Width ) );
      float scale = total > pageWidth ? pageWidth / total : 1f;
      float[] widths = columns.Select( c => c.Width * scale ).ToArray();
      float lineHeight = graph.MeasureString( "Xg" ).Height + 4;
      const float indent = 16f;
      float y = 0;
      System.Drawing.Font font = graph.Font;
      foreach( var line in view.ReportLines().Where( l => kinds.Contains( l.Kind ) ) )
      {
        if( line.Kind == DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.GroupRow )
        {
          graph.Font = new System.Drawing.Font( font, System.Drawing.FontStyle.Bold );
          graph.DrawString( line.Text, System.Drawing.Color.Black, new System.Drawing.RectangleF( line.Level * indent, y, pageWidth - line.Level * indent, lineHeight ), DevExpress.XtraPrinting.BorderSide.Bottom );
          graph.Font = font;
          y += lineHeight;
          continue;
        }
        int lines = line.Cells.Length == 0 ? 1 : line.Cells.Max( c => c.Split( '\n' ).Length );
        float height = lineHeight + ( lines - 1 ) * ( lineHeight - 4 );
        bool bold = line.Kind != DevExpress.XtraGrid.Views.Grid.GridReportLine.LineKind.Row;
        if( bold ) graph.Font = new System.Drawing.Font( font, System.Drawing.FontStyle.Bold );
        float x = 0;
        for( int i = 0; i < line.Cells.Length; i++ )
        {
          graph.DrawString( line.Cells[i], System.Drawing.Color.Black, new System.Drawing.RectangleF( x, y, widths[i], height ), DevExpress.XtraPrinting.BorderSide.All );
          x += widths[i];
        }
        graph.Font = font;
        y += height;
      }
    }
  }
}
