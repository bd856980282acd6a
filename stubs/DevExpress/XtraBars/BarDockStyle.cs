// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
}
