// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>A two-state button: a click toggles Checked and raises CheckedChanged and ItemClick; items with a GroupIndex form radio groups (see BarBaseButtonItem).</summary>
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
        if( value ) ReleaseGroup();
        foreach( ToolStripItem t in Shown )
        {
          if( t is ToolStripButton b ) b.Checked = value;
          else if( t is ToolStripMenuItem m ) m.Checked = value;
        }
        CheckedChanged?.Invoke( this, new ItemClickEventArgs( this, null ) );
      }
    }

    /// <summary>The same as Checked.</summary>
    public bool Down
    {
      get { return Checked; }
      set { Checked = value; }
    }

    /// <summary>The same as Checked (for data binding).</summary>
    public bool BindableChecked
    {
      get { return Checked; }
      set { Checked = value; }
    }

    internal override bool IsPressed { get { return Checked; } set { Checked = value; } }

    /// <summary>How the item is drawn; only stored.</summary>
    public BarCheckStyles CheckStyle { get; set; }

    public CheckBoxVisibility CheckBoxVisibility { get; set; }

    protected override void OnClick( BarItemLink link )
    {
      if( MayRelease ) Checked = !Checked;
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
