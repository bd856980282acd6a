// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
  /// <summary>The images of an ImageCollection as kept in a form's resources.</summary>
  [Serializable]
  public class ImageCollectionStreamer
  {
    public ImageCollectionStreamer( Image[] images )
    {
      Images = images ?? new Image[0];
    }

    public Image[] Images { get; }
  }
}
