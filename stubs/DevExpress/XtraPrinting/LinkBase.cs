// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Makes a document in its printing system: CreateDocument sets the page settings, raises the
  /// marginal header and footer area events (with the page header and footer text), lets CreateDetail
  /// draw the content and lays out the pages.
  /// </summary>
  public class LinkBase : Component, ILink
  {
    private PrintingSystemBase _PrintingSystem;

    public event CreateAreaEventHandler CreateMarginalHeaderArea;
    public event CreateAreaEventHandler CreateMarginalFooterArea;
    public event CreateAreaEventHandler CreateReportHeaderArea;
    public event CreateAreaEventHandler CreateReportFooterArea;

    public LinkBase() { }

    public LinkBase( PrintingSystemBase ps )
    {
      PrintingSystemBase = ps;
    }

    public PrintingSystemBase PrintingSystemBase
    {
      get { return _PrintingSystem; }
      set
      {
        _PrintingSystem = value;
        if( value != null && !value.Links.Contains( this ) ) value.Links.Add( this );
      }
    }

    public PrintingSystemBase PrintingSystem
    {
      get { return PrintingSystemBase; }
      set { PrintingSystemBase = value; }
    }

    public bool Landscape { get; set; }

    public PaperKind PaperKind { get; set; } = PaperKind.A4;

    public Margins Margins { get; set; } = new Margins( 100, 100, 100, 100 );

    public PageHeaderFooter PageHeaderFooter { get; set; }

    /// <summary>Images for the page header and footer; only stored.</summary>
    public ImageCollection ImageCollection { get; } = new ImageCollection();

    public PageList Pages { get { return EnsurePrintingSystem().Pages; } }

    public BrickGraphics Graph { get { return EnsurePrintingSystem().Graph; } }

    private PrintingSystemBase EnsurePrintingSystem()
    {
      if( _PrintingSystem == null ) PrintingSystemBase = new PrintingSystem();
      return _PrintingSystem;
    }

    public void CreateDocument( PrintingSystemBase ps )
    {
      PrintingSystemBase = ps;
      CreateDocument();
    }

    /// <summary>Makes the document; the stand-in always builds all pages at once.</summary>
    public void CreateDocument( bool buildPagesInBackground )
    {
      CreateDocument();
    }

    public virtual void CreateDocument()
    {
      PrintingSystemBase ps = EnsurePrintingSystem();
      ps.PageSettings.Assign( Margins, PaperKind, Landscape );
      ps.Begin();
      BrickGraphics g = ps.Graph;
      BeforeCreate( ps );
      CreateArea( BrickModifier.MarginalHeader, CreateMarginalHeaderArea, PageHeaderFooter?.Header, true );
      CreateArea( BrickModifier.MarginalFooter, CreateMarginalFooterArea, PageHeaderFooter?.Footer, false );
      CreateArea( BrickModifier.ReportHeader, CreateReportHeaderArea, null, false );
      g.Modifier = BrickModifier.DetailHeader;
      CreateDetailHeader( g );
      g.Modifier = BrickModifier.Detail;
      CreateDetail( g );
      g.Modifier = BrickModifier.DetailFooter;
      CreateDetailFooter( g );
      CreateArea( BrickModifier.ReportFooter, CreateReportFooterArea, null, false );
      AfterCreate( ps );
      g.Modifier = BrickModifier.Detail;
      ps.End();
    }

    private void CreateArea( BrickModifier modifier, CreateAreaEventHandler handler, PageArea text, bool header )
    {
      BrickGraphics g = EnsurePrintingSystem().Graph;
      g.Modifier = modifier;
      if( text != null && text.Content.Count > 0 ) DrawPageArea( g, text, header );
      handler?.Invoke( this, new CreateAreaEventArgs( g ) );
    }

    /// <summary>Draws the left, centre and right parts of a page header or footer across the page width.</summary>
    private void DrawPageArea( BrickGraphics g, PageArea area, bool header )
    {
      Font font = g.Font;
      g.Font = area.Font;
      float width = g.ClientPageSize.Width;
      float height = g.MeasureString( "X" ).Height;
      float margin = g.FromDoc( ( header ? Margins.Top : Margins.Bottom ) * 3f );
      float y = header ? ( margin - height ) / 2 : ( margin - height ) / 2;
      string[] parts = { "", "", "" };
      for( int i = 0; i < area.Content.Count && i < 3; i++ ) parts[i] = area.Content[i];
      HorzAlignment[] align = { HorzAlignment.Near, HorzAlignment.Center, HorzAlignment.Far };
      for( int i = 0; i < 3; i++ )
      {
        if( string.IsNullOrEmpty( parts[i] ) ) continue;
        TextBrick b = g.DrawString( parts[i], Color.Black, new RectangleF( 0, y, width, height ), BorderSide.None );
        b.HorzAlignment = align[i];
      }
      g.Font = font;
    }

    protected virtual void BeforeCreate( PrintingSystemBase ps ) { }
    protected virtual void AfterCreate( PrintingSystemBase ps ) { }
    protected virtual void CreateDetailHeader( BrickGraphics graph ) { }
    protected virtual void CreateDetail( BrickGraphics graph ) { }
    protected virtual void CreateDetailFooter( BrickGraphics graph ) { }

    /// <summary>Shows the document in a print preview.</summary>
    public void ShowPreview()
    {
      // Unlike DevExpress, where ShowPreview opens the preview window without waiting for it to
      // close, this stub always shows the modal preview dialog.
      ShowPreviewDialog();
    }

    public void ShowPreviewDialog()
    {
      ShowPreviewDialog( null );
    }

    public void ShowPreviewDialog( IWin32Window owner )
    {
      if( EnsurePrintingSystem().Pages.Count == 0 ) CreateDocument();
      _PrintingSystem.PreviewDialog( owner );
    }

    public void Print()
    {
      if( EnsurePrintingSystem().Pages.Count == 0 ) CreateDocument();
      _PrintingSystem.Print();
    }

    public void PrintDlg()
    {
      if( EnsurePrintingSystem().Pages.Count == 0 ) CreateDocument();
      _PrintingSystem.PrintDlg();
    }

    public void ExportToPdf( string filePath )
    {
      if( EnsurePrintingSystem().Pages.Count == 0 ) CreateDocument();
      _PrintingSystem.ExportToPdf( filePath );
    }
  }
}
