// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
  /// <summary>Lets a handler draw a cell.</summary>
  public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
  {
    internal CustomDrawNodeCellEventArgs( Graphics graphics, Rectangle bounds, AppearanceObject appearance, TreeListNode node,
      TreeListColumn column, string cellText, EditViewInfo editViewInfo ) : base( graphics, bounds, appearance )
    {
      Node = node;
      Column = column;
      CellText = cellText;
      EditViewInfo = editViewInfo;
    }

    public TreeListNode Node { get; }

    public TreeListColumn Column { get; }

    public string CellText { get; set; }

    public EditViewInfo EditViewInfo { get; }
  }
}
