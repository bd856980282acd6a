// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Asks for the index of a node's select image; FocusedNode tells whether the node has the focus.</summary>
  public class GetSelectImageEventArgs : GetStateImageEventArgs
  {
    internal GetSelectImageEventArgs( TreeListNode node, int imageIndex, bool focused ) : base( node, imageIndex ) { FocusedNode = focused; }

    public bool FocusedNode { get; }
  }
}
