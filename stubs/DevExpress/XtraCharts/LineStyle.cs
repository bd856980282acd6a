// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts
{
  /// <summary>Thickness and dashes of a drawn line.</summary>
  [Serializable]
  public class LineStyle : ChartElement
  {
    private int _Thickness = 2;

    public int Thickness { get { return _Thickness; } set { _Thickness = value; Changed(); } }

    public DashStyle DashStyle { get; set; } = DashStyle.Solid;
  }
}
