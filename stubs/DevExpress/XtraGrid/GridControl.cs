// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
  /// <summary>A grid on a DataGridView: shows the rows of DataSource the way its MainView says.</summary>
  public class GridControl : Control, ISupportInitialize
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

    /// <summary>The rows of DataSource (a list, a DataTable, a DataSet's first table, a BindingSource).</summary>
    internal IList Rows
    {
      get { return _DataSource == null ? null : ListBindingHelper.GetList( _DataSource ) as IList; }
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
