// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Tells of something done to a node.</summary>
  public class NodeEventArgs : EventArgs
  {
    public NodeEventArgs( TreeListNode node ) { Node = node; }

    public TreeListNode Node { get; }
  }
}
