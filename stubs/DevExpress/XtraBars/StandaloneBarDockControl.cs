// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A place anywhere on a form for the bars whose DockStyle is Standalone and whose StandaloneBarDockControl is this.</summary>
  public class StandaloneBarDockControl : BarDockControl
  {
  }
}
