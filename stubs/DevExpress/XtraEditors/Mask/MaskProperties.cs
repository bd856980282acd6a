// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Mask
{
  /// <summary>The input mask of an editor: its kind and mask string.</summary>
  public class MaskProperties
  {
    public MaskType MaskType { get; set; }

    public string EditMask { get; set; } = "";
  }
}
