// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.LookAndFeel
{
  /// <summary>Skin settings of a control; only stored (looks).</summary>
  public class UserLookAndFeel
  {
    public bool UseDefaultLookAndFeel { get; set; } = true;
    public bool UseWindowsXPTheme { get; set; }
    public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
  }
}
