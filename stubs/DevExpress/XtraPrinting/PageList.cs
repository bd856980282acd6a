// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>The pages of a document.</summary>
  public class PageList : List<Page>
  {
  }
}
