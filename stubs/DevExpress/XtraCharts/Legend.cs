// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The chart's legend: the series names with their colours.</summary>
  public class Legend
  {
    public string Name { get; set; } = "";

    public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
  }
}
