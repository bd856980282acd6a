// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>A brick with a background, borders on Sides and an inner padding (in pixels).</summary>
  public class VisualBrick : Brick
  {
    public BorderSide Sides { get; set; } = BorderSide.All;

    public Color BorderColor { get; set; } = Color.Black;

    public float BorderWidth { get; set; } = 1f;

    public Color BackColor { get; set; } = Color.Transparent;

    public PaddingInfo Padding { get; set; }

    /// <summary>The brick's colours and borders as one style object.</summary>
    public BrickStyle Style { get { return new BrickStyle( this ); } }

    /// <summary>The rectangle inside the padding.</summary>
    protected RectangleF Inner( RectangleF rect )
    {
      float k = GraphicsUnitConverter.Convert( 1f, GraphicsUnit.Pixel, GraphicsUnit.Document );
      return new RectangleF( rect.X + Padding.Left * k, rect.Y + Padding.Top * k,
        rect.Width - ( Padding.Left + Padding.Right ) * k, rect.Height - ( Padding.Top + Padding.Bottom ) * k );
    }

    public override void Draw( Graphics gr, RectangleF rect )
    {
      if( BackColor.A > 0 )
        using( Brush b = new SolidBrush( BackColor ) ) gr.FillRectangle( b, rect );
      DrawContent( gr, rect );
      if( Sides == BorderSide.None || BorderWidth <= 0 ) return;
      using( Pen pen = new Pen( BorderColor, GraphicsUnitConverter.Convert( BorderWidth, GraphicsUnit.Pixel, GraphicsUnit.Document ) ) )
      {
        if( ( Sides & BorderSide.Left ) != 0 ) gr.DrawLine( pen, rect.Left, rect.Top, rect.Left, rect.Bottom );
        if( ( Sides & BorderSide.Top ) != 0 ) gr.DrawLine( pen, rect.Left, rect.Top, rect.Right, rect.Top );
        if( ( Sides & BorderSide.Right ) != 0 ) gr.DrawLine( pen, rect.Right, rect.Top, rect.Right, rect.Bottom );
        if( ( Sides & BorderSide.Bottom ) != 0 ) gr.DrawLine( pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom );
      }
    }

    protected virtual void DrawContent( Graphics gr, RectangleF rect ) { }
  }
}
