// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  /// <summary>How a popup button behaves.</summary>
  public enum PopupButtonStyle
  {
    Default
  }
}
