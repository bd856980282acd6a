// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.Utils
{
  /// <summary>A key with its modifiers that runs a command; Keys.None is no shortcut.</summary>
  public class KeyShortcut
  {
    public KeyShortcut( Keys key )
    {
      Key = key;
    }

    public Keys Key { get; }

    public bool IsExist { get { return Key != Keys.None; } }

    public override string ToString()
    {
      return IsExist ? new KeysConverter().ConvertToString( Key ) : "";
    }
  }
}
