// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>A diagram with an argument (X) axis and a value (Y) axis.</summary>
  public class XYDiagram : Diagram
  {
    public AxisX AxisX { get; } = new AxisX();

    public AxisY AxisY { get; } = new AxisY();
  }
}
