// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The value axis of a SwiftPlotDiagram.</summary>
  [Serializable]
  public class SwiftPlotDiagramAxisY : SwiftPlotDiagramAxis
  {
    public SwiftPlotDiagramAxisY() : base( true ) { }
  }
}
