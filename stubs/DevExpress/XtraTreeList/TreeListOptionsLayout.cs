// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>How a saved layout is restored.</summary>
  public class TreeListOptionsLayout
  {
    public bool AddNewColumns { get; set; } = true;
  }
}
