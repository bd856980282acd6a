// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Which parts of a layout are saved; FullLayout saves all.</summary>
  public class OptionsLayoutBase
  {
    public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
  }
}
