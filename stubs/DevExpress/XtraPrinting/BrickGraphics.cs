// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Draws bricks into the area of the document named by Modifier. Coordinates are in PageUnit (pixels
  /// by default) from the top left of the area; bricks are kept in document units (1/300 inch).
  /// </summary>
  public class BrickGraphics : IBrickGraphics
  {
    private readonly Stack<int> _Unions = new Stack<int>();

    internal BrickGraphics( PrintingSystemBase ps )
    {
      PrintingSystem = ps;
    }

    public PrintingSystemBase PrintingSystem { get; }

    public DXGraphicsUnit PageUnit { get; set; } = DXGraphicsUnit.Pixel;

    public BrickModifier Modifier { get; set; } = BrickModifier.Detail;

    public DXFont Font { get; set; } = new Font( "Tahoma", 8f );

    public Color ForeColor { get; set; } = Color.Black;

    public Color BackColor { get; set; } = Color.Transparent;

    public Color BorderColor { get; set; } = Color.Black;

    public float BorderWidth { get; set; } = 1f;

    public BrickStringFormat StringFormat { get; set; } = new BrickStringFormat();

    /// <summary>The size of a page inside its margins, in PageUnit.</summary>
    public SizeF ClientPageSize
    {
      get
      {
        SizeF s = PrintingSystem.PageSettings.ClientSizeInDocuments;
        return new SizeF( FromDoc( s.Width ), FromDoc( s.Height ) );
      }
    }

    internal float ToDoc( float v ) { return GraphicsUnitConverter.Convert( v, PageUnit, DXGraphicsUnit.Document ); }
    internal float FromDoc( float v ) { return GraphicsUnitConverter.Convert( v, DXGraphicsUnit.Document, PageUnit ); }

    private RectangleF ToDoc( RectangleF r ) { return new RectangleF( ToDoc( r.X ), ToDoc( r.Y ), ToDoc( r.Width ), ToDoc( r.Height ) ); }

    public IBrick DrawBrick( IBrick brick, RectangleF rect )
    {
      RectangleF doc = ToDoc( rect );
      if( brick is Brick b ) b.Rect = doc;
      PrintingSystem.AddBrick( Modifier, brick, doc );
      return brick;
    }

    /// <summary>Draws a brick at its own Rect (given in PageUnit).</summary>
    public Brick DrawBrick( Brick brick )
    {
      DrawBrick( brick, brick.Rect );
      return brick;
    }

    public Brick DrawBrick( Brick brick, RectangleF rect )
    {
      DrawBrick( (IBrick)brick, rect );
      return brick;
    }

    private T Styled<T>( T brick, BorderSide sides ) where T : VisualBrick
    {
      brick.Sides = sides;
      brick.BorderColor = BorderColor;
      brick.BorderWidth = BorderWidth;
      brick.BackColor = BackColor;
      return brick;
    }

    public TextBrick DrawString( string text, RectangleF rect )
    {
      return DrawString( text, ForeColor, rect, BorderSide.All );
    }

    public TextBrick DrawString( string text, Color foreColor, RectangleF rect, BorderSide sides )
    {
      TextBrick brick = Styled( new TextBrick(), sides );
      brick.Text = text;
      brick.ForeColor = foreColor;
      brick.Font = Font;
      brick.StringFormat = StringFormat;
      DrawBrick( brick, rect );
      return brick;
    }

    public VisualBrick DrawRect( RectangleF rect, BorderSide sides, Color backColor, Color borderColor )
    {
      VisualBrick brick = Styled( new VisualBrick(), sides );
      brick.BackColor = backColor;
      brick.BorderColor = borderColor;
      DrawBrick( brick, rect );
      return brick;
    }

    public ImageBrick DrawImage( DXImage image, RectangleF rect )
    {
      return DrawImage( image, rect, BorderSide.None, Color.Transparent );
    }

    public ImageBrick DrawImage( DXImage image, RectangleF rect, BorderSide sides, Color backColor )
    {
      ImageBrick brick = Styled( new ImageBrick(), sides );
      brick.Image = image;
      brick.BackColor = backColor;
      DrawBrick( brick, rect );
      return brick;
    }

    public LineBrick DrawLine( PointF pt1, PointF pt2, Color foreColor, float width )
    {
      LineBrick brick = new LineBrick();
      brick.ForeColor = foreColor;
      brick.LineWidth = width;
      brick.Rising = ( pt2.X - pt1.X ) * ( pt2.Y - pt1.Y ) < 0;
      DrawBrick( brick, RectangleF.FromLTRB( System.Math.Min( pt1.X, pt2.X ), System.Math.Min( pt1.Y, pt2.Y ), System.Math.Max( pt1.X, pt2.X ), System.Math.Max( pt1.Y, pt2.Y ) ) );
      return brick;
    }

    public PageInfoBrick DrawPageInfo( PageInfo pageInfo, string format, Color foreColor, RectangleF rect, BorderSide sides )
    {
      PageInfoBrick brick = Styled( new PageInfoBrick(), sides );
      brick.PageInfo = pageInfo;
      brick.Format = format;
      brick.ForeColor = foreColor;
      brick.Font = Font;
      brick.StringFormat = StringFormat;
      DrawBrick( brick, rect );
      return brick;
    }

    /// <summary>The size of the text in Font, in PageUnit.</summary>
    public SizeF MeasureString( string text )
    {
      return MeasureString( text, int.MaxValue );
    }

    /// <summary>The size of the text in Font wrapped at width (in PageUnit).</summary>
    public SizeF MeasureString( string text, int width )
    {
      using( Bitmap bmp = new Bitmap( 1, 1 ) )
      using( Graphics g = Graphics.FromImage( bmp ) )
      using( Font font = TextBrick.DocumentFont( Font ?? new Font( "Tahoma", 8f ) ) )
      {
        // Measured in pixels with the font sized in document units, as text bricks draw it, scaled as
        // pages are drawn (screen, export, printers): hinted glyphs are wider at some scales, and the
        // widest keeps the text on the lines it was measured for.
        float w = width == int.MaxValue ? float.MaxValue : ToDoc( width );
        SizeF s = SizeF.Empty;
        foreach( float dpi in new[] { 300f, 96f, 150f, 600f } )
        {
          g.ResetTransform();
          g.ScaleTransform( dpi / 300f, dpi / 300f );
          SizeF m = g.MeasureString( text ?? "", font, new SizeF( w, float.MaxValue ), StringFormat.Value );
          s = new SizeF( Math.Max( s.Width, m.Width ), Math.Max( s.Height, m.Height ) );
        }
        return new SizeF( FromDoc( s.Width ), FromDoc( s.Height ) );
      }
    }

    /// <summary>The size of the text in the given font, in PageUnit.</summary>
    public SizeF MeasureString( string text, Font font )
    {
      Font old = Font;
      Font = font;
      try { return MeasureString( text ); }
      finally { Font = old; }
    }

    /// <summary>Starts collecting the bounds of the bricks drawn until EndUnionRect.</summary>
    public void BeginUnionRect()
    {
      _Unions.Push( PrintingSystem.BrickCount( Modifier ) );
    }

    /// <summary>The union of the bricks drawn since BeginUnionRect, in PageUnit.</summary>
    public RectangleF EndUnionRect()
    {
      if( _Unions.Count == 0 ) return RectangleF.Empty;
      RectangleF r = PrintingSystem.UnionSince( Modifier, _Unions.Pop() );
      return new RectangleF( FromDoc( r.X ), FromDoc( r.Y ), FromDoc( r.Width ), FromDoc( r.Height ) );
    }
  }
}
