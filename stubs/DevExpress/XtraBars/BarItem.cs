// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A command of a bar or menu. Each link shows it as a ToolStripItem; clicking that raises ItemClick.
  /// </summary>
  public class BarItem : Component
  {
    private string _Caption = "";
    private bool _Enabled = true;
    private BarItemVisibility _Visibility = BarItemVisibility.Always;
    private string _Hint = "";
    private readonly List<ToolStripItem> _Shown = new List<ToolStripItem>();

    public event ItemClickEventHandler ItemClick;

    public BarManager Manager { get; set; }

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; foreach( ToolStripItem t in _Shown ) if( !( t is ToolStripTextBox ) ) t.Text = value; }
    }

    public bool Enabled
    {
      get { return _Enabled; }
      set { _Enabled = value; foreach( ToolStripItem t in _Shown ) t.Enabled = value; }
    }

    public string Name { get; set; }

    public object Tag { get; set; }

    /// <summary>The number that names the item in its manager; only stored.</summary>
    public int Id { get; set; }

    /// <summary>Never and OnlyInCustomizing hide the item wherever it is shown.</summary>
    public BarItemVisibility Visibility
    {
      get { return _Visibility; }
      set { _Visibility = value; foreach( ToolStripItem t in _Shown ) t.Visible = IsShown; }
    }

    /// <summary>The tool tip of the item.</summary>
    public string Hint
    {
      get { return _Hint; }
      set { _Hint = value ?? ""; foreach( ToolStripItem t in _Shown ) t.ToolTipText = _Hint; }
    }

    private bool IsShown { get { return _Visibility == BarItemVisibility.Always || _Visibility == BarItemVisibility.OnlyInRuntime; } }

    /// <summary>Raises ItemClick as a click on the item does.</summary>
    public void PerformClick()
    {
      OnClick( null );
    }

    protected virtual void OnClick( BarItemLink link )
    {
      ItemClick?.Invoke( this, new ItemClickEventArgs( this, link ) );
      Manager?.RaiseItemClick( new ItemClickEventArgs( this, link ) );
    }

    /// <summary>Makes what shows the item through a link, in a menu or on a bar.</summary>
    internal ToolStripItem MakeToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripItem t = CreateToolStripItem( link, inMenu );
      if( !( t is ToolStripTextBox ) ) t.Text = _Caption;
      t.Enabled = _Enabled;
      t.Visible = IsShown;
      if( _Hint.Length > 0 ) t.ToolTipText = _Hint;
      _Shown.Add( t );
      t.Disposed += ( s, e ) => _Shown.Remove( t );
      return t;
    }

    protected IEnumerable<ToolStripItem> Shown { get { return _Shown; } }

    protected virtual ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
      t.Click += ( s, e ) => OnClick( link );
      return t;
    }
  }
}
