// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>A brick showing an image, fitted by SizeMode.</summary>
  public class ImageBrick : VisualBrick
  {
    public ImageBrick()
    {
      Sides = BorderSide.None;
    }

    public Image Image { get; set; }

    public ImageSizeMode SizeMode { get; set; } = ImageSizeMode.StretchImage;

    protected override void DrawContent( Graphics gr, RectangleF rect )
    {
      if( Image == null ) return;
      RectangleF r = Inner( rect );
      if( SizeMode == ImageSizeMode.ZoomImage || SizeMode == ImageSizeMode.Squeeze )
      {
        float k = System.Math.Min( r.Width / Image.Width, r.Height / Image.Height );
        if( SizeMode == ImageSizeMode.Squeeze && k > 1 ) k = 1;
        SizeF s = new SizeF( Image.Width * k, Image.Height * k );
        r = new RectangleF( r.X + ( r.Width - s.Width ) / 2, r.Y + ( r.Height - s.Height ) / 2, s.Width, s.Height );
      }
      gr.DrawImage( Image, r );
    }
  }
}
