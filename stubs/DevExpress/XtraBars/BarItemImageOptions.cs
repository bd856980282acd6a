// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraBars
{
  /// <summary>The images of a bar item: its own images, or indexes into its manager's Images; Changed tells the item to show them.</summary>
  public class BarItemImageOptions
  {
    private int _ImageIndex = -1;
    private int _DisabledImageIndex = -1;
    private Image _Image;
    private Image _DisabledImage;

    public event EventHandler Changed;

    public int ImageIndex
    {
      get { return _ImageIndex; }
      set { _ImageIndex = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public int DisabledImageIndex
    {
      get { return _DisabledImageIndex; }
      set { _DisabledImageIndex = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public Image Image
    {
      get { return _Image; }
      set { _Image = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }

    public Image DisabledImage
    {
      get { return _DisabledImage; }
      set { _DisabledImage = value; Changed?.Invoke( this, EventArgs.Empty ); }
    }
  }
}
