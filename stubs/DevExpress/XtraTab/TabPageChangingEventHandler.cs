// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTab
{
  public delegate void TabPageChangingEventHandler( object sender, TabPageChangingEventArgs e );
}
