// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a PictureEdit: how the image is fitted.</summary>
  public class RepositoryItemPictureEdit : RepositoryItem
  {
    private PictureSizeMode _SizeMode;

    public PictureSizeMode SizeMode
    {
      get { return _SizeMode; }
      set { _SizeMode = value; OnPropertiesChanged(); }
    }

    /// <summary>Only stored.</summary>
    public new BorderStyles BorderStyle { get; set; }
  }
}
