// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>The printing system of Windows Forms applications (see PrintingSystemBase).</summary>
  public class PrintingSystem : PrintingSystemBase, ISupportInitialize
  {
    public PrintingSystem() { }

    public PrintingSystem( IContainer container ) : base( container ) { }

    /// <summary>The preview window's settings.</summary>
    public PrintPreviewFormEx PreviewFormEx { get { return _PreviewFormEx ?? ( _PreviewFormEx = new PrintPreviewFormEx( this ) ); } }

    private PrintPreviewFormEx _PreviewFormEx;

    public void BeginInit() { }
    public void EndInit() { }
  }
}
