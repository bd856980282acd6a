// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>How node check boxes look.</summary>
  public enum DefaultNodeCheckBoxStyle
  {
    Default,
    Check,
    Radio
  }
}
