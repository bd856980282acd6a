// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Utils
{
  /// <summary>Which values of an AppearanceObject are in use.</summary>
  public class AppearanceOptions
  {
    public bool UseBackColor { get; set; }
    public bool UseForeColor { get; set; }
    public bool UseFont { get; set; }
    public bool UseBorderColor { get; set; }
    public bool UseTextOptions { get; set; }
  }
}
