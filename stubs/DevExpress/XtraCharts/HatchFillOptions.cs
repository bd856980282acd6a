// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts
{
  /// <summary>A hatch fill: the view colour drawn on Color2 in HatchStyle.</summary>
  [Serializable]
  public class HatchFillOptions : FillOptionsBase
  {
    public Color Color2 { get; set; } = Color.Empty;

    public HatchStyle HatchStyle { get; set; } = HatchStyle.BackwardDiagonal;
  }
}
