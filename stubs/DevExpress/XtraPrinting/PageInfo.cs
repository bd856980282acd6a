// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>What a page info brick shows.</summary>
  public enum PageInfo
  {
    None,
    Number,
    NumberOfTotal,
    DateTime,
    UserName,
    Total
  }
}
