// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
  /// <summary>The child nodes of a node (or the root nodes of a tree list).</summary>
  public class TreeListNodes : IEnumerable<TreeListNode>
  {
    private readonly List<TreeListNode> _Nodes = new List<TreeListNode>();
    private readonly TreeList _TreeList;

    internal TreeListNodes( TreeList treeList, TreeListNode owner )
    {
      _TreeList = treeList;
      ParentNode = owner;
    }

    public TreeListNode ParentNode { get; }

    public int Count { get { return _Nodes.Count; } }

    public TreeListNode this[ int index ] { get { return _Nodes[ index ]; } }

    public TreeListNode FirstNode { get { return _Nodes.Count > 0 ? _Nodes[ 0 ] : null; } }

    public TreeListNode LastNode { get { return _Nodes.Count > 0 ? _Nodes[ _Nodes.Count - 1 ] : null; } }

    /// <summary>Adds a node holding nodeData (an array of column values, or one value).</summary>
    public TreeListNode Add( object nodeData )
    {
      TreeListNode node = _TreeList.CreateNode( ParentNode );
      node.SetData( nodeData );
      _Nodes.Add( node );
      _TreeList.LayoutChanged();
      return node;
    }

    internal void Add( TreeListNode node )
    {
      _Nodes.Add( node );
      _TreeList.LayoutChanged();
    }

    public void Remove( TreeListNode node )
    {
      if( _Nodes.Remove( node ) ) _TreeList.NodeRemoved( node );
    }

    public void RemoveAt( int index )
    {
      Remove( _Nodes[ index ] );
    }

    public void Clear()
    {
      foreach( TreeListNode n in _Nodes.ToArray() ) Remove( n );
    }

    public int IndexOf( TreeListNode node ) { return _Nodes.IndexOf( node ); }

    internal void Sort( Comparison<TreeListNode> compare )
    {
      var sorted = new List<TreeListNode>( _Nodes );
      // a stable sort: equal nodes keep their order
      var order = new Dictionary<TreeListNode, int>();
      for( int i = 0; i < sorted.Count; i++ ) order[ sorted[ i ] ] = i;
      sorted.Sort( ( a, b ) => { int r = compare( a, b ); return r != 0 ? r : order[ a ].CompareTo( order[ b ] ); } );
      _Nodes.Clear();
      _Nodes.AddRange( sorted );
    }

    public IEnumerator<TreeListNode> GetEnumerator() { return _Nodes.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator() { return _Nodes.GetEnumerator(); }
  }
}
