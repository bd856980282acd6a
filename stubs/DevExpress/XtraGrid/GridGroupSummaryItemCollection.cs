// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraGrid
{
  /// <summary>The group summaries of a grid view.</summary>
  public class GridGroupSummaryItemCollection : List<GridSummaryItem>
  {
  }
}
