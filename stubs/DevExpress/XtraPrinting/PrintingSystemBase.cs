// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Export.Pdf;

namespace DevExpress.XtraPrinting
{
  /// <summary>
  /// Builds a document of pages: between Begin and End, Graph draws bricks into areas; End lays the
  /// areas out one after another and cuts them into pages of the client page height (and at each
  /// InsertPageBreak). Marginal header and footer bricks repeat on every page. The pages are shown with
  /// PrintPreviewDialog, printed with PrintDocument and exported as PDF of page images.
  /// </summary>
  public class PrintingSystemBase : Component, IPrintingSystem
  {
    private static readonly BrickModifier[] Flow = { BrickModifier.ReportHeader, BrickModifier.DetailHeader, BrickModifier.Detail, BrickModifier.DetailFooter, BrickModifier.ReportFooter, BrickModifier.None };
    private readonly Dictionary<BrickModifier, List<KeyValuePair<IBrick, RectangleF>>> _Areas = new Dictionary<BrickModifier, List<KeyValuePair<IBrick, RectangleF>>>();
    private readonly List<KeyValuePair<BrickModifier, float>> _Breaks = new List<KeyValuePair<BrickModifier, float>>();

    public event MarginsChangeEventHandler AfterMarginsChange;
    public event EventHandler PageSettingsChanged;
    public event PrintDocumentEventHandler StartPrint;
    public event EventHandler EndPrint;

    public PrintingSystemBase()
    {
      Graph = new BrickGraphics( this );
      PageSettings = new XtraPageSettings( this );
    }

    public PrintingSystemBase( IContainer container ) : this()
    {
      container?.Add( this );
    }

    public BrickGraphics Graph { get; }

    public XtraPageSettings PageSettings { get; }

    public PageList Pages { get; } = new PageList();

    public ExportOptions ExportOptions { get; } = new ExportOptions();

    public LinkCollection Links { get; } = new LinkCollection();

    internal void OnPageSettingsChanged() { PageSettingsChanged?.Invoke( this, EventArgs.Empty ); }

    internal void OnMarginsChanged( float value ) { AfterMarginsChange?.Invoke( this, new MarginsChangeEventArgs( value ) ); }

    /// <summary>Starts a new document.</summary>
    public void Begin()
    {
      _Areas.Clear();
      _Breaks.Clear();
      Pages.Clear();
    }

    /// <summary>Lays out the bricks drawn since Begin into pages.</summary>
    public void End()
    {
      Size paper = PageSettings.PaperSizeHundredths;
      Margins m = PageSettings.Margins;
      SizeF client = PageSettings.ClientSizeInDocuments;
      float left = m.Left * 3f, top = m.Top * 3f;
      // Place the flowing areas one below the other.
      List<KeyValuePair<IBrick, RectangleF>> flow = new List<KeyValuePair<IBrick, RectangleF>>();
      List<float> breaks = new List<float>();
      float offset = 0;
      foreach( BrickModifier area in Flow )
      {
        List<KeyValuePair<IBrick, RectangleF>> bricks = Area( area );
        foreach( KeyValuePair<IBrick, RectangleF> b in bricks )
        {
          RectangleF r = b.Value;
          r.Offset( 0, offset );
          flow.Add( new KeyValuePair<IBrick, RectangleF>( b.Key, r ) );
        }
        foreach( KeyValuePair<BrickModifier, float> br in _Breaks.Where( x => x.Key == area ) ) breaks.Add( br.Value + offset );
        if( bricks.Count > 0 ) offset += bricks.Max( b => b.Value.Bottom );
      }
      breaks.Sort();
      // Cut the strip into pages.
      float start = 0;
      do
      {
        float end = start + client.Height;
        float br = breaks.FirstOrDefault( b => b > start + 0.5f && b < end );
        if( br > 0 ) end = br;
        Page page = new Page( paper );
        foreach( KeyValuePair<IBrick, RectangleF> b in flow.Where( x => x.Value.Top >= start - 0.5f && x.Value.Top < end - 0.5f ) )
        {
          RectangleF r = b.Value;
          r.Offset( left, top - start );
          page.Bricks.Add( new KeyValuePair<IBrick, RectangleF>( b.Key, r ) );
        }
        foreach( KeyValuePair<IBrick, RectangleF> b in Area( BrickModifier.MarginalHeader ).Concat( Area( BrickModifier.InnerPageHeader ) ) )
          page.Bricks.Add( new KeyValuePair<IBrick, RectangleF>( b.Key, Aligned( b.Key, new RectangleF( b.Value.X + left, b.Value.Y, b.Value.Width, b.Value.Height ), left, client.Width ) ) );
        foreach( KeyValuePair<IBrick, RectangleF> b in Area( BrickModifier.MarginalFooter ).Concat( Area( BrickModifier.InnerPageFooter ) ) )
          page.Bricks.Add( new KeyValuePair<IBrick, RectangleF>( b.Key, Aligned( b.Key, new RectangleF( b.Value.X + left, b.Value.Y + top + client.Height, b.Value.Width, b.Value.Height ), left, client.Width ) ) );
        Pages.Add( page );
        start = end;
      }
      while( start < offset - 0.5f );
      for( int i = 0; i < Pages.Count; i++ )
      {
        Pages[i].Number = i + 1;
        Pages[i].Count = Pages.Count;
      }
    }

    /// <summary>
    /// Where a margin brick with an Alignment goes across the page: an auto-width page info brick spans
    /// the page (its text aligned in it), a page table is put at the near side, centre or far side.
    /// </summary>
    private static RectangleF Aligned( IBrick brick, RectangleF rect, float left, float width )
    {
      if( brick is PageInfoBrick info && info.AutoWidth && info.Alignment != BrickAlignment.None )
        return new RectangleF( left, rect.Y, width, rect.Height );
      if( brick is PageTableBrick table && table.Alignment != BrickAlignment.None )
      {
        float x = table.Alignment == BrickAlignment.Center ? left + ( width - rect.Width ) / 2
          : table.Alignment == BrickAlignment.Far ? left + width - rect.Width : left;
        return new RectangleF( x, rect.Y, rect.Width, rect.Height );
      }
      return rect;
    }

    private List<KeyValuePair<IBrick, RectangleF>> Area( BrickModifier modifier )
    {
      List<KeyValuePair<IBrick, RectangleF>> list;
      if( !_Areas.TryGetValue( modifier, out list ) ) _Areas[modifier] = list = new List<KeyValuePair<IBrick, RectangleF>>();
      return list;
    }

    internal void AddBrick( BrickModifier modifier, IBrick brick, RectangleF rect )
    {
      Area( modifier ).Add( new KeyValuePair<IBrick, RectangleF>( brick, rect ) );
    }

    internal int BrickCount( BrickModifier modifier ) { return Area( modifier ).Count; }

    internal RectangleF UnionSince( BrickModifier modifier, int first )
    {
      List<KeyValuePair<IBrick, RectangleF>> list = Area( modifier );
      RectangleF r = RectangleF.Empty;
      for( int i = first; i < list.Count; i++ ) r = r.IsEmpty ? list[i].Value : RectangleF.Union( r, list[i].Value );
      return r;
    }

    /// <summary>Starts a new page at the position given in Graph's PageUnit within the current area.</summary>
    public void InsertPageBreak( float pos )
    {
      _Breaks.Add( new KeyValuePair<BrickModifier, float>( Graph.Modifier, Graph.ToDoc( pos ) ) );
    }

    /// <summary>A new brick of the named DevExpress.XtraPrinting brick type (e.g. "TextBrick").</summary>
    public IBrick CreateBrick( string typeName )
    {
      Type t = typeof( Brick ).Assembly.GetType( "DevExpress.XtraPrinting." + typeName ) ?? Type.GetType( typeName );
      return t == null ? null : (IBrick)Activator.CreateInstance( t );
    }

    private PrintDocument CreatePrintDocument()
    {
      PrintDocument doc = new PrintDocument();
      doc.DocumentName = ExportOptions.PrintPreview.DefaultFileName;
      // The printer's job takes its orientation from the document's default page settings.
      doc.DefaultPageSettings.Landscape = PageSettings.Landscape;
      int next = 0;
      doc.BeginPrint += ( s, e ) => next = 0;
      doc.QueryPageSettings += ( s, e ) =>
      {
        e.PageSettings.Landscape = PageSettings.Landscape;
        // Mono's preview draws a page on its paper size as it stands, whatever the orientation.
        if( PageSettings.Landscape && doc.PrintController.IsPreview ) e.PageSettings.PaperSize = new PaperSize( "Landscape", e.PageSettings.PaperSize.Height, e.PageSettings.PaperSize.Width );
      };
      doc.PrintPage += ( s, e ) =>
      {
        if( next < Pages.Count )
        {
          // The printer's origin is the printable area; move back to the paper's corner.
          if( !doc.OriginAtMargins ) e.Graphics.TranslateTransform( -e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY );
          Pages[next++].Draw( e.Graphics, doc.PrintController.IsPreview ? GraphicsUnit.Pixel : GraphicsUnit.Point );
        }
        e.HasMorePages = next < Pages.Count;
      };
      return doc;
    }

    /// <summary>Shows the pages in a print preview dialog; its Print button prints them through the print dialog.</summary>
    public void PreviewDialog( IWin32Window owner )
    {
      using( PrintPreviewDialog dlg = new PrintPreviewDialog() )
      {
        dlg.Document = CreatePrintDocument();
        // Mono's preview has a tool bar whose first button (Print) does nothing itself.
        ToolBar bar = dlg.Controls.OfType<ToolBar>().FirstOrDefault();
        if( bar != null ) bar.ButtonClick += ( s, e ) => { if( e.Button == bar.Buttons[0] ) PrintDlg(); };
        dlg.ShowDialog( owner );
      }
    }

    /// <summary>Prints the pages on the default printer.</summary>
    public void Print()
    {
      PrintDocument doc = CreatePrintDocument();
      StartPrint?.Invoke( this, new PrintDocumentEventArgs( doc ) );
      doc.Print();
      EndPrint?.Invoke( this, EventArgs.Empty );
    }

    /// <summary>Asks for a printer, then prints the pages on it.</summary>
    public void PrintDlg()
    {
      PrintDocument doc = CreatePrintDocument();
      using( PrintDialog dlg = new PrintDialog() )
      {
        dlg.Document = doc;
        if( dlg.ShowDialog() != DialogResult.OK ) return;
      }
      StartPrint?.Invoke( this, new PrintDocumentEventArgs( doc ) );
      doc.Print();
      EndPrint?.Invoke( this, EventArgs.Empty );
    }

    public void ExportToPdf( string filePath )
    {
      using( FileStream fs = File.Create( filePath ) ) ExportToPdf( fs );
    }

    /// <summary>Writes the pages as a PDF file of page images at 150 dpi.</summary>
    public void ExportToPdf( Stream stream )
    {
      List<Bitmap> images = new List<Bitmap>();
      try
      {
        foreach( Page p in Pages ) images.Add( p.ToBitmap( 150f ) );
        PdfImageWriter.Write( stream, images, Pages.Select( p => new SizeF( p.PaperSizeHundredths.Width * 0.72f, p.PaperSizeHundredths.Height * 0.72f ) ).ToList(), ExportOptions.Pdf );
      }
      finally
      {
        foreach( Bitmap b in images ) b.Dispose();
      }
    }
  }
}
