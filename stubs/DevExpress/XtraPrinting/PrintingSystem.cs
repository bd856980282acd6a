// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>Makes printed documents and prints them through System.Drawing.Printing.</summary>
  public class PrintingSystem : PrintingSystemBase
  {
    public event PrintDocumentEventHandler StartPrint;

    public event System.EventHandler PageSettingsChanged;

    public event MarginsChangeEventHandler AfterMarginsChange;

    public PrintPreviewFormEx PreviewFormEx { get; } = new PrintPreviewFormEx();

    /// <summary>True between Begin and End, while a document is being made.</summary>
    public bool Creating { get; private set; }

    public void Begin() { Creating = true; }

    public void End() { Creating = false; }

    public PrintingSystem() { }

    public PrintingSystem( IContainer container )
    {
      container?.Add( this );
    }
  }
}
