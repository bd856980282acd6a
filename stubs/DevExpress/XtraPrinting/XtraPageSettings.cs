// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting
{
  /// <summary>The paper, orientation and margins (1/100 inch) of a printing system's pages.</summary>
  public class XtraPageSettings
  {
    private readonly PrintingSystemBase _Owner;
    private bool _Landscape;
    private PaperKind _PaperKind = PaperKind.A4;
    private Margins _Margins = new Margins( 100, 100, 100, 100 );
    private PageSettings _PageSettings;

    internal XtraPageSettings( PrintingSystemBase owner )
    {
      _Owner = owner;
    }

    public bool Landscape
    {
      get { return _Landscape; }
      set { _Landscape = value; _Owner.OnPageSettingsChanged(); }
    }

    public PaperKind PaperKind
    {
      get { return _PaperKind; }
      set { _PaperKind = value; PaperSize = null; _Owner.OnPageSettingsChanged(); }
    }

    /// <summary>A paper size of its own (for PaperKind Custom or a printer's size), else null.</summary>
    internal PaperSize PaperSize { get; set; }

    public Margins Margins { get { return _Margins; } }

    public Margins MinMargins { get; } = new Margins( 0, 0, 0, 0 );

    public int LeftMargin { get { return _Margins.Left; } set { _Margins.Left = value; _Owner.OnMarginsChanged( value ); } }
    public int TopMargin { get { return _Margins.Top; } set { _Margins.Top = value; _Owner.OnMarginsChanged( value ); } }
    public int RightMargin { get { return _Margins.Right; } set { _Margins.Right = value; _Owner.OnMarginsChanged( value ); } }
    public int BottomMargin { get { return _Margins.Bottom; } set { _Margins.Bottom = value; _Owner.OnMarginsChanged( value ); } }

    /// <summary>System page settings for the printer (Assign carries its paper size over to these settings).</summary>
    public PageSettings PageSettings
    {
      get
      {
        if( _PageSettings == null ) _PageSettings = new PageSettings();
        return _PageSettings;
      }
    }

    /// <summary>Takes the paper, orientation and margins of system page settings.</summary>
    public void Assign( PageSettings settings )
    {
      _Landscape = settings.Landscape;
      _Margins = (Margins)settings.Margins.Clone();
      try
      {
        _PaperKind = settings.PaperSize.Kind;
        PaperSize = settings.PaperSize;
      }
      catch( InvalidPrinterException ) { }
      _Owner.OnPageSettingsChanged();
    }

    public void Assign( Margins margins, PaperKind paperKind, bool landscape )
    {
      _Margins = (Margins)margins.Clone();
      _PaperKind = paperKind;
      _Landscape = landscape;
      _Owner.OnPageSettingsChanged();
    }

    /// <summary>Takes the chosen settings of the default printer, when there is one.</summary>
    public void AssignDefaultPrinterSettings( PrinterSettingsUsing use )
    {
      try
      {
        PageSettings ps = new PrinterSettings().DefaultPageSettings;
        if( use.UsePaperKind ) { _PaperKind = ps.PaperSize.Kind; PaperSize = ps.PaperSize; }
        if( use.UseLandscape ) _Landscape = ps.Landscape;
        if( use.UseMargins ) _Margins = (Margins)ps.Margins.Clone();
      }
      catch( InvalidPrinterException ) { }
      _Owner.OnPageSettingsChanged();
    }

    /// <summary>The paper size (1/100 inch) in the page's orientation.</summary>
    internal Size PaperSizeHundredths
    {
      get
      {
        Size s;
        if( PaperSize != null ) s = new Size( PaperSize.Width, PaperSize.Height );
        else
        {
          switch( _PaperKind )
          {
            case PaperKind.Letter: s = new Size( 850, 1100 ); break;
            case PaperKind.Legal: s = new Size( 850, 1400 ); break;
            case PaperKind.A3: s = new Size( 1169, 1654 ); break;
            case PaperKind.A5: s = new Size( 583, 827 ); break;
            default: s = new Size( 827, 1169 ); break;
          }
        }
        return _Landscape ? new Size( s.Height, s.Width ) : s;
      }
    }

    internal SizeF ClientSizeInDocuments
    {
      get
      {
        Size s = PaperSizeHundredths;
        return new SizeF( ( s.Width - _Margins.Left - _Margins.Right ) * 3f, ( s.Height - _Margins.Top - _Margins.Bottom ) * 3f );
      }
    }
  }
}
