// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>How a check box is drawn: a plain box, its own images, or a toggle switch.</summary>
  public enum CheckBoxStyle
  {
    Default,
    Custom,
    SvgCheckBox1,
    SvgToggle1,
    SvgRadio1,
    Radio
  }
}
