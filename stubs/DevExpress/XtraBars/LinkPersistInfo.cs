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

    public BarItem Item { get; }

    public bool BeginGroup { get; }
  }
}
