// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.LookAndFeel
{
  /// <summary>Skin settings of a control; only stored (looks).</summary>
  public class UserLookAndFeel
  {
    private static readonly UserLookAndFeel _Default = new UserLookAndFeel();

    public static UserLookAndFeel Default { get { return _Default; } }

    public bool UseDefaultLookAndFeel { get; set; } = true;
    public string SkinName { get; set; } = "";
  }
}
