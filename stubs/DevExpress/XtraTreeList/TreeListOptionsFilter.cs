// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>Which filter helpers the tree list offers (this stand-in filters through FilterNode only).</summary>
  public class TreeListOptionsFilter
  {
    public bool AllowFilterEditor { get; set; } = true;

    public bool AllowMRUFilterList { get; set; } = true;

    public bool AllowColumnMRUFilterList { get; set; } = true;
  }
}
