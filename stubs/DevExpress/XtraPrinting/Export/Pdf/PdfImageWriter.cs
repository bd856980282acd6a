// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace DevExpress.XtraPrinting.Export.Pdf
{
  /// <summary>Writes a PDF file of page images (one JPEG a page, sized to the paper) with document information.</summary>
  public static class PdfImageWriter
  {
    public static void Write( Stream stream, IList<Bitmap> pages, IList<SizeF> pageSizesPoints, PdfExportOptions options )
    {
      List<long> offsets = new List<long>();
      BinaryWriter w = new BinaryWriter( stream, Encoding.ASCII );
      Action<string> text = s => w.Write( Encoding.ASCII.GetBytes( s ) );
      text( "%PDF-1.4\n" );
      int n = pages.Count;
      // objects: 1 catalog, 2 pages, 3 info, then per page: page, content, image
      Action<int> begin = id => { while( offsets.Count < id ) offsets.Add( 0 ); offsets[id - 1] = stream.Position; text( id + " 0 obj\n" ); };
      begin( 1 ); text( "<< /Type /Catalog /Pages 2 0 R >>\nendobj\n" );
      begin( 2 ); text( "<< /Type /Pages /Count " + n + " /Kids [" + string.Join( " ", Enumerable.Range( 0, n ).Select( i => ( 4 + i * 3 ) + " 0 R" ) ) + "] >>\nendobj\n" );
      PdfDocumentOptions d = options.DocumentOptions;
      begin( 3 ); text( "<< /Title " + Str( d.Title ) + " /Author " + Str( d.Author ) + " /Subject " + Str( d.Subject ) + " /Creator " + Str( d.Application ) + " /Keywords " + Str( d.Keywords ) + " >>\nendobj\n" );
      long quality = 50 + 12 * (int)options.ImageQuality;
      ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First( c => c.FormatID == ImageFormat.Jpeg.Guid );
      for( int i = 0; i < n; i++ )
      {
        int page = 4 + i * 3;
        SizeF size = pageSizesPoints[i];
        string w0 = size.Width.ToString( "0.##", System.Globalization.CultureInfo.InvariantCulture );
        string h0 = size.Height.ToString( "0.##", System.Globalization.CultureInfo.InvariantCulture );
        begin( page ); text( "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w0 + " " + h0 + "] /Resources << /XObject << /Im" + i + " " + ( page + 2 ) + " 0 R >> >> /Contents " + ( page + 1 ) + " 0 R >>\nendobj\n" );
        string content = "q " + w0 + " 0 0 " + h0 + " 0 0 cm /Im" + i + " Do Q";
        begin( page + 1 ); text( "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n" );
        byte[] data;
        using( MemoryStream ms = new MemoryStream() )
        using( EncoderParameters ep = new EncoderParameters( 1 ) )
        {
          ep.Param[0] = new EncoderParameter( System.Drawing.Imaging.Encoder.Quality, quality );
          pages[i].Save( ms, jpeg, ep );
          data = ms.ToArray();
        }
        begin( page + 2 );
        text( "<< /Type /XObject /Subtype /Image /Width " + pages[i].Width + " /Height " + pages[i].Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + data.Length + " >>\nstream\n" );
        w.Write( data );
        text( "\nendstream\nendobj\n" );
      }
      long xref = stream.Position;
      text( "xref\n0 " + ( offsets.Count + 1 ) + "\n0000000000 65535 f \n" );
      foreach( long o in offsets ) text( o.ToString( "0000000000" ) + " 00000 n \n" );
      text( "trailer\n<< /Size " + ( offsets.Count + 1 ) + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n" + xref + "\n%%EOF\n" );
      w.Flush();
    }

    private static string Str( string s )
    {
      StringBuilder b = new StringBuilder( "(" );
      foreach( char c in s ?? "" )
      {
        if( c == '(' || c == ')' || c == '\\' ) b.Append( '\\' );
        b.Append( c < 128 ? c : '?' );
      }
      return b.Append( ')' ).ToString();
    }
  }
}
