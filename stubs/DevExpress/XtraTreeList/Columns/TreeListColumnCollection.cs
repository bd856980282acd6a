// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraTreeList.Columns
{
  /// <summary>The columns of a tree list.</summary>
  public class TreeListColumnCollection : Collection<TreeListColumn>
  {
    /// <summary>
    /// Keeps a tree list's columns, linking each inserted column to that tree list and calling its
    /// LayoutChanged after every insert or remove.
    /// </summary>
    private readonly TreeList _TreeList;

    internal TreeListColumnCollection( TreeList treeList ) { _TreeList = treeList; }

    public TreeListColumn this[ string fieldName ] { get { return this.FirstOrDefault( c => c.FieldName == fieldName ) ?? this.FirstOrDefault( c => c.Name == fieldName ); } }

    public void AddRange( TreeListColumn[] columns )
    {
      foreach( TreeListColumn c in columns ) Add( c );
    }

    /// <summary>Adds a new shown column.</summary>
    public TreeListColumn Add()
    {
      var c = new TreeListColumn();
      Add( c );
      c.VisibleIndex = this.Count( x => x.Visible ) - 1;
      return c;
    }

    public TreeListColumn AddVisible( string fieldName, string caption )
    {
      TreeListColumn c = Add();
      c.FieldName = fieldName;
      c.Caption = caption;
      return c;
    }

    protected override void InsertItem( int index, TreeListColumn item )
    {
      item.TreeList = _TreeList;
      base.InsertItem( index, item );
      _TreeList.LayoutChanged();
    }

    protected override void RemoveItem( int index )
    {
      base.RemoveItem( index );
      _TreeList.LayoutChanged();
    }
  }
}
