// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A bar item that holds links to other items (the base of sub menus).</summary>
  public class BarLinkContainerItem : BarItem
  {
    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    /// <summary>Links the designer adds; they become links of ItemLinks.</summary>
    public LinksInfo LinksPersistInfo { get { return new LinksInfo( ItemLinks ); } }

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }
  }
}
