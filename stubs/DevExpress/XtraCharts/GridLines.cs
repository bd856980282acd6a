// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The grid lines drawn across the diagram at an axis' major and minor ticks.</summary>
  public class GridLines
  {
    public bool Visible { get; set; }

    public bool MinorVisible { get; set; }
  }
}
