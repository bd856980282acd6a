// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>An arrow shape pointing up (Angle 0) inside its rectangle: a head of half the height over a shaft of ShaftWidth percent.</summary>
  public class ShapeArrow
  {
    public int ArrowHeight { get; set; } = 50;

    public int ArrowWidth { get; set; } = 40;

    /// <summary>The outline in a unit square (0..1), pointing up.</summary>
    internal PointF[] UnitOutline()
    {
      float head = ArrowHeight / 100f, half = ArrowWidth / 200f;
      return new[]
      {
        new PointF( 0.5f, 0f ), new PointF( 1f, head ), new PointF( 0.5f + half, head ), new PointF( 0.5f + half, 1f ),
        new PointF( 0.5f - half, 1f ), new PointF( 0.5f - half, head ), new PointF( 0f, head )
      };
    }
  }
}
