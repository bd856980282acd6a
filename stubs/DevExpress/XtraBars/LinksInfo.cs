// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>The links of a bar or menu as the designer writes them; each one added becomes a link of its owner.</summary>
  public class LinksInfo
  {
    private readonly BarItemLinkCollection _Links;

    public LinksInfo( BarItemLinkCollection links )
    {
      _Links = links;
    }

    public void AddRange( LinkPersistInfo[] infos )
    {
      foreach( LinkPersistInfo info in infos )
      {
        BarItemLink link = _Links.Add( info.Item );
        link.BeginGroup = info.BeginGroup;
        if( ( info.UserDefines & BarLinkUserDefines.Width ) != 0 ) link.Width = info.Width;
      }
    }
  }
}
