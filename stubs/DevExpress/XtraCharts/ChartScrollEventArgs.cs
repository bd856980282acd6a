// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Tells that the user moved the shown part of the diagram.</summary>
  public class ChartScrollEventArgs : EventArgs
  {
    internal ChartScrollEventArgs( Axis2D axis ) { Axis = axis; }

    public Axis2D Axis { get; }
  }
}
