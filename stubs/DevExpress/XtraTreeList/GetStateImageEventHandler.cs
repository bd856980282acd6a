// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  public delegate void GetStateImageEventHandler( object sender, GetStateImageEventArgs e );
}
