// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Data
{
  public delegate void SelectionChangedEventHandler( object sender, SelectionChangedEventArgs e );
}
