// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraLayout.Utils
{
  /// <summary>Space inside a layout item's edges, in pixels.</summary>
  public struct Padding
  {
    public Padding( int all ) : this( all, all, all, all ) { }

    public Padding( int left, int right, int top, int bottom )
    {
      Left = left;
      Right = right;
      Top = top;
      Bottom = bottom;
    }

    public int Left { get; set; }

    public int Right { get; set; }

    public int Top { get; set; }

    public int Bottom { get; set; }

    public int Width { get { return Left + Right; } }

    public int Height { get { return Top + Bottom; } }
  }
}
