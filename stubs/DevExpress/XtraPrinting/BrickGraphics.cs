// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>Lays bricks out on a page area; Bricks lists them with their places in the order drawn.</summary>
  public class BrickGraphics
  {
    private readonly List<KeyValuePair<IBrick, RectangleF>> _Bricks = new List<KeyValuePair<IBrick, RectangleF>>();

    /// <summary>The size of the page's printable area.</summary>
    public SizeF ClientPageSize { get; set; }

    public IList<KeyValuePair<IBrick, RectangleF>> Bricks { get { return _Bricks; } }

    public IBrick DrawBrick( IBrick brick, RectangleF rect )
    {
      _Bricks.Add( new KeyValuePair<IBrick, RectangleF>( brick, rect ) );
      return brick;
    }
  }
}
