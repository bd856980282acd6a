// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>How an image brick fits its image.</summary>
  public enum ImageSizeMode
  {
    Normal,
    StretchImage,
    AutoSize,
    CenterImage,
    ZoomImage,
    Squeeze,
    Tile
  }
}
