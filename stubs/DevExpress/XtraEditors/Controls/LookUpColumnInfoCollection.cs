// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The columns of a look-up editor's drop-down.</summary>
  public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
  {
    public void AddRange( LookUpColumnInfo[] columns )
    {
      foreach( LookUpColumnInfo c in columns ) Add( c );
    }
  }
}
