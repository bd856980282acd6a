// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Asks whether a node is shown: the handler sets Node.Visible and Handled.</summary>
  public class FilterNodeEventArgs : NodeEventArgs
  {
    internal FilterNodeEventArgs( TreeListNode node ) : base( node ) { }

    public bool Handled { get; set; }
  }
}
