// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.LookAndFeel
{
  /// <summary>Colours of a look and feel; this stand-in draws with the system colours.</summary>
  public static class LookAndFeelHelper
  {
    public static Color GetSystemColor( UserLookAndFeel lookAndFeel, Color color )
    {
      return color;
    }
  }
}
