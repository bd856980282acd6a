// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>The preview window of a printing system.</summary>
  public class PrintPreviewFormEx
  {
    public PrintControl PrintControl { get; } = new PrintControl();
  }
}
