// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A button of a bar or menu: raises ItemClick when clicked. With ButtonStyle Check a click toggles Down;
  /// with ButtonStyle DropDown it has an arrow that opens DropDownControl (a click on the button itself
  /// opens it too when ActAsDropDown is set). Check buttons with a GroupIndex form radio groups (see BarBaseButtonItem).
  /// </summary>
  public class BarButtonItem : BarBaseButtonItem
  {
    private bool _Down;

    public event ItemClickEventHandler DownChanged;

    public BarButtonItem() { }

    public BarButtonItem( BarManager manager, string caption )
    {
      Manager = manager;
      Caption = caption;
      manager?.Items.Add( this );
    }

    public BarButtonStyle ButtonStyle { get; set; }

    public bool ActAsDropDown { get; set; }

    public IDXDropDownControl DropDownControl { get; set; }

    /// <summary>Whether a Check button is pressed.</summary>
    public bool Down
    {
      get { return _Down; }
      set
      {
        if( _Down == value ) return;
        _Down = value;
        if( value ) ReleaseGroup();
        foreach( ToolStripItem t in Shown ) ShowDown( t );
        DownChanged?.Invoke( this, new ItemClickEventArgs( this, null ) );
      }
    }

    internal override bool IsPressed { get { return Down; } set { Down = value; } }

    private bool IsCheck { get { return ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown; } }

    private bool HasDropDown { get { return DropDownControl != null && ( ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown ); } }

    protected override void OnClick( BarItemLink link )
    {
      if( IsCheck && MayRelease ) Down = !Down;
      base.OnClick( link );
    }

    protected override ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      if( !HasDropDown || inMenu ) return ShowDown( base.CreateToolStripItem( link, inMenu ) );
      if( ActAsDropDown )
      {
        ToolStripButton button = new ToolStripButton();
        button.Click += ( s, e ) => OpenDropDown( button );
        return ShowDown( button );
      }
      ToolStripSplitButton split = new ToolStripSplitButton();
      split.ButtonClick += ( s, e ) => OnClick( link );
      // The split button's own drop down (one blank item, so that the arrow works) never opens: the arrow opens DropDownControl.
      split.DropDownItems.Add( new ToolStripMenuItem() );
      split.DropDown.Opening += ( s, e ) => { e.Cancel = true; OpenDropDown( split ); };
      return split;
    }

    private void OpenDropDown( ToolStripItem t )
    {
      if( t.Owner == null ) return;
      Rectangle r = t.Bounds;
      DropDownControl.Show( t.Owner, new Point( r.Left, r.Bottom ) );
    }

    private ToolStripItem ShowDown( ToolStripItem t )
    {
      if( t is ToolStripButton b ) b.Checked = _Down;
      else if( t is ToolStripMenuItem m ) m.Checked = _Down;
      return t;
    }
  }
}
