// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>Chooses a font family by name; EditValue is the name.</summary>
  public class FontEdit : ComboBoxEdit
  {
    public new RepositoryItemFontEdit Properties { get { return (RepositoryItemFontEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemFontEdit(); }
  }
}
