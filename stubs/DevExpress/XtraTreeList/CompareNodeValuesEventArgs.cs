// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Asks how two sibling nodes sort: Result below, at or above zero.</summary>
  public class CompareNodeValuesEventArgs : EventArgs
  {
    internal CompareNodeValuesEventArgs( TreeListNode node1, TreeListNode node2, TreeListColumn column, int result )
    {
      Node1 = node1;
      Node2 = node2;
      Column = column;
      NodeValue1 = column == null ? null : node1.GetValue( column );
      NodeValue2 = column == null ? null : node2.GetValue( column );
      SortOrder = column?.SortOrder ?? SortOrder.Ascending;
      Result = result;
    }

    public TreeListNode Node1 { get; }

    public TreeListNode Node2 { get; }

    public TreeListColumn Column { get; }

    public object NodeValue1 { get; }

    public object NodeValue2 { get; }

    public SortOrder SortOrder { get; }

    public int Result { get; set; }
  }
}
