// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  public class PrintPreviewOptions
  {
    /// <summary>The file name offered when the document is saved from the preview.</summary>
    public string DefaultFileName { get; set; } = "Document";
  }
}
