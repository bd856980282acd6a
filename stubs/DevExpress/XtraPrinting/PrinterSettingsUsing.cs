// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>Which settings of the default printer to take.</summary>
  public class PrinterSettingsUsing
  {
    public bool UseMargins { get; set; }
    public bool UsePaperKind { get; set; }
    public bool UseLandscape { get; set; }
  }
}
