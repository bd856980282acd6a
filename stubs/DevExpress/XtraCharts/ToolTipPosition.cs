// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>Where a chart tool tip shows.</summary>
  public abstract class ToolTipPosition
  {
  }
}
