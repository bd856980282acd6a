// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A tool bar: once its manager has a form, shows its item links on a ToolStrip there (a MenuStrip for
  /// the manager's main menu, a StatusStrip for its status bar), in the BarDockControl of its side if
  /// the manager has one.
  /// </summary>
  public class Bar
  {
    private ToolStrip _Strip;
    private bool _Visible = true;
    private BarDockStyle _DockStyle = BarDockStyle.Top;
    private List<BarItem> _Defaults;

    public event EventHandler VisibleChanged;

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

    public BarOptions OptionsBar { get; } = new BarOptions();

    private StandaloneBarDockControl _Standalone;

    /// <summary>Where the bar is placed when its DockStyle is Standalone.</summary>
    public StandaloneBarDockControl StandaloneBarDockControl
    {
      get { return _Standalone; }
      set { _Standalone = value; Attach(); }
    }

    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

    /// <summary>Links the designer adds; they become links of ItemLinks.</summary>
    public LinksInfo LinksPersistInfo { get { return new LinksInfo( ItemLinks ); } }

    /// <summary>The links whose items are shown (Visibility Always or OnlyInRuntime).</summary>
    public List<BarItemLink> VisibleLinks { get { return ItemLinks.FindAll( l => l.Item.IsShown ); } }

    /// <summary>The row and column of the bar among the bars of its side (its BarDockControl places it by them).</summary>
    public int DockRow { get; set; }

    public int DockCol { get; set; }

    /// <summary>Where the user may dock the bar; only stored.</summary>
    public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;

    /// <summary>Where and how large the bar is when floating; only stored (the stand-in's bars stay docked).</summary>
    public System.Drawing.Point FloatLocation { get; set; }

    public System.Drawing.Size FloatSize { get; set; }

    /// <summary>The distance of the bar from the start of its row; only stored.</summary>
    public int Offset { get; set; }

    public BarDockStyle DockStyle
    {
      get { return _DockStyle; }
      set { _DockStyle = value; Attach(); }
    }

    public bool Visible
    {
      get { return _Visible; }
      set
      {
        if( _Visible == value ) return;
        _Visible = value;
        if( _Strip != null ) _Strip.Visible = value;
        VisibleChanged?.Invoke( this, EventArgs.Empty );
      }
    }

    public BarItemLink AddItem( BarItem item )
    {
      return ItemLinks.Add( item );
    }

    /// <summary>Puts back the links the bar had when its manager was initialized, and shows it.</summary>
    public void Reset()
    {
      if( _Defaults != null )
      {
        ItemLinks.Clear();
        foreach( BarItem item in _Defaults ) ItemLinks.Add( item );
      }
      Visible = true;
    }

    /// <summary>Remembers the present links as the ones Reset puts back.</summary>
    internal void KeepDefaults()
    {
      _Defaults = new List<BarItem>();
      foreach( BarItemLink link in ItemLinks ) _Defaults.Add( link.Item );
    }

    private bool IsMainMenu { get { return Manager != null && Manager.MainMenu == this; } }

    private bool IsStatusBar { get { return Manager != null && Manager.StatusBar == this; } }

    /// <summary>Puts the bar's ToolStrip on the manager's form.</summary>
    internal void Attach()
    {
      if( Manager == null || Manager.Form == null ) return;
      Type kind = IsMainMenu ? typeof( MenuStrip ) : IsStatusBar ? typeof( StatusStrip ) : typeof( ToolStrip );
      if( _Strip != null && _Strip.GetType() != kind )
      {
        _Strip.Parent?.Controls.Remove( _Strip );
        _Strip.Dispose();
        _Strip = null;
      }
      if( _Strip == null )
      {
        _Strip = (ToolStrip)Activator.CreateInstance( kind );
        _Strip.Visible = _Visible;
        _Strip.Tag = this;
        // Mono's ToolStrip lays its overflow out in the middle of its own layout, which moves items coming back
        // from the overflow to overflow places and fills the overflow's list twice (its items placed twice over,
        // below an empty space): the overflow is laid out once, when the bar's layout is done (menus and status
        // bars have no overflow).
        if( kind == typeof( ToolStrip ) )
        {
          _Strip.Layout += ( s, e ) => ( (ToolStrip)s ).OverflowButton.DropDown.SuspendLayout();
          _Strip.LayoutCompleted += ( s, e ) => ( (ToolStrip)s ).OverflowButton.DropDown.ResumeLayout( true );
        }
      }
      System.Windows.Forms.DockStyle side;
      switch( _DockStyle )
      {
        case BarDockStyle.Bottom: side = System.Windows.Forms.DockStyle.Bottom; break;
        case BarDockStyle.Left: side = System.Windows.Forms.DockStyle.Left; break;
        case BarDockStyle.Right: side = System.Windows.Forms.DockStyle.Right; break;
        default: side = System.Windows.Forms.DockStyle.Top; break;
      }
      Control place = _DockStyle == BarDockStyle.Standalone && _Standalone != null ? _Standalone : Manager.DockControlAt( side ) ?? Manager.Form;
      // A dock control across the top or bottom places its bars in rows itself (DockRow, DockCol).
      bool inRows = place is BarDockControl && ( (BarDockControl)place ).InRows;
      _Strip.Dock = inRows ? System.Windows.Forms.DockStyle.None : side;
      _Strip.AutoSize = !inRows;
      if( _Strip.Parent != place ) place.Controls.Add( _Strip );
      Fill();
    }

    /// <summary>
    /// Disposes the items a strip shows before it is filled again: an item only cleared stays in its bar
    /// item's list of shown items for good, without a parent, and each change of the bar item then asks
    /// Mono for its font, a new font each time, left to the finalizer thread.
    /// </summary>
    internal static void DisposeItems( ToolStripItemCollection items )
    {
      foreach( ToolStripItem item in new List<ToolStripItem>( items.Cast<ToolStripItem>() ) ) item.Dispose();
      items.Clear();
    }

    private void Fill()
    {
      if( _Strip == null ) return;
      DisposeItems( _Strip.Items );
      bool inMenu = _Strip is MenuStrip;
      foreach( BarItemLink link in ItemLinks ) _Strip.Items.Add( link.Item.MakeToolStripItem( link, inMenu ) );
    }
  }
}
