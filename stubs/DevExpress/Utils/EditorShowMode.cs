// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Which mouse action opens a grid cell's editor.</summary>
  public enum EditorShowMode
  {
    Default,
    MouseDown,
    MouseUp,
    Click,
    MouseDownFocused
  }
}
