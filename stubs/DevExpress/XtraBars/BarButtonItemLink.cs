// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraBars
{
  /// <summary>A place where a bar button is shown.</summary>
  public class BarButtonItemLink : BarItemLink
  {
    public BarButtonItemLink( BarItem item ) : base( item )
    {
    }
  }
}
