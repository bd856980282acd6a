// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>Where a link stands on its bar: Right puts it at the far end.</summary>
  public enum BarItemLinkAlignment
  {
    Default,
    Left,
    Right
  }
}
