// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A diagram with an argument axis X and a value axis Y.</summary>
  [Serializable]
  public class XYDiagram : XYDiagram2D
  {
    public XYDiagram()
    {
      AxisX = Own( new AxisX() );
      AxisY = Own( new AxisY() );
    }

    public AxisX AxisX { get; }

    public AxisY AxisY { get; }

    internal override Axis2D ArgumentAxis { get { return AxisX; } }

    internal override Axis2D ValueAxis { get { return AxisY; } }
  }
}
