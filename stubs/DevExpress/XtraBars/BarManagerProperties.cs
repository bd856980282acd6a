// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraBars
{
  /// <summary>Look settings of the bars of a controller; only stored.</summary>
  public class BarManagerProperties
  {
    public bool AllowLinkLighting { get; set; } = true;

    public Size DefaultGlyphSize { get; set; } = new Size( 16, 16 );

    public Size DefaultLargeGlyphSize { get; set; } = new Size( 32, 32 );
  }
}
