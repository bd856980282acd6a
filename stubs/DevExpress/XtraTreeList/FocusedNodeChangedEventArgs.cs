// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Tells that another node got the focus.</summary>
  public class FocusedNodeChangedEventArgs : NodeEventArgs
  {
    public FocusedNodeChangedEventArgs( TreeListNode oldNode, TreeListNode node ) : base( node ) { OldNode = oldNode; }

    public TreeListNode OldNode { get; }
  }
}
