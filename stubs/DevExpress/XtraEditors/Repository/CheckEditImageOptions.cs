// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>The images a check editor of the UserDefined style shows for its checked and unchecked states.</summary>
  public class CheckEditImageOptions
  {
    public Image ImageChecked { get; set; }
    public Image ImageUnchecked { get; set; }
  }
}
