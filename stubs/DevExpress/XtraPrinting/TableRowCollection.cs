// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
  /// <summary>The rows of a PageTableBrick, top to bottom.</summary>
  public class TableRowCollection : List<TableRow>
  {
    public TableRow AddRow()
    {
      TableRow row = new TableRow();
      Add( row );
      return row;
    }
  }
}
