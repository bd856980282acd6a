// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>The padding inside a brick, in pixels (96 dpi).</summary>
  public struct PaddingInfo
  {
    public PaddingInfo( int left, int right, int top, int bottom )
    {
      Left = left;
      Right = right;
      Top = top;
      Bottom = bottom;
    }

    public PaddingInfo( int all ) : this( all, all, all, all ) { }

    public int Left { get; set; }
    public int Right { get; set; }
    public int Top { get; set; }
    public int Bottom { get; set; }
    public int All { set { Left = Right = Top = Bottom = value; } }
  }
}
