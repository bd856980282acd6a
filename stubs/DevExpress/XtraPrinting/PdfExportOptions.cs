// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>Options of PDF export: the document information and the JPEG quality of the page images.</summary>
  public class PdfExportOptions
  {
    public PdfDocumentOptions DocumentOptions { get; } = new PdfDocumentOptions();

    /// <summary>Only stored (page images are always JPEG).</summary>
    public bool Compressed { get; set; } = true;

    /// <summary>Only stored (page images are always JPEG).</summary>
    public bool ConvertImagesToJpeg { get; set; } = true;

    public PdfJpegImageQuality ImageQuality { get; set; } = PdfJpegImageQuality.High;
  }
}
