// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The tool tip settings of a chart.</summary>
  public class ChartToolTipOptions
  {
    public ToolTipPosition ToolTipPosition { get; set; }
  }
}
