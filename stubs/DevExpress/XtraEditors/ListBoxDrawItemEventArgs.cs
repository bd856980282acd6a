// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
  /// <summary>An item of a list to be drawn: where, with what, and which; a handler that draws it sets Handled.</summary>
  public class ListBoxDrawItemEventArgs : EventArgs
  {
    public ListBoxDrawItemEventArgs( Graphics graphics, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state )
    {
      Graphics = graphics;
      Appearance = appearance;
      Bounds = bounds;
      Item = item;
      Index = index;
      State = state;
    }

    public Graphics Graphics { get; }
    public AppearanceObject Appearance { get; }
    public Rectangle Bounds { get; }
    public object Item { get; }
    public int Index { get; }
    public DrawItemState State { get; }
    public bool Handled { get; set; }
  }
}
