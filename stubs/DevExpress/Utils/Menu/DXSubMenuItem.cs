// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
  /// <summary>A menu item that opens its own items.</summary>
  public class DXSubMenuItem : DXMenuItem
  {
    public DXSubMenuItem() { }

    public DXSubMenuItem( string caption ) : base( caption ) { }

    public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();

    internal override ToolStripItem CreateToolStripItem()
    {
      var item = new ToolStripMenuItem( Caption, Image ) { Enabled = Enabled };
      item.DropDownItems.AddRange( DXPopupMenu.CreateItems( Items ) );
      return item;
    }
  }
}
