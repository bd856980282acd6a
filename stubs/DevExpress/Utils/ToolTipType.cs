// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  public enum ToolTipType { Default, Standard, SuperTip, Flyout }
}
