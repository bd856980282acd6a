// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The value axis of an XY diagram.</summary>
  public class AxisY : Axis
  {
    public AxisY()
    {
      GridLines.Visible = true;
    }
  }
}
