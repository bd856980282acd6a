// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The default legend of a chart, drawn at its top right.</summary>
  [Serializable]
  public class Legend : LegendBase
  {
  }
}
