// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>A brick showing a line from one corner of its rectangle to the other (or across it when flat).</summary>
  public class LineBrick : VisualBrick
  {
    public LineBrick()
    {
      Sides = BorderSide.None;
    }

    public Color ForeColor { get; set; } = Color.Black;

    public float LineWidth { get; set; } = 1f;

    public DXDashStyle LineStyle { get; set; }

    /// <summary>Whether the line runs from the bottom left to the top right.</summary>
    internal bool Rising { get; set; }

    protected override void DrawContent( Graphics gr, RectangleF rect )
    {
      using( Pen pen = new Pen( ForeColor, GraphicsUnitConverter.Convert( LineWidth, GraphicsUnit.Pixel, GraphicsUnit.Document ) ) )
      {
        pen.DashStyle = (DashStyle)LineStyle;
        if( Rising ) gr.DrawLine( pen, rect.Left, rect.Bottom, rect.Right, rect.Top );
        else gr.DrawLine( pen, rect.Left, rect.Top, rect.Right, rect.Bottom );
      }
    }
  }
}
