// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A diagram for swift plot series (many points drawn as plain lines).</summary>
  [Serializable]
  public class SwiftPlotDiagram : XYDiagram2D
  {
    public SwiftPlotDiagram()
    {
      AxisX = Own( new SwiftPlotDiagramAxisX() );
      AxisY = Own( new SwiftPlotDiagramAxisY() );
    }

    public SwiftPlotDiagramAxisX AxisX { get; }

    public SwiftPlotDiagramAxisY AxisY { get; }

    internal override Axis2D ArgumentAxis { get { return AxisX; } }

    internal override Axis2D ValueAxis { get { return AxisY; } }
  }
}
