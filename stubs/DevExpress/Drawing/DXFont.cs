// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Drawing
{
  /// <summary>A font; converts to and from System.Drawing.Font.</summary>
  [TypeConverter( typeof( DXFontConverter ) )]
  public class DXFont
  {
    public DXFont( string familyName, float size ) : this( new Font( familyName, size ) ) { }

    public DXFont( string familyName, float size, FontStyle style ) : this( new Font( familyName, size, style ) ) { }

    public DXFont( Font font )
    {
      Font = font;
    }

    public Font Font { get; }

    /// <summary>The line spacing of the font, in pixels.</summary>
    public int Height { get { return Font.Height; } }

    /// <summary>The font's family name.</summary>
    public string Name { get { return Font.Name; } }

    public FontStyle Style { get { return Font.Style; } }

    public static implicit operator DXFont( Font font ) { return font == null ? null : new DXFont( font ); }

    public static implicit operator Font( DXFont font ) { return font?.Font; }
  }
}
