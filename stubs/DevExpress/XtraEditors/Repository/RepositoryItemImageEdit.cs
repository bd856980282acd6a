// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of an image editor (a cell or editor holding a picture, with a drop-down button).</summary>
  public class RepositoryItemImageEdit : RepositoryItemButtonEdit
  {
  }
}
