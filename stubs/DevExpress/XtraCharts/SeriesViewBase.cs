// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>How a series is drawn; Color is the series colour (empty: the palette's).</summary>
  public abstract class SeriesViewBase : ISupportInitialize
  {
    public Color Color { get; set; } = Color.Empty;

    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }

    internal abstract SeriesViewBase CloneView();
  }
}
