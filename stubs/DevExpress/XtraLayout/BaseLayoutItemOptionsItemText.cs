// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout
{
  /// <summary>Text settings a group gives its items.</summary>
  public class BaseLayoutItemOptionsItemText
  {
    public int TextToControlDistance { get; set; } = 5;
  }
}
