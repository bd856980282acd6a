// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The whole range of an axis; SideMarginsValue is the room left at both ends.</summary>
  public class WholeAxisRange
  {
    public double SideMarginsValue { get; set; } = -1;
  }
}
