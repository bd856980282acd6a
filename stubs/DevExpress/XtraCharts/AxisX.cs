// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The argument axis of an XYDiagram.</summary>
  [Serializable]
  public class AxisX : Axis
  {
    public AxisX() : base( false ) { }
  }
}
