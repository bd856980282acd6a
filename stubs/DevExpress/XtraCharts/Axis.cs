// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>An axis of an XYDiagram.</summary>
  [Serializable]
  public abstract class Axis : Axis2D
  {
    protected Axis( bool isValueAxis ) : base( isValueAxis ) { }
  }
}
