// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>A plain fill in the view colour.</summary>
  [Serializable]
  public class SolidFillOptions : FillOptionsBase
  {
  }
}
