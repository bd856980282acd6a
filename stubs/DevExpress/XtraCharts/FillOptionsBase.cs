// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The options of a fill mode.</summary>
  public abstract class FillOptionsBase
  {
  }
}
