// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>One place (bar, menu or sub menu) where a bar item is shown.</summary>
  public class BarItemLink
  {
    public BarItemLink( BarItem item )
    {
      Item = item;
    }

    public BarItem Item { get; }

    /// <summary>The caption shown for the link: its item's.</summary>
    public string Caption { get { return Item.Caption; } }
    /// <summary>A separator goes before this link.</summary>
    public bool BeginGroup { get; set; }

    /// <summary>The width of the link's editor on a bar (0: the item's own).</summary>
    public int Width { get; set; }
  }
}
