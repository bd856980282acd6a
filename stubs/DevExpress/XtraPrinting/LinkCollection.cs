// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>The links of a printing system.</summary>
  public class LinkCollection : List<LinkBase>
  {
    /// <summary>Adds links given as objects (as the designer writes them).</summary>
    public void AddRange( object[] links )
    {
      foreach( object l in links ) if( l is LinkBase link ) Add( link );
    }
  }
}
