// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>How a static item is sized: None keeps its Width, Content fits its text, Spring takes the room left.</summary>
  public enum BarStaticItemSize
  {
    None,
    Content,
    Spring
  }
}
