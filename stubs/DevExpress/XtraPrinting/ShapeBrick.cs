// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.XtraPrinting
{
  /// <summary>A brick drawing a shape filled with FillColor and outlined in ForeColor, turned Angle degrees (counter-clockwise) about its centre.</summary>
  public class ShapeBrick : VisualBrick
  {
    public ShapeArrow Shape { get; set; } = new ShapeArrow();

    public int Angle { get; set; }

    public Color FillColor { get; set; } = Color.Transparent;

    public Color ForeColor { get; set; } = Color.Black;

    public float LineWidth { get; set; } = 1f;

    public override void Draw( Graphics gr, RectangleF rect )
    {
      if( BackColor.A > 0 )
        using( Brush b = new SolidBrush( BackColor ) ) gr.FillRectangle( b, rect );
      if( Shape == null ) return;
      // turned by 90 or 270 the shape fills the rectangle with its sides swapped
      bool swap = ( ( Angle % 180 ) + 180 ) % 180 == 90;
      float w = swap ? rect.Height : rect.Width, h = swap ? rect.Width : rect.Height;
      PointF[] pts = Shape.UnitOutline();
      for( int i = 0; i < pts.Length; i++ ) pts[ i ] = new PointF( ( pts[ i ].X - 0.5f ) * w, ( pts[ i ].Y - 0.5f ) * h );
      using( Matrix m = new Matrix() )
      {
        m.Translate( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
        m.Rotate( -Angle );
        m.TransformPoints( pts );
      }
      if( FillColor.A > 0 )
        using( Brush b = new SolidBrush( FillColor ) ) gr.FillPolygon( b, pts );
      if( Sides != BorderSide.None && LineWidth > 0 )
        using( Pen p = new Pen( ForeColor, GraphicsUnitConverter.Convert( LineWidth, GraphicsUnit.Pixel, GraphicsUnit.Document ) ) ) gr.DrawPolygon( p, pts );
    }
  }
}
