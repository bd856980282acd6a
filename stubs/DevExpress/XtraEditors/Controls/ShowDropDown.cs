// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>When a drop-down editor opens its list.</summary>
  public enum ShowDropDown
  {
    Never,
    SingleClick,
    DoubleClick
  }
}
