// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
  /// <summary>A menu item with a check mark; choosing it toggles Checked and raises CheckedChanged.</summary>
  public class DXMenuCheckItem : DXMenuItem
  {
    private bool _Checked;

    public event EventHandler CheckedChanged;

    public DXMenuCheckItem() { }

    public DXMenuCheckItem( string caption ) : base( caption ) { }

    public DXMenuCheckItem( string caption, bool check ) : base( caption ) { _Checked = check; }

    public DXMenuCheckItem( string caption, bool check, Image image, EventHandler checkedChanged ) : base( caption, null, image )
    {
      _Checked = check;
      if( checkedChanged != null ) CheckedChanged += checkedChanged;
    }

    public bool Checked
    {
      get { return _Checked; }
      set
      {
        if( _Checked == value ) return;
        _Checked = value;
        CheckedChanged?.Invoke( this, EventArgs.Empty );
      }
    }

    protected internal override void OnClick()
    {
      Checked = !Checked;
      base.OnClick();
    }

    internal override ToolStripItem CreateToolStripItem()
    {
      var item = (ToolStripMenuItem)base.CreateToolStripItem();
      item.Checked = _Checked;
      return item;
    }
  }
}
