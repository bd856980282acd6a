// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  public delegate void ListItemClickEventHandler( object sender, ListItemClickEventArgs e );
}
