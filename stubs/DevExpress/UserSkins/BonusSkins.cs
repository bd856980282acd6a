// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.UserSkins
{
  /// <summary>Registers the extra skins; the stand-in draws no skins, so there is nothing to register.</summary>
  public static class BonusSkins
  {
    public static void Register() { }
  }
}
