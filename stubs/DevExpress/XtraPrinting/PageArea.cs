// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Specialized;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>Text of a page header or footer: up to three parts (left, centre, right).</summary>
  public class PageArea
  {
    public StringCollection Content { get; } = new StringCollection();

    public BrickAlignment LineAlignment { get; set; } = BrickAlignment.Near;

    public Font Font { get; set; } = new Font( "Tahoma", 8f );
  }
}
