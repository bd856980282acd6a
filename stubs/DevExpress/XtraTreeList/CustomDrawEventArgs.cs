// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
  /// <summary>Lets a handler draw a part itself: setting Handled skips the tree list's own drawing.</summary>
  public class CustomDrawEventArgs : EventArgs
  {
    internal CustomDrawEventArgs( Graphics graphics, Rectangle bounds, AppearanceObject appearance )
    {
      Graphics = graphics;
      Bounds = bounds;
      Appearance = appearance;
    }

    public Graphics Graphics { get; }

    public Rectangle Bounds { get; }

    public AppearanceObject Appearance { get; }

    public bool Handled { get; set; }
  }
}
