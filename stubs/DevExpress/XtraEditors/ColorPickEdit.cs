// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A colour editor with a picker; works as ColorEdit.</summary>
  public class ColorPickEdit : ColorEdit
  {
    public new RepositoryItemColorPickEdit Properties { get { return (RepositoryItemColorPickEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorPickEdit(); }
  }
}
