// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>How typed text finds a look-up item; only stored.</summary>
  public enum SearchMode
  {
    OnlyInPopup,
    AutoComplete,
    AutoFilter,
    AutoSearch
  }
}
