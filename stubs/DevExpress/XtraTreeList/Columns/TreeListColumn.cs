// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace DevExpress.XtraTreeList.Columns
{
  /// <summary>A column of a tree list; nodes hold one value for each column, by its AbsoluteIndex.</summary>
  public class TreeListColumn : Component
  {
    private bool _Visible = true;
    private int _VisibleIndex = -1;
    private int _Width = 75;

    public TreeList TreeList { get; internal set; }

    public string Name { get; set; } = "";

    public string FieldName { get; set; } = "";

    public string Caption { get; set; } = "";

    public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf( this ); } }

    public bool Visible { get { return _Visible; } set { _Visible = value; TreeList?.LayoutChanged(); } }

    /// <summary>The place among the shown columns; -1 hides the column.</summary>
    public int VisibleIndex
    {
      get { return _Visible ? _VisibleIndex : -1; }
      set { _VisibleIndex = value; _Visible = value >= 0; TreeList?.LayoutChanged(); }
    }

    public int Width { get { return _Width; } set { _Width = value; TreeList?.LayoutChanged(); } }

    public int MinWidth { get; set; } = 20;

    public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

    public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

    public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

    public ColumnSortMode SortMode { get; set; } = ColumnSortMode.Default;

    public SortOrder SortOrder { get; set; } = SortOrder.None;

    public RepositoryItem ColumnEdit { get; set; }

    /// <summary>The order among shown columns: the visible index, then the place in the collection.</summary>
    internal long _VisibleIndexOrder() { return ( _VisibleIndex < 0 ? int.MaxValue : (long)_VisibleIndex ) * 10000 + AbsoluteIndex; }

    public string GetCaption() { return string.IsNullOrEmpty( Caption ) ? FieldName : Caption; }

    public override string ToString() { return GetCaption(); }
  }
}
