// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>The editor settings a bar manager or grid holds for its items or columns.</summary>
  public class RepositoryItemCollection : List<RepositoryItem>
  {
  }
}
