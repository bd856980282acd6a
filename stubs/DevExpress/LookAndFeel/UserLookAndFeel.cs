// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.LookAndFeel
{
  /// <summary>Skin settings of a control; only stored (looks).</summary>
  public class UserLookAndFeel
  {
    /// <summary>The settings of the whole application.</summary>
    public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

    /// <summary>The settings in force: the application's when UseDefaultLookAndFeel is set.</summary>
    public UserLookAndFeel ActiveLookAndFeel { get { return UseDefaultLookAndFeel && this != Default ? Default : this; } }

    public string SkinName { get; set; } = "";

    public bool UseDefaultLookAndFeel { get; set; } = true;
    public bool UseWindowsXPTheme { get; set; }
    public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
  }
}
