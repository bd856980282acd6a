// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Grid view options: Editable, adding and deleting rows by the user, Tab leaving the grid and the mouse opening editors are put on the grid.</summary>
  public class GridOptionsBehavior
  {
    public bool AutoPopulateColumns { get; set; } = true;
    public bool Editable { get; set; } = true;
    public bool AutoExpandAllGroups { get; set; }
    public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
    public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
    public bool FocusLeaveOnTab { get; set; }

    /// <summary>Whether cell values are kept from change; the grid is read only while set (as when not Editable).</summary>
    public bool ReadOnly { get; set; }

    /// <summary>A mouse action (MouseDown, MouseUp, Click) opens a cell's editor at once; Default waits for a key or F2.</summary>
    public EditorShowMode EditorShowMode { get; set; }

    /// <summary>Whether an opened editor selects its whole text; only stored (the grid's editors select it).</summary>
    public bool AutoSelectAllInEditor { get; set; } = true;
  }
}
