// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
  /// <summary>A text brick showing page information (number, total, date) through Format ({0} number, {1} total).</summary>
  public class PageInfoBrick : TextBrick
  {
    public PageInfo PageInfo { get; set; }

    public string Format { get; set; } = "";

    public BrickAlignment Alignment { get; set; }

    public bool AutoWidth { get; set; }

    /// <summary>The number (from 1) and count of the pages, set while a page is drawn.</summary>
    internal int PageNumber { get; set; } = 1;
    internal int PageCount { get; set; } = 1;

    protected override void DrawContent( Graphics gr, RectangleF rect )
    {
      string format = string.IsNullOrEmpty( Format ) ? ( PageInfo == PageInfo.NumberOfTotal ? "{0} / {1}" : "{0}" ) : Format;
      switch( PageInfo )
      {
        case PageInfo.DateTime: Text = string.Format( format, DateTime.Now ); break;
        case PageInfo.UserName: Text = string.Format( format, Environment.UserName ); break;
        case PageInfo.Total: Text = string.Format( format, PageCount ); break;
        case PageInfo.None: Text = format; break;
        default: Text = string.Format( format, PageNumber, PageCount ); break;
      }
      if( Alignment != BrickAlignment.None && HorzAlignment == HorzAlignment.Default ) HorzAlignment = (HorzAlignment)Alignment;
      base.DrawContent( gr, rect );
    }
  }
}
