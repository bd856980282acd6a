// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Grid
{
  /// <summary>Which part of a grid view a popup menu is for.</summary>
  public enum GridMenuType
  {
    User,
    Summary,
    Column,
    Group,
    Row,
    AutoFilter
  }
}
