// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The kind of view a new series draws with.</summary>
  public enum ViewType
  {
    Bar,
    StackedBar,
    Point,
    Line,
    ScatterLine,
    Area,
    SwiftPlot
  }
}
