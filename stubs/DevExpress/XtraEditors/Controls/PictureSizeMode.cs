// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>How a picture editor fits its image.</summary>
  public enum PictureSizeMode
  {
    Clip,
    Stretch,
    Zoom,
    Squeeze,
    StretchHorizontal,
    StretchVertical
  }
}
