// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>The selected nodes of a tree list, in the order they were selected.</summary>
  public class TreeListMultiSelection : IEnumerable<TreeListNode>
  {
    private readonly List<TreeListNode> _Nodes = new List<TreeListNode>();
    private readonly TreeList _TreeList;

    internal TreeListMultiSelection( TreeList treeList ) { _TreeList = treeList; }

    public int Count { get { return _Nodes.Count; } }

    public TreeListNode this[ int index ] { get { return _Nodes[ index ]; } }

    public bool Contains( TreeListNode node ) { return node != null && _Nodes.Contains( node ); }

    public void Add( TreeListNode node )
    {
      if( node == null || _Nodes.Contains( node ) ) return;
      _Nodes.Add( node );
      _TreeList.SelectionChangedInternal();
    }

    public void Remove( TreeListNode node )
    {
      if( _Nodes.Remove( node ) ) _TreeList.SelectionChangedInternal();
    }

    public void RemoveAt( int index )
    {
      _Nodes.RemoveAt( index );
      _TreeList.SelectionChangedInternal();
    }

    public void Clear()
    {
      if( _Nodes.Count == 0 ) return;
      _Nodes.Clear();
      _TreeList.SelectionChangedInternal();
    }

    /// <summary>Makes the selection exactly these nodes, telling once.</summary>
    internal void Set( IEnumerable<TreeListNode> nodes )
    {
      _Nodes.Clear();
      foreach( TreeListNode n in nodes ) if( !_Nodes.Contains( n ) ) _Nodes.Add( n );
      _TreeList.SelectionChangedInternal();
    }

    public IEnumerator<TreeListNode> GetEnumerator() { return _Nodes.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return _Nodes.GetEnumerator(); }
  }
}
