// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>The name of an image in the maker's image gallery; only stored (the stand-in has no gallery).</summary>
  public class DxImageUri
  {
    public string Uri { get; set; } = "";
  }
}
