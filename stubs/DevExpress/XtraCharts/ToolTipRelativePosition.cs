// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>A tool tip placed at an offset from the point it tells of.</summary>
  public class ToolTipRelativePosition : ToolTipPosition
  {
    public int OffsetX { get; set; }

    public int OffsetY { get; set; }
  }
}
