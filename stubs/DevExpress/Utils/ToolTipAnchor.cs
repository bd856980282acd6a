// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Where a tool tip is placed: by the control's part it belongs to, or by the mouse pointer.</summary>
  public enum ToolTipAnchor
  {
    Default,
    Object,
    Cursor
  }
}
