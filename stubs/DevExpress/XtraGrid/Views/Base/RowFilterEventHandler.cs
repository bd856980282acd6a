// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Base
{
  public delegate void RowFilterEventHandler( object sender, RowFilterEventArgs e );
}
