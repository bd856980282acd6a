// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Makes a document from an IPrintable: its detail area is drawn into page-sized brick
  /// graphics; the preview shows and prints the bricks' images through System.Drawing.Printing.
  /// </summary>
  public class PrintableComponentLink : LinkBase
  {
    public PrintableComponentLink() { }

    public PrintableComponentLink( PrintingSystemBase printingSystem )
    {
      PrintingSystemBase = printingSystem;
    }

    public IPrintable Component { get; set; }

    /// <summary>The bricks of the last document made.</summary>
    public BrickGraphics Graphics { get; private set; }

    public SizeF PageSize { get; set; } = new SizeF( 750, 1050 );

    public override void CreateDocument()
    {
      Graphics = new BrickGraphics { ClientPageSize = PageSize };
      if( Component == null ) return;
      Component.Initialize( PrintingSystemBase, this );
      Component.CreateArea( "Detail", Graphics );
      Component.Finalize( PrintingSystemBase, this );
    }

    public void ShowPreviewDialog( IWin32Window owner )
    {
      CreateDocument();
      using( var doc = new PrintDocument() )
      using( var dlg = new PrintPreviewDialog() )
      {
        doc.PrintPage += ( s, e ) =>
        {
          foreach( var b in Graphics.Bricks )
          {
            var image = ( b.Key as ImageBrick )?.Image;
            if( image != null ) e.Graphics.DrawImage( image, b.Value );
          }
        };
        dlg.Document = doc;
        dlg.ShowDialog( owner );
      }
    }
  }
}
