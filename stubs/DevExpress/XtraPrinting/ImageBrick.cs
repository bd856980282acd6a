// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>A picture on a printed page.</summary>
  public class ImageBrick : IBrick
  {
    public Image Image { get; set; }
  }
}
