// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The legend: a box listing each shown series with its colour; hidden when Visibility is False.</summary>
  [Serializable]
  public abstract class LegendBase : ChartElementNamed
  {
    private DefaultBoolean _Visibility = DefaultBoolean.Default;

    public DefaultBoolean Visibility { get { return _Visibility; } set { _Visibility = value; Changed(); } }

    public int LegendID { get; set; } = -1;
  }
}
