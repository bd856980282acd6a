// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The part of the whole range shown now; zooming and scrolling move it.</summary>
  [Serializable]
  public class VisualAxisRange : AxisRange
  {
  }
}
