// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>How a value is turned into text.</summary>
  public enum FormatType
  {
    None,
    Numeric,
    DateTime,
    Custom
  }
}
