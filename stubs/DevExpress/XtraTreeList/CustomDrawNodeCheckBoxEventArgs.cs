// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
  /// <summary>Lets a handler draw a node's check box.</summary>
  public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
  {
    internal CustomDrawNodeCheckBoxEventArgs( Graphics graphics, Rectangle bounds, AppearanceObject appearance, TreeListNode node )
      : base( graphics, bounds, appearance )
    {
      Node = node;
    }

    public TreeListNode Node { get; }

    public CheckState CheckState { get { return Node.CheckState; } }
  }
}
