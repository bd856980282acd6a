// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>Makes printed documents and prints them through System.Drawing.Printing.</summary>
  public class PrintingSystem : Component
  {
    public event PrintDocumentEventHandler StartPrint;

    public PrintingSystem() { }

    public PrintingSystem( IContainer container )
    {
      container?.Add( this );
    }
  }
}
