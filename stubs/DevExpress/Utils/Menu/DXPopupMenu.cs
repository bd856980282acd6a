// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
  /// <summary>A popup menu: its shown items (a separator before each BeginGroup item) in a context menu strip.</summary>
  public class DXPopupMenu : DXSubMenuItem, IDXDropDownControl
  {
    private ContextMenuStrip _Strip;

    public DXPopupMenu() { }

    public DXPopupMenu( string caption ) : base( caption ) { }

    internal static ToolStripItem[] CreateItems( IEnumerable<DXMenuItem> items )
    {
      var list = new List<ToolStripItem>();
      foreach( DXMenuItem i in items.Where( x => x.Visible ) )
      {
        if( i.BeginGroup && list.Count > 0 ) list.Add( new ToolStripSeparator() );
        list.Add( i.CreateToolStripItem() );
      }
      return list.ToArray();
    }

    /// <summary>Whether the menu has an item to show.</summary>
    internal bool HasShownItems { get { return Items.Any( i => i.Visible ); } }

    public void Show( Control control, Point pos )
    {
      Hide();
      _Strip = new ContextMenuStrip();
      _Strip.Items.AddRange( CreateItems( Items ) );
      _Strip.Show( control, pos );
    }

    public void Show( IDXMenuManager manager, Control control, Point pos )
    {
      Show( control, pos );
    }

    public void Hide()
    {
      _Strip?.Close();
    }

    public bool Visible { get { return _Strip != null && _Strip.Visible; } }
  }
}
