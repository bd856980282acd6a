// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>A row of a PageTableBrick: its bricks from left to right.</summary>
  public class TableRow
  {
    public List<Brick> Bricks { get; } = new List<Brick>();
  }
}
