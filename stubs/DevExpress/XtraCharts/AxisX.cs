// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The argument axis of an XY diagram.</summary>
  public class AxisX : Axis
  {
  }
}
