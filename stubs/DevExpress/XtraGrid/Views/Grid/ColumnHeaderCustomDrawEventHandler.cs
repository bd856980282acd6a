// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  public delegate void ColumnHeaderCustomDrawEventHandler( object sender, ColumnHeaderCustomDrawEventArgs e );
}
