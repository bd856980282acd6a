// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a ColorEdit.</summary>
  public class RepositoryItemColorEdit : RepositoryItemButtonEdit
  {
  }
}
