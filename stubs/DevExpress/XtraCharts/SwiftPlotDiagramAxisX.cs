// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The argument axis of a SwiftPlotDiagram.</summary>
  [Serializable]
  public class SwiftPlotDiagramAxisX : SwiftPlotDiagramAxis
  {
    public SwiftPlotDiagramAxisX() : base( false ) { }
  }
}
