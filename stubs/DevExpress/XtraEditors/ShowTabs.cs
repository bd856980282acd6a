// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  /// <summary>Which tabs a colour dialog shows; only stored.</summary>
  public enum ShowTabs
  {
    All,
    RGBModel,
    HSBModel
  }
}
