// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraTreeList
{
  /// <summary>What the user may change in the columns.</summary>
  public class TreeListOptionsCustomization
  {
    public bool AllowQuickHideColumns { get; set; } = true;

    public bool AllowColumnResizing { get; set; } = true;

    public bool AllowColumnMoving { get; set; } = true;

    public bool AllowBandMoving { get; set; } = true;

    public bool AllowBandResizing { get; set; } = true;

    public bool ShowBandsInCustomizationForm { get; set; } = true;
  }
}
