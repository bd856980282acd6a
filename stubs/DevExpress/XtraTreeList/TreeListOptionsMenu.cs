// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>Which built-in menus the tree list offers (this stand-in has none).</summary>
  public class TreeListOptionsMenu
  {
    public bool EnableColumnMenu { get; set; } = true;

    public bool EnableFooterMenu { get; set; } = true;

    public bool ShowAutoFilterRowItem { get; set; } = true;
  }
}
