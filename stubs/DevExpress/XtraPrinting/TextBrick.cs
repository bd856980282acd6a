// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
  /// <summary>A brick showing text in its font and colour, placed by StringFormat or HorzAlignment/VertAlignment.</summary>
  public class TextBrick : VisualBrick
  {
    public TextBrick() { }

    public TextBrick( BorderSide sides, float borderWidth, Color borderColor, Color backColor, Color foreColor )
    {
      Sides = sides;
      BorderWidth = borderWidth;
      BorderColor = borderColor;
      BackColor = backColor;
      ForeColor = foreColor;
    }

    public string Text { get; set; } = "";

    public DXFont Font { get; set; } = new Font( "Tahoma", 8f );

    public Color ForeColor { get; set; } = Color.Black;

    public BrickStringFormat StringFormat { get; set; } = new BrickStringFormat();

    public HorzAlignment HorzAlignment { get; set; }

    public VertAlignment VertAlignment { get; set; }

    protected override void DrawContent( Graphics gr, RectangleF rect )
    {
      using( StringFormat f = (StringFormat)StringFormat.Value.Clone() )
      using( Brush b = new SolidBrush( ForeColor ) )
      {
        if( HorzAlignment != HorzAlignment.Default ) f.Alignment = (StringAlignment)( HorzAlignment - 1 );
        if( VertAlignment != VertAlignment.Default ) f.LineAlignment = (StringAlignment)( VertAlignment - 1 );
        // Text is drawn in the page's text unit through a world transform of the document unit, in a
        // font sized in document units: libgdiplus (Mono) places and sizes text without the page unit.
        GraphicsState state = gr.Save();
        gr.PageUnit = Page.TextUnit;
        gr.ScaleTransform( ( Page.TextUnit == GraphicsUnit.Point ? 72f : gr.DpiX ) / 300f, ( Page.TextUnit == GraphicsUnit.Point ? 72f : gr.DpiY ) / 300f );
        using( Font font = DocumentFont( Font ?? new Font( "Tahoma", 8f ) ) ) gr.DrawString( Text ?? "", font, b, Inner( rect ), f );
        gr.Restore( state );
      }
    }

    /// <summary>The font with its size in document units (1/300 inch), for text drawn or measured in document units.</summary>
    internal static Font DocumentFont( Font font )
    {
      return new Font( font.FontFamily, font.SizeInPoints * 300f / 72f, font.Style, GraphicsUnit.Pixel );
    }
  }
}
