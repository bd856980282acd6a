// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>How a check item is drawn; only stored.</summary>
  public enum BarCheckStyles
  {
    Standard,
    Radio
  }
}
