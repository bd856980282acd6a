// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of a progress bar editor: its range and whether the percentage is written on it.</summary>
  public class RepositoryItemProgressBar : RepositoryItem
  {
    public int Minimum { get; set; }

    public int Maximum { get; set; } = 100;

    public bool ShowTitle { get; set; }
  }
}
