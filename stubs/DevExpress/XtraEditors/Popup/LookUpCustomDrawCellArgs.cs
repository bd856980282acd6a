// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Popup
{
  /// <summary>Lets a handler draw one item of a lookup list: Row is the data source item; Handled skips the default drawing.</summary>
  public class LookUpCustomDrawCellArgs : EventArgs
  {
    internal LookUpCustomDrawCellArgs( Graphics graphics, Rectangle bounds, object row, string displayText, AppearanceObject appearance )
    {
      Graphics = graphics;
      Bounds = bounds;
      Row = row;
      DisplayText = displayText;
      Appearance = appearance;
    }

    public Graphics Graphics { get; }

    public Rectangle Bounds { get; }

    public object Row { get; }

    public string DisplayText { get; set; }

    public AppearanceObject Appearance { get; }

    public bool Handled { get; set; }
  }
}
