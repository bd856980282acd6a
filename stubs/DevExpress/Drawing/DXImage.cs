// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.Drawing
{
  /// <summary>An image; converts to and from System.Drawing.Image.</summary>
  public class DXImage
  {
    public DXImage( Image image )
    {
      Image = image;
    }

    public Image Image { get; }

    public static implicit operator DXImage( Image image ) { return image == null ? null : new DXImage( image ); }

    public static implicit operator Image( DXImage image ) { return image?.Image; }
  }
}
