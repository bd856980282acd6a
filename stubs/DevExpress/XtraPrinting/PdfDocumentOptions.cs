// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>The document information written in exported PDF files.</summary>
  public class PdfDocumentOptions
  {
    public string Author { get; set; } = "";
    public string Application { get; set; } = "";
    public string Subject { get; set; } = "";
    public string Title { get; set; } = "";
    public string Keywords { get; set; } = "";
  }
}
