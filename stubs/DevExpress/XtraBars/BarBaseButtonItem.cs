// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>The common base of the button items (plain and check buttons).</summary>
  public class BarBaseButtonItem : BarItem
  {
  }
}
