// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>Prints an IPrintable component: it is initialized, then asked to draw each area of the document.</summary>
  public class PrintableComponentLink : LinkBase
  {
    public PrintableComponentLink() { }

    public PrintableComponentLink( PrintingSystemBase ps ) : base( ps ) { }

    public PrintableComponentLink( IContainer container )
    {
      container?.Add( this );
    }

    public IPrintable Component { get; set; }

    protected override void BeforeCreate( PrintingSystemBase ps )
    {
      Component?.Initialize( ps, this );
    }

    protected override void CreateDetailHeader( BrickGraphics graph )
    {
      Component?.CreateArea( "DetailHeader", graph );
    }

    protected override void CreateDetail( BrickGraphics graph )
    {
      Component?.CreateArea( "Detail", graph );
    }

    protected override void CreateDetailFooter( BrickGraphics graph )
    {
      Component?.CreateArea( "DetailFooter", graph );
    }

    protected override void AfterCreate( PrintingSystemBase ps )
    {
      Component?.Finalize( ps, this );
    }
  }
}
