// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>Bars of the series stacked on those of the series before it, one bar an argument.</summary>
  public class StackedBarSeriesView : SeriesViewBase
  {
    public double BarWidth { get; set; } = 0.6;

    public bool ColorEach { get; set; }

    public RectangularBorder Border { get; } = new RectangularBorder();

    public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();

    internal override SeriesViewBase CloneView()
    {
      var view = new StackedBarSeriesView { Color = Color, BarWidth = BarWidth, ColorEach = ColorEach };
      view.Border.Color = Border.Color;
      view.Border.Visibility = Border.Visibility;
      view.FillStyle.FillMode = FillStyle.FillMode;
      if (FillStyle.Options is HatchFillOptions hatch)
        view.FillStyle.Options = new HatchFillOptions { Color2 = hatch.Color2, HatchStyle = hatch.HatchStyle };
      return view;
    }
  }
}
