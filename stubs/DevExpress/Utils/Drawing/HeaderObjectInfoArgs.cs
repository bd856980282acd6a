// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils.Drawing
{
  /// <summary>What a column header is drawn with: its caption, bounds and state.</summary>
  public class HeaderObjectInfoArgs : ObjectInfoArgs
  {
    public string Caption { get; set; } = "";
  }
}
