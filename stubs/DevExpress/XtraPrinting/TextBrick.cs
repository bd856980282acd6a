// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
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
        gr.DrawString( Text ?? "", Font ?? new Font( "Tahoma", 8f ), b, Inner( rect ), f );
      }
    }
  }
}
