// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>A boolean setting that may also take its default.</summary>
  public enum DefaultBoolean
  {
    True,
    False,
    Default
  }
}
