// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The border drawn round a bar.</summary>
  public class RectangularBorder
  {
    public Color Color { get; set; } = Color.Empty;

    public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
  }
}
