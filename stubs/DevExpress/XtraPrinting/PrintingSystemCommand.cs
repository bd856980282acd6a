// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>Commands of the print preview.</summary>
  public enum PrintingSystemCommand
  {
    None,
    Print,
    PrintDirect,
    PageSetup,
    Zoom,
    FitToPage,
    ExportPdf,
    ClosePreview
  }
}
