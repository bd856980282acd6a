// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The one pane of an XY diagram.</summary>
  [Serializable]
  public class XYDiagramDefaultPane : XYDiagramPaneBase
  {
  }
}
