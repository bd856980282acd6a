// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
  /// <summary>What a painter draws an element with: its bounds and state.</summary>
  public class ObjectInfoArgs
  {
    public Rectangle Bounds { get; set; }

    public ObjectState State { get; set; } = ObjectState.Normal;
  }
}
