// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  /// <summary>Where a button's image stands beside its text.</summary>
  public enum ImageLocation
  {
    Default,
    MiddleLeft,
    MiddleCenter
  }
}
