// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts.Printing
{
  /// <summary>Print options of a chart.</summary>
  public class ChartOptionsPrint
  {
    public PrintSizeMode SizeMode { get; set; } = PrintSizeMode.None;
  }
}
