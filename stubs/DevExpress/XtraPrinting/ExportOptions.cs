// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  public class ExportOptions
  {
    public PdfExportOptions Pdf { get; } = new PdfExportOptions();

    public PrintPreviewOptions PrintPreview { get; } = new PrintPreviewOptions();
  }
}
