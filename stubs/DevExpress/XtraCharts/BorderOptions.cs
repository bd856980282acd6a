// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The outline of a bar, area or label.</summary>
  [Serializable]
  public class BorderOptions : ChartElement
  {
    public Color Color { get; set; } = Color.Empty;

    public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;

    public int Thickness { get; set; } = 1;
  }
}
