// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>Raised before a series is drawn; the handler may change its legend text and colour.</summary>
  public class CustomDrawSeriesEventArgs : EventArgs
  {
    internal CustomDrawSeriesEventArgs( Series series, string legendText, Color color )
    {
      Series = series;
      LegendText = legendText;
      Color = color;
    }

    public Series Series { get; }

    public string LegendText { get; set; }

    public Color Color { get; set; }
  }
}
