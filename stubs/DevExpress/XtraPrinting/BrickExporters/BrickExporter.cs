// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting.BrickExporters
{
  /// <summary>Draws a brick on a page; a brick class names its exporter with BrickExporterAttribute.</summary>
  public class BrickExporter
  {
    /// <summary>The brick being drawn.</summary>
    public IBrick Brick { get; internal set; }

    public virtual void Draw( Graphics gr, RectangleF rect )
    {
      ( Brick as Brick )?.Draw( gr, rect );
    }
  }
}
