// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A tool bar: once its manager has a form, shows its item links on a ToolStrip there.</summary>
  public class Bar
  {
    private ToolStrip _Strip;

    public Bar()
    {
      ItemLinks.Changed += ( s, e ) => Fill();
    }

    public Bar( BarManager manager, string name ) : this()
    {
      BarName = name;
      Text = name;
      manager?.Bars.Add( this );
    }

    public BarManager Manager { get; internal set; }

    public string BarName { get; set; }

    public string Text { get; set; }

    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }

    /// <summary>Puts the bar's ToolStrip on the manager's form.</summary>
    internal void Attach()
    {
      if( Manager == null || Manager.Form == null ) return;
      if( _Strip == null )
      {
        _Strip = new ToolStrip();
        _Strip.Dock = DockStyle.Top;
      }
      if( _Strip.Parent != Manager.Form ) Manager.Form.Controls.Add( _Strip );
      Fill();
    }

    private void Fill()
    {
      if( _Strip == null ) return;
      _Strip.Items.Clear();
      foreach( BarItemLink link in ItemLinks ) _Strip.Items.Add( link.Item.MakeToolStripItem( link, false ) );
    }
  }
}
