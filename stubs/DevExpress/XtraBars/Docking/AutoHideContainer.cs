// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
  /// <summary>The strip at a side of the form where auto-hidden panels would sit; the stand-in keeps such panels docked, so it stays empty and thin.</summary>
  public class AutoHideContainer : Panel
  {
    public AutoHideContainer()
    {
      Size = new Size( 0, 0 );
    }
  }
}
