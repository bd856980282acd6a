// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>A column of a grid view: shows the field FieldName of each row under Caption.</summary>
  public class GridColumn : Component
  {
    private bool _Visible;
    private int _VisibleIndex = -1;
    private string _Caption = "";
    private int _Width = 75;

    /// <summary>The view the column belongs to.</summary>
    public GridView View { get; internal set; }

    /// <summary>The column's index in its view's Columns.</summary>
    public int ColumnHandle { get { return View == null ? -1 : View.Columns.IndexOf( this ); } }

    /// <summary>The column's index in its view's Columns.</summary>
    public int AbsoluteIndex { get { return ColumnHandle; } }

    public string FieldName { get; set; } = "";

    private string _ToolTip = "";

    /// <summary>The hint of the column header.</summary>
    public string ToolTip
    {
      get { return _ToolTip; }
      set { _ToolTip = value ?? ""; View?.ShowColumn( this ); }
    }

    /// <summary>The type of the column's values: that of the first row value that is not null, else object.</summary>
    public System.Type ColumnType
    {
      get
      {
        if( View == null ) return typeof( object );
        for( int i = 0; i < View.RowCount; i++ )
        {
          object v = View.GetRowCellValue( i, this );
          if( v != null && v != System.DBNull.Value ) return v.GetType();
        }
        return typeof( object );
      }
    }

    public string Name { get; set; } = "";

    public int MinWidth { get; set; } = 20;

    public object Tag { get; set; }

    public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();

    public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

    public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

    /// <summary>When the buttons of the cells' editor show; only stored.</summary>
    public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }

    /// <summary>What the column sorts by; only stored (rows sort by value).</summary>
    public ColumnSortMode SortMode { get; set; }

    private FixedStyle _Fixed;

    /// <summary>Left holds the column at the grid's left while the others scroll.</summary>
    public FixedStyle Fixed
    {
      get { return _Fixed; }
      set { _Fixed = value; View?.ColumnsChanged(); }
    }

    /// <summary>The column's summary over all rows, printed and exported under the column.</summary>
    public DevExpress.XtraGrid.GridColumnSummaryItem SummaryItem { get; } = new DevExpress.XtraGrid.GridColumnSummaryItem();

    private DevExpress.Data.ColumnSortOrder _SortOrder;

    /// <summary>How the column sorts the rows (columns sort in the order their SortOrder was set).</summary>
    public DevExpress.Data.ColumnSortOrder SortOrder
    {
      get { return _SortOrder; }
      set
      {
        if( value != DevExpress.Data.ColumnSortOrder.None && _SortOrder == DevExpress.Data.ColumnSortOrder.None ) SortIndex = ++_SortCount;
        _SortOrder = value;
      }
    }

    private static int _SortCount;

    /// <summary>The column's rank among the sorted columns (lower sorts first).</summary>
    internal int SortIndex { get; private set; }

    /// <summary>The column's place among the columns the rows are grouped by; -1: not grouped.</summary>
    public int GroupIndex { get; set; } = -1;

    /// <summary>The colours and text alignment of the column's cells.</summary>
    public DevExpress.Utils.AppearanceObject AppearanceCell { get; } = new DevExpress.Utils.AppearanceObject();

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; View?.ShowColumn( this ); }
    }

    public int Width
    {
      get { return _Width; }
      set { _Width = value; View?.ShowColumn( this ); }
    }

    /// <summary>The editor settings of the column's cells; its CustomDisplayText gives the cells' texts. A lookup or image combo
    /// offers its items in a list, a check edit a check box; others edit as text.</summary>
    public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }

    /// <summary>Bound: the column shows its FieldName of each row; else the view's CustomUnboundColumnData gives the values.</summary>
    public DevExpress.Data.UnboundColumnType UnboundType { get; set; } = DevExpress.Data.UnboundColumnType.Bound;

    public bool Visible
    {
      get { return _Visible; }
      set
      {
        if( value == _Visible ) return;
        _Visible = value;
        if( !value ) _VisibleIndex = -1;
        View?.ColumnsChanged();
      }
    }

    /// <summary>Place among the shown columns; -1 hides the column.</summary>
    public int VisibleIndex
    {
      get { return _VisibleIndex; }
      set
      {
        if( value == _VisibleIndex ) return;
        _VisibleIndex = value;
        _Visible = value >= 0;
        View?.ColumnsChanged();
      }
    }
  }
}
