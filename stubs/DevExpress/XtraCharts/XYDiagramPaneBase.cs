// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>The pane of an XY diagram; keeps the pixel bounds its series were last drawn in.</summary>
  [Serializable]
  public abstract class XYDiagramPaneBase : ChartElement
  {
    private Rectangle? lastMappingBounds;

    internal Rectangle? MappingBounds { get { return lastMappingBounds; } set { lastMappingBounds = value; } }

    public string Name { get; set; } = "Default Pane";
  }
}
