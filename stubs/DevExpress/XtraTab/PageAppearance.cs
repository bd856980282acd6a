// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
  /// <summary>The looks of a tab page: PageClient is its body.</summary>
  public class PageAppearance
  {
    public AppearanceObject PageClient { get; } = new AppearanceObject();
  }
}
