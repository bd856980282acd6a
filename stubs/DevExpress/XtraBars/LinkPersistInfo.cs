// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A link of a bar or menu as the designer writes it: the item shown, and whether a line goes before it.</summary>
  public class LinkPersistInfo
  {
    public LinkPersistInfo( BarItem item ) : this( item, false ) { }

    public LinkPersistInfo( BarItem item, bool beginGroup )
    {
      Item = item;
      BeginGroup = beginGroup;
    }

    /// <summary>A link with settings of its own (UserDefines names which); the bar shows the item's caption, image and paint style.</summary>
    public LinkPersistInfo( BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width )
      : this( item, beginGroup )
    {
      UserDefines = userDefines;
      Width = width;
    }

    public LinkPersistInfo( BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width,
      System.Drawing.Image glyph, BarItemPaintStyle paintStyle, string keyTip, string dropDownKeyTip )
      : this( userDefines, item, caption, beginGroup, visible, mostRecentlyUsed, width ) { }

    public BarItem Item { get; }

    public BarLinkUserDefines UserDefines { get; }

    /// <summary>The width of the link's editor when UserDefines has Width.</summary>
    public int Width { get; }

    public bool BeginGroup { get; }
  }
}
