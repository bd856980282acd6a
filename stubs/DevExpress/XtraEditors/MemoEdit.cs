// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A many-line text editor.</summary>
  public class MemoEdit : TextEdit
  {
    public MemoEdit()
    {
      Box.Multiline = true;
      Box.ScrollBars = ScrollBars.Vertical;
    }

    public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
  }
}
