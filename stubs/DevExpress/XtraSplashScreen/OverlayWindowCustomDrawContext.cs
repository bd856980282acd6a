// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraSplashScreen
{
  /// <summary>What an overlay painter draws on: DrawBackground shades the covered area; Handled tells that the painter drew it all.</summary>
  public class OverlayWindowCustomDrawContext
  {
    public OverlayWindowCustomDrawContext( Graphics graphics, Rectangle bounds )
    {
      Graphics = graphics;
      Bounds = bounds;
    }

    public Graphics Graphics { get; }

    public Rectangle Bounds { get; }

    public bool Handled { get; set; }

    public void DrawBackground()
    {
      using( var b = new SolidBrush( Color.FromArgb( 128, SystemColors.Control ) ) ) Graphics.FillRectangle( b, Bounds );
    }
  }
}
