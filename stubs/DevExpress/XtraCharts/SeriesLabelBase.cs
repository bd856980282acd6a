// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
  /// <summary>The labels of a series' points.</summary>
  public abstract class SeriesLabelBase : ISupportInitialize
  {
    public void BeginInit()
    {
    }

    public void EndInit()
    {
    }
  }
}
