// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>The columns of a grid view; a column is also found by its field name.</summary>
  public class GridColumnCollection : List<GridColumn>
  {
    public GridColumn this[string fieldName]
    {
      get { return Find( c => c.FieldName == fieldName ); }
    }

    public void AddRange( GridColumn[] columns )
    {
      base.AddRange( columns );
    }
  }
}
