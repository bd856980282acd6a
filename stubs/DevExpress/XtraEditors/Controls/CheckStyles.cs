// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>How a check editor looks and acts: a check box, or a radio button of its RadioGroupIndex; the other styles draw the box otherwise and are kept as a check box.</summary>
  public enum CheckStyles
  {
    Standard,
    Radio,
    UserDefined,
    Style16,
    Default
  }
}
