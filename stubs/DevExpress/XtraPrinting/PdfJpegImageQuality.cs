// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  public enum PdfJpegImageQuality
  {
    Lowest,
    Low,
    Medium,
    High,
    Highest
  }
}
