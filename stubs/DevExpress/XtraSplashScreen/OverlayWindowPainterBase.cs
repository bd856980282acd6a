// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
  /// <summary>Draws an overlay window and may handle its window messages.</summary>
  public abstract class OverlayWindowPainterBase
  {
    /// <summary>Draws the overlay; the default draws the shaded background.</summary>
    protected virtual void Draw( OverlayWindowCustomDrawContext context )
    {
      context.DrawBackground();
    }

    /// <summary>Handles a message of the overlay window; true when it was handled.</summary>
    protected virtual bool ProcessMessage( ref Message msg )
    {
      return false;
    }
  }
}
