// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The title written along an axis.</summary>
  public class AxisTitle
  {
    public string Text { get; set; } = "";

    public Font Font { get; set; }

    public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
  }
}
