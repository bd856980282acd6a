// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>How a bar is filled.</summary>
  public enum FillMode
  {
    Empty,
    Solid,
    Gradient,
    Hatch
  }
}
