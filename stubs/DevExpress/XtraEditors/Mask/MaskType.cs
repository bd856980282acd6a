// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Mask
{
  /// <summary>The kind of an editor's input mask.</summary>
  public enum MaskType
  {
    None,
    Numeric,
    DateTime,
    Simple,
    Regular,
    RegEx
  }
}
