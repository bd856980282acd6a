// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Columns
{
  /// <summary>Whether the user may filter a column's rows; only stored (the stand-in offers no filtering).</summary>
  public class OptionsColumnFilter
  {
    public bool AllowAutoFilter { get; set; } = true;
    public bool AllowFilter { get; set; } = true;
  }
}
