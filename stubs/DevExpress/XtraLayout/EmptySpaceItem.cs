// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout
{
  /// <summary>Blank space in a layout.</summary>
  public class EmptySpaceItem : BaseLayoutItem
  {
    public EmptySpaceItem()
    {
      TextVisible = false;
    }
  }
}
