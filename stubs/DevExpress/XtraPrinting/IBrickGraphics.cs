// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>Places bricks in an area of a document.</summary>
  public interface IBrickGraphics
  {
    IBrick DrawBrick( IBrick brick, RectangleF rect );
  }
}
