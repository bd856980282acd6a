// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Popup
{
  public delegate void LookUpCustomDrawCellEventHandler( object sender, LookUpCustomDrawCellArgs e );
}
