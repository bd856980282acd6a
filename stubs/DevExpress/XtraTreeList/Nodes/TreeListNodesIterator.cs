// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Nodes
{
  /// <summary>Visits the nodes of a tree list depth first and does an operation on each.</summary>
  public class TreeListNodesIterator
  {
    private readonly TreeList _TreeList;

    internal TreeListNodesIterator( TreeList treeList ) { _TreeList = treeList; }

    public void DoOperation( TreeListOperation operation )
    {
      DoOperation( operation, _TreeList.Nodes );
    }

    public void DoOperation( Action<TreeListNode> operation )
    {
      foreach( TreeListNode n in _TreeList.GetNodeList() ) operation( n );
    }

    private static bool DoOperation( TreeListOperation operation, TreeListNodes nodes )
    {
      foreach( TreeListNode n in nodes )
      {
        if( !operation.CanContinueIteration( n ) ) return false;
        operation.Execute( n );
        if( operation.NeedsVisitChildren( n ) && !DoOperation( operation, n.Nodes ) ) return false;
      }
      return true;
    }
  }
}
