// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>An axis of a SwiftPlotDiagram.</summary>
  [Serializable]
  public abstract class SwiftPlotDiagramAxis : Axis2D
  {
    protected SwiftPlotDiagramAxis( bool isValueAxis ) : base( isValueAxis ) { }
  }
}
