// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraCharts
{
  /// <summary>A hatch fill: the view's colour hatched over Color2.</summary>
  public class HatchFillOptions : FillOptionsBase
  {
    public Color Color2 { get; set; } = Color.White;

    public HatchStyle HatchStyle { get; set; } = HatchStyle.ForwardDiagonal;
  }
}
