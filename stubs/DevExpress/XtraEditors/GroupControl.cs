// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>A captioned group of controls (its Text is the caption).</summary>
  public class GroupControl : GroupBox, ISupportInitialize
  {
    public void BeginInit() { }
    public void EndInit() { }
  }
}
