// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>A column of a grid view: shows the field FieldName of each row under Caption.</summary>
  public class GridColumn : Component
  {
    private bool _Visible;
    private int _VisibleIndex = -1;

    public string FieldName { get; set; } = "";

    public string Caption { get; set; } = "";

    public bool Visible
    {
      get { return _Visible; }
      set
      {
        _Visible = value;
        if( !value ) _VisibleIndex = -1;
      }
    }

    /// <summary>Place among the shown columns; -1 hides the column.</summary>
    public int VisibleIndex
    {
      get { return _VisibleIndex; }
      set
      {
        _VisibleIndex = value;
        _Visible = value >= 0;
      }
    }
  }
}
