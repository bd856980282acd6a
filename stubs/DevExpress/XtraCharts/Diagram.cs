// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>The area of a chart where its series are drawn.</summary>
  [Serializable]
  public abstract class Diagram : ChartElement
  {
    internal abstract void Draw( Graphics g, Rectangle bounds, ChartControl chart );
  }
}
