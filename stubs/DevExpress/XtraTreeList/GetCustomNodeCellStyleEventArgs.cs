// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Asks for the look of one cell; the handler changes Appearance.</summary>
  public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
  {
    internal GetCustomNodeCellStyleEventArgs( TreeListNode node, TreeListColumn column, AppearanceObject appearance ) : base( node )
    {
      Column = column;
      Appearance = appearance;
    }

    public TreeListColumn Column { get; }

    public AppearanceObject Appearance { get; }
  }
}
