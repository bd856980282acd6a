// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Asks for the index of a node's image (-1: none).</summary>
  public class GetStateImageEventArgs : NodeEventArgs
  {
    internal GetStateImageEventArgs( TreeListNode node, int imageIndex ) : base( node ) { NodeImageIndex = imageIndex; }

    public int NodeImageIndex { get; set; }
  }
}
