// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout
{
  /// <summary>What the user may do with an item while customizing the layout (this stand-in has no customization).</summary>
  public class BaseLayoutItemCustomizationOptions
  {
    public ItemDragDropMode AllowDrag { get; set; } = ItemDragDropMode.Default;

    public ItemDragDropMode AllowDrop { get; set; } = ItemDragDropMode.Default;
  }
}
