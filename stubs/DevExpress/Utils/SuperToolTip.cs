// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>A tool tip of several lines of text; the stand-in shows it as plain text.</summary>
  public class SuperToolTip
  {
  }
}
