// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A two-state button: a click toggles Checked and raises CheckedChanged and ItemClick.</summary>
  public class BarCheckItem : BarBaseButtonItem
  {
    private bool _Checked;

    public event ItemClickEventHandler CheckedChanged;

    public BarCheckItem() { }

    public BarCheckItem( BarManager manager, bool check )
    {
      Manager = manager;
      _Checked = check;
      manager?.Items.Add( this );
    }

    public bool Checked
    {
      get { return _Checked; }
      set
      {
        if( _Checked == value ) return;
        _Checked = value;
        foreach( ToolStripItem t in Shown )
        {
          if( t is ToolStripButton b ) b.Checked = value;
          else if( t is ToolStripMenuItem m ) m.Checked = value;
        }
        CheckedChanged?.Invoke( this, new ItemClickEventArgs( this, null ) );
      }
    }

    protected override void OnClick( BarItemLink link )
    {
      Checked = !Checked;
      base.OnClick( link );
    }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripItem t = base.CreateToolStripItem( link, inMenu );
      if( t is ToolStripButton b ) b.Checked = _Checked;
      else if( t is ToolStripMenuItem m ) m.Checked = _Checked;
      return t;
    }
  }
}
