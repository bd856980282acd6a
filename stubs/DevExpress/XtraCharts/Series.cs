// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
  /// <summary>A named list of points drawn with its view.</summary>
  public class Series : SeriesBase, ISupportInitialize
  {
    public Series()
    {
    }

    public Series(string name, ViewType viewType)
    {
      Name = name;
      View = viewType == ViewType.StackedBar ? (SeriesViewBase)new StackedBarSeriesView() : new ScatterLineSeriesView();
    }

    public string Name { get; set; } = "";

    public SeriesPointCollection Points { get; } = new SeriesPointCollection();

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }
  }
}
