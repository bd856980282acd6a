// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A bar button drawn larger; works as a BarButtonItem.</summary>
  public class BarLargeButtonItem : BarButtonItem
  {
  }
}
