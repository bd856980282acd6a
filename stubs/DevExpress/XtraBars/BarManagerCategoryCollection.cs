// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
  /// <summary>The categories of a BarManager (the designer reads some from resources, which may hold none: those are skipped).</summary>
  public class BarManagerCategoryCollection : List<BarManagerCategory>
  {
    public new void AddRange( IEnumerable<BarManagerCategory> categories )
    {
      foreach( BarManagerCategory c in categories ) if( c != null ) Add( c );
    }
  }
}
