// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using DevExpress.XtraPrinting.BrickExporters;

namespace DevExpress.XtraPrinting
{
  /// <summary>One page of a document: its bricks (in document units from the top left of the paper) and its paper size.</summary>
  public class Page
  {
    internal readonly List<KeyValuePair<IBrick, RectangleF>> Bricks = new List<KeyValuePair<IBrick, RectangleF>>();

    internal Page( Size paperHundredths )
    {
      PaperSizeHundredths = paperHundredths;
    }

    internal Size PaperSizeHundredths { get; }

    /// <summary>The page's number (from 1) and the count of pages, for page info bricks.</summary>
    internal int Number { get; set; } = 1;
    internal int Count { get; set; } = 1;

    /// <summary>
    /// The unit text bricks draw their text in while a page is drawn: libgdiplus draws text in the
    /// device's own unit, pixels on a bitmap (and a preview), points on a printer's page.
    /// </summary>
    internal static GraphicsUnit TextUnit { get; private set; } = GraphicsUnit.Pixel;

    /// <summary>Paints the page on a Graphics whose unit the page sets to the document unit.</summary>
    internal void Draw( Graphics gr, GraphicsUnit textUnit = GraphicsUnit.Pixel )
    {
      TextUnit = textUnit;
      gr.PageUnit = GraphicsUnit.Document;
      foreach( KeyValuePair<IBrick, RectangleF> b in Bricks )
      {
        if( b.Key is PageInfoBrick info )
        {
          info.PageNumber = Number;
          info.PageCount = Count;
        }
        BrickExporterAttribute attr = b.Key.GetType().GetCustomAttribute<BrickExporterAttribute>( true );
        if( attr != null )
        {
          BrickExporter exporter = (BrickExporter)Activator.CreateInstance( attr.ExporterType );
          exporter.Brick = b.Key;
          exporter.Draw( gr, b.Value );
        }
        else
          ( b.Key as Brick )?.Draw( gr, b.Value );
      }
    }

    /// <summary>The page drawn on a white bitmap at the given resolution.</summary>
    internal Bitmap ToBitmap( float dpi )
    {
      Bitmap bmp = new Bitmap( Math.Max( 1, (int)( PaperSizeHundredths.Width * dpi / 100f ) ), Math.Max( 1, (int)( PaperSizeHundredths.Height * dpi / 100f ) ) );
      bmp.SetResolution( dpi, dpi );
      using( Graphics g = Graphics.FromImage( bmp ) )
      {
        g.Clear( Color.White );
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        Draw( g );
      }
      return bmp;
    }
  }
}
