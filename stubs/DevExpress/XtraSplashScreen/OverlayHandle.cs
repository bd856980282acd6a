// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
  /// <summary>A "please wait" label laid over a control (in the control's parent) until closed.</summary>
  internal class OverlayHandle : IOverlaySplashScreenHandle
  {
    private readonly Label _Label;

    public OverlayHandle( Control control )
    {
      _Label = new Label();
      _Label.Text = "Loading...";
      _Label.TextAlign = ContentAlignment.MiddleCenter;
      _Label.BackColor = SystemColors.Control;
      if( control.Parent == null ) return;
      _Label.Bounds = control.Bounds;
      control.Parent.Controls.Add( _Label );
      _Label.BringToFront();
      _Label.Refresh();
    }

    public void Close()
    {
      _Label.Parent?.Controls.Remove( _Label );
      _Label.Dispose();
    }
  }
}
