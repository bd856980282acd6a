// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// A command of a bar or menu. Each link shows it as a ToolStripItem; clicking that raises ItemClick.
  /// Its image is ImageOptions.Image, or the image at ImageOptions.ImageIndex of the manager's Images
  /// (the disabled ones while the item is disabled).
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

    public BarItem()
    {
      ImageOptions.Changed += ( s, e ) => RefreshLooks();
    }

    /// <summary>The category the designer files the item under; only stored.</summary>
    public Guid CategoryGuid { get; set; }

    public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

    /// <summary>The index of the item's image in the manager's Images (as ImageOptions.ImageIndex).</summary>
    public int ImageIndex
    {
      get { return ImageOptions.ImageIndex; }
      set { ImageOptions.ImageIndex = value; }
    }

    /// <summary>The index of the image shown while the item is disabled (as ImageOptions.DisabledImageIndex).</summary>
    public int ImageIndexDisabled
    {
      get { return ImageOptions.DisabledImageIndex; }
      set { ImageOptions.DisabledImageIndex = value; }
    }

    private BarItemPaintStyle _PaintStyle = BarItemPaintStyle.Standard;

    /// <summary>Whether a bar shows the caption, the image or both (Standard: the image if there is one, else the caption).</summary>
    public BarItemPaintStyle PaintStyle
    {
      get { return _PaintStyle; }
      set { _PaintStyle = value; RefreshLooks(); }
    }

    private BarItemLinkAlignment _Alignment = BarItemLinkAlignment.Default;

    /// <summary>Right puts the item at the far end of its bar.</summary>
    public BarItemLinkAlignment Alignment
    {
      get { return _Alignment; }
      set { _Alignment = value; RefreshLooks(); }
    }

    private BarShortcut _ItemShortcut = BarShortcut.Empty;

    /// <summary>The keys that click the item while its manager's form is active; menus show them.</summary>
    public BarShortcut ItemShortcut
    {
      get { return _ItemShortcut; }
      set { _ItemShortcut = value ?? BarShortcut.Empty; RefreshLooks(); }
    }

    /// <summary>The links that show the item (one per bar or menu where it is shown now).</summary>
    public List<BarItemLink> Links { get; } = new List<BarItemLink>();

    public string Caption
    {
      get { return _Caption; }
      set { _Caption = value; foreach( ToolStripItem t in _Shown ) if( !( t is ToolStripTextBox ) ) t.Text = value; }
    }

    public bool Enabled
    {
      get { return _Enabled; }
      set { _Enabled = value; foreach( ToolStripItem t in _Shown ) t.Enabled = value; RefreshLooks(); }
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

    internal bool IsShown { get { return _Visibility == BarItemVisibility.Always || _Visibility == BarItemVisibility.OnlyInRuntime; } }

    /// <summary>The item's image (as ImageOptions.Image).</summary>
    public System.Drawing.Image Glyph
    {
      get { return ImageOptions.Image; }
      set { ImageOptions.Image = value; }
    }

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
      ShowLooks( t );
      _Shown.Add( t );
      t.Disposed += ( s, e ) => _Shown.Remove( t );
      return t;
    }

    protected IEnumerable<ToolStripItem> Shown { get { return _Shown; } }

    /// <summary>Shows the present image, paint style, alignment and shortcut on everything that shows the item.</summary>
    internal void RefreshLooks()
    {
      foreach( ToolStripItem t in _Shown ) ShowLooks( t );
    }

    /// <summary>The image the item shows now: the disabled one while disabled (when it has one).</summary>
    internal virtual Image CurrentImage()
    {
      Image normal = ImageOptions.Image ?? ImageAt( ImageOptions.ImageIndex );
      if( _Enabled ) return normal;
      return ImageOptions.DisabledImage ?? ImageAt( ImageOptions.DisabledImageIndex ) ?? normal;
    }

    private Image ImageAt( int index )
    {
      return DevExpress.Utils.ImageCollection.ImageFrom( Manager?.Images, index );
    }

    private void ShowLooks( ToolStripItem t )
    {
      t.Alignment = _Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
      if( t is ToolStripControlHost ) return;
      Image image = CurrentImage();
      t.Image = image;
      if( t is ToolStripMenuItem menuItem )
      {
        menuItem.ShortcutKeyDisplayString = _ItemShortcut.IsEmpty ? null : new KeysConverter().ConvertToString( _ItemShortcut.Key );
        return;
      }
      if( t is ToolStripLabel ) return;
      switch( _PaintStyle )
      {
        case BarItemPaintStyle.Caption: t.DisplayStyle = ToolStripItemDisplayStyle.Text; break;
        case BarItemPaintStyle.CaptionGlyph: t.DisplayStyle = image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text; break;
        default: t.DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text; break;
      }
    }

    protected virtual ToolStripItem CreateToolStripItem( BarItemLink link, bool inMenu )
    {
      ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
      t.Click += ( s, e ) => OnClick( link );
      return t;
    }
  }
}
