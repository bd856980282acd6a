// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a CheckEdit: its caption.</summary>
  public class RepositoryItemCheckEdit : RepositoryItem
  {
    private string _Caption = "";

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; OnPropertiesChanged(); }
    }
  }
}
