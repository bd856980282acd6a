// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>How the check box of a check editor is drawn.</summary>
  public class CheckBoxOptions
  {
    public CheckBoxStyle Style { get; set; }
  }
}
