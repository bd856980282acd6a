// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  public delegate void ChartZoomEventHandler( object sender, ChartZoomEventArgs e );
}
