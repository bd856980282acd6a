// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraPrinting
{
  /// <summary>The header and footer text a link prints on each page.</summary>
  public class PageHeaderFooter
  {
    public PageHeaderFooter() { }

    public PageHeaderFooter( PageArea header, PageArea footer )
    {
      Header = header;
      Footer = footer;
    }

    public PageArea Header { get; } = new PageArea();

    public PageArea Footer { get; } = new PageArea();
  }
}
