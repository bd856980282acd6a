// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors
{
  /// <summary>A horizontal scroll bar.</summary>
  public class HScrollBar : System.Windows.Forms.HScrollBar
  {
  }
}
