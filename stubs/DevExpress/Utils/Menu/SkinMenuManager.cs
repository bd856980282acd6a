// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu
{
  /// <summary>Shows menus in a look and feel; this stand-in's menus are Windows Forms context menus.</summary>
  public class SkinMenuManager : IDXMenuManager
  {
    public SkinMenuManager( UserLookAndFeel lookAndFeel )
    {
      LookAndFeel = lookAndFeel;
    }

    public UserLookAndFeel LookAndFeel { get; }
  }
}
