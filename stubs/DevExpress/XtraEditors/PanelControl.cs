// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A panel holding other controls.</summary>
  public class PanelControl : Panel, ISupportInitialize
  {
    public void BeginInit() { }
    public void EndInit() { }
  }
}
