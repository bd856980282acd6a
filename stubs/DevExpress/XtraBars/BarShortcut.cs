// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>The keys that click a bar item.</summary>
  public class BarShortcut
  {
    public static readonly BarShortcut Empty = new BarShortcut( Keys.None );

    public BarShortcut( Keys key )
    {
      Key = key;
    }

    public Keys Key { get; }

    public bool IsEmpty { get { return Key == Keys.None; } }
  }
}
