// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections;

namespace DevExpress.XtraPrinting
{
  /// <summary>An element of a printed document.</summary>
  public interface IBrick
  {
    Hashtable GetProperties();
    void SetProperties( object[,] properties );
    void SetProperties( Hashtable properties );
  }
}
