// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout
{
  /// <summary>How the layout control shows itself.</summary>
  public class LayoutControlOptionsView
  {
    public bool AlwaysScrollActiveControlIntoView { get; set; } = true;

    public bool UseDefaultDragAndDropRendering { get; set; } = true;
  }
}
