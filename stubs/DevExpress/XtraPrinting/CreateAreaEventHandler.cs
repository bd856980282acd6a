// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  public delegate void CreateAreaEventHandler( object sender, CreateAreaEventArgs e );
}
