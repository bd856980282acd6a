// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList.Columns
{
  /// <summary>What the user may do with a column.</summary>
  public class TreeListOptionsColumn
  {
    public bool AllowEdit { get; set; } = true;

    public bool AllowFocus { get; set; } = true;

    public bool AllowMove { get; set; } = true;

    public bool AllowMoveToCustomizationForm { get; set; } = true;

    public bool AllowSize { get; set; } = true;

    public bool AllowSort { get; set; } = true;

    public bool ReadOnly { get; set; }
  }
}
