// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  public enum ColorTooltipFormat { Argb, Hex }
}
