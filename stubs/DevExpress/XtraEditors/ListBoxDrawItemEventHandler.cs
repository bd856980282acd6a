// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  public delegate void ListBoxDrawItemEventHandler( object sender, ListBoxDrawItemEventArgs e );
}
