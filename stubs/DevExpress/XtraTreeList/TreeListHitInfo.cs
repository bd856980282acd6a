// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>What lies under a point of a tree list: the part, the node and the column.</summary>
  public class TreeListHitInfo
  {
    internal TreeListHitInfo( HitInfoType hitInfoType, TreeListNode node, TreeListColumn column )
    {
      HitInfoType = hitInfoType;
      Node = node;
      Column = column;
    }

    public HitInfoType HitInfoType { get; }

    public TreeListNode Node { get; }

    public TreeListColumn Column { get; }

    public bool InRow { get { return Node != null; } }
  }
}
