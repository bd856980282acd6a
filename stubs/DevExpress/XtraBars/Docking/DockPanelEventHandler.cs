// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars.Docking
{
  public delegate void DockPanelEventHandler( object sender, DockPanelEventArgs e );
}
