// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>What a chart holds (diagram, series, titles, legend, palette); saved and loaded as one.</summary>
  [Serializable]
  internal class ChartRoot : ChartElement
  {
    private Diagram _Diagram;
    private Series _SeriesTemplate;

    public ChartRoot()
    {
      Series = new SeriesCollection( this );
      Titles = new ChartTitleCollection( this );
      Legend = Own( new Legend() );
      CrosshairOptions = Own( new CrosshairOptions() );
      ToolTipOptions = Own( new ChartToolTipOptions() );
      _SeriesTemplate = Own( new Series() );
    }

    public Diagram Diagram { get { return _Diagram; } set { _Diagram = Own( value ); } }

    public SeriesCollection Series { get; }

    public ChartTitleCollection Titles { get; }

    public Legend Legend { get; }

    public CrosshairOptions CrosshairOptions { get; }

    public ChartToolTipOptions ToolTipOptions { get; }

    public Series SeriesTemplate { get { return _SeriesTemplate; } set { _SeriesTemplate = Own( value ); } }

    public string PaletteName = "Office";

    public int PaletteBaseColorNumber;
  }
}
