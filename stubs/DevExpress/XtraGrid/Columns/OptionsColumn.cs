// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>What the user may do with a column: edit (unless ReadOnly), resize (unless FixedWidth) and sort its cells.</summary>
  public class OptionsColumn
  {
    public bool AllowEdit { get; set; } = true;
    public bool AllowFocus { get; set; } = true;
    public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
    public bool AllowIncrementalSearch { get; set; } = true;
    public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
    public bool AllowMove { get; set; } = true;
    public bool AllowShowHide { get; set; } = true;
    public bool AllowSize { get; set; } = true;
    public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    public bool FixedWidth { get; set; }
    public bool ReadOnly { get; set; }
    public bool ShowCaption { get; set; } = true;
  }
}
