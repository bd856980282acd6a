// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils.Menu
{
  /// <summary>What shows an editor's context menus (a BarManager); the stand-in's editors use the Windows Forms menus, so it only marks the owner.</summary>
  public interface IDXMenuManager
  {
  }
}
