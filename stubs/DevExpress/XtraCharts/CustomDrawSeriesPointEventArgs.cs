// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>Raised before a point is drawn; the handler may change its label text.</summary>
  public class CustomDrawSeriesPointEventArgs : EventArgs
  {
    internal CustomDrawSeriesPointEventArgs( Series series, SeriesPoint point, string labelText )
    {
      Series = series;
      SeriesPoint = point;
      LabelText = labelText;
    }

    public Series Series { get; }

    public SeriesPoint SeriesPoint { get; }

    public string LabelText { get; set; }
  }
}
