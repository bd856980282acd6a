// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
  /// <summary>Work done on each node a TreeListNodesIterator visits.</summary>
  public abstract class TreeListOperation
  {
    public abstract void Execute( TreeListNode node );

    /// <summary>Whether the children of a node are visited too.</summary>
    public virtual bool NeedsVisitChildren( TreeListNode node ) { return true; }

    /// <summary>Whether the iteration goes on.</summary>
    public virtual bool CanContinueIteration( TreeListNode node ) { return true; }
  }
}
