// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>Where a check item draws its check box; only stored (a checked item shows as pressed or ticked).</summary>
  public enum CheckBoxVisibility
  {
    None,
    BeforeText,
    AfterText
  }
}
