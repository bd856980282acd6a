// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts.Printing
{
  /// <summary>How a chart is sized on the printed page.</summary>
  public enum PrintSizeMode
  {
    None,
    Stretch,
    Zoom
  }
}
