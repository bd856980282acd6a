// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options: Editable, adding and deleting rows by the user, and Tab leaving the grid are put on the grid.</summary>
  public class GridOptionsBehavior
  {
    public bool AutoPopulateColumns { get; set; } = true;
    public bool Editable { get; set; } = true;
    public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
    public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
    public bool FocusLeaveOnTab { get; set; }
  }
}
