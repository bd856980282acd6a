// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Bricks in rows, one row under the other, drawn in a page's margin. UpdateSize makes the table as
  /// wide as its widest row (an auto-width text brick of no width is as wide as its text) and as high
  /// as its rows; Alignment places it across the page; each brick spans the table's width.
  /// </summary>
  public class PageTableBrick : Brick
  {
    public TableRowCollection Rows { get; } = new TableRowCollection();

    public BrickAlignment Alignment { get; set; }

    /// <summary>Sizes the table (in the unit its bricks' Rects are given in) from its rows.</summary>
    public void UpdateSize()
    {
      float width = 0, height = 0;
      foreach( TableRow row in Rows )
      {
        width = Math.Max( width, row.Bricks.Sum( b => WidthOf( b ) ) );
        height += row.Bricks.Count == 0 ? 0 : row.Bricks.Max( b => b.Rect.Height );
      }
      Rect = new RectangleF( Rect.X, Rect.Y, width, height );
    }

    private static float WidthOf( Brick b )
    {
      if( b.Rect.Width > 0 || !( b is TextBrick t ) ) return b.Rect.Width;
      return TextRenderer.MeasureText( t.Text ?? ( t is PageInfoBrick p ? p.Format : "" ), t.Font ?? new Font( "Tahoma", 8f ) ).Width;
    }

    /// <summary>Draws the rows inside rect, scaling the rows' heights to it.</summary>
    public override void Draw( Graphics gr, RectangleF rect )
    {
      float total = Rows.Sum( r => r.Bricks.Count == 0 ? 0 : r.Bricks.Max( b => b.Rect.Height ) );
      float k = total > 0 ? rect.Height / total : 0;
      float y = rect.Y;
      foreach( TableRow row in Rows )
      {
        float h = ( row.Bricks.Count == 0 ? 0 : row.Bricks.Max( b => b.Rect.Height ) ) * k;
        foreach( Brick b in row.Bricks ) b.Draw( gr, new RectangleF( rect.X, y, rect.Width, h ) );
        y += h;
      }
    }
  }
}
