// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The kind of view a series is drawn with.</summary>
  public enum ViewType
  {
    StackedBar,
    ScatterLine
  }
}
