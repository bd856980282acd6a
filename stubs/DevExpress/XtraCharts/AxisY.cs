// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The value axis of an XYDiagram.</summary>
  [Serializable]
  public class AxisY : Axis
  {
    public AxisY() : base( true ) { }
  }
}
