// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>What a series and the chart's series template share: the view, labels and scale.</summary>
  public class SeriesBase
  {
    public SeriesViewBase View { get; set; }

    public SeriesLabelBase Label { get; set; }

    public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;

    public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;

    public string CrosshairLabelPattern { get; set; } = "";
  }
}
