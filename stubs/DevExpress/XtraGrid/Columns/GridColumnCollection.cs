// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
  /// <summary>The columns of a grid view; a column is also found by its field name.</summary>
  public class GridColumnCollection : List<GridColumn>
  {
    private readonly GridView _View;

    public GridColumnCollection( GridView view )
    {
      _View = view;
    }

    public GridColumn this[string fieldName]
    {
      get { return Find( c => c.FieldName == fieldName ); }
    }

    public new void Add( GridColumn column )
    {
      base.Add( column );
      column.View = _View;
      _View.ColumnsChanged();
    }

    /// <summary>Adds a column showing the field (hidden until made Visible) and returns it.</summary>
    public GridColumn AddField( string fieldName )
    {
      GridColumn column = new GridColumn { FieldName = fieldName, Name = "col" + fieldName };
      Add( column );
      return column;
    }

    public void AddRange( GridColumn[] columns )
    {
      foreach( GridColumn c in columns ) { base.Add( c ); c.View = _View; }
      _View.ColumnsChanged();
    }

    public new void Clear()
    {
      foreach( GridColumn c in this ) c.View = null;
      base.Clear();
      _View.ColumnsChanged();
    }
  }
}
