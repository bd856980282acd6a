// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
  /// <summary>Places its controls by a tree of layout items: the items of a group stand in rows (by their design
  /// Location), share the row's width in proportion to their design widths and keep their design heights (at least
  /// their control's MinimumSize height); a group with a caption bar collapses to that bar when its expand button is
  /// clicked, and what follows moves up; the mouse wheel over it scrolls it.</summary>
  public class LayoutControl : ScrollableControl, ISupportInitialize, IMessageFilter
  {
    private const int CaptionHeight = 22;
    private LayoutControlGroup _Root;
    private int _UpdateCount;
    private bool _Arranging;
    private readonly List<Tuple<LayoutControlGroup, Rectangle>> _Captions = new List<Tuple<LayoutControlGroup, Rectangle>>();
    private Point _Scroll;

    public LayoutControl()
    {
      SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true );
      AutoScroll = true;
      Root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false };
    }

    public LayoutControlGroup Root
    {
      get { return _Root; }
      set
      {
        if( _Root != null ) _Root.RootOf = null;
        _Root = value;
        if( _Root != null ) _Root.RootOf = this;
        LayoutChanged();
      }
    }

    public bool AllowCustomization { get; set; } = true;

    public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

    public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();

    public void BeginInit() { _UpdateCount++; }

    public void EndInit()
    {
      if( _UpdateCount > 0 ) _UpdateCount--;
      LayoutChanged();
    }

    public void BeginUpdate() { BeginInit(); }

    public void EndUpdate() { EndInit(); }

    internal void LayoutChanged()
    {
      if( _UpdateCount > 0 || _Root == null || _Arranging ) return;
      _Arranging = true;
      try
      {
        // A scroll bar that comes or goes while arranging changes the width there is: arrange again for the new width.
        for( int pass = 0; pass < 3; pass++ )
        {
          int width = ViewWidth;
          Arrange();
          if( width == ViewWidth ) break;
        }
      }
      finally { _Arranging = false; }
    }

    /// <summary>How far the panel has scrolled since the captions and labels were placed.</summary>
    private Size Scrolled
    {
      get { return new Size( AutoScrollPosition.X - _Scroll.X, AutoScrollPosition.Y - _Scroll.Y ); }
    }

    /// <summary>The width the items have: the client width less a shown vertical scroll bar (Mono leaves the bar in ClientSize
    /// and takes it off DisplayRectangle).</summary>
    private int ViewWidth
    {
      get { return Math.Min( ClientSize.Width, DisplayRectangle.Width ); }
    }

    private void Arrange()
    {
      _Captions.Clear();
      _Labels.Clear();
      Point scroll = _Scroll = AutoScrollPosition;
      int height = Arrange( _Root, new Rectangle( scroll.X, scroll.Y, ViewWidth, 0 ), true, true );
      AutoScrollMinSize = new Size( 0, height );
      Invalidate();
    }

    protected override void OnLayout( LayoutEventArgs levent )
    {
      base.OnLayout( levent );
      LayoutChanged();
    }

    protected override void OnHandleCreated( EventArgs e )
    {
      base.OnHandleCreated( e );
      Application.AddMessageFilter( this );
      if( _Root != null ) RaiseShowing( _Root );
    }

    protected override void OnHandleDestroyed( EventArgs e )
    {
      Application.RemoveMessageFilter( this );
      base.OnHandleDestroyed( e );
    }

    /// <summary>The wheel scrolls the panel under the pointer (Mono sends it to the focused window only).</summary>
    public bool PreFilterMessage( ref Message m )
    {
      const int WM_MOUSEWHEEL = 0x020A;
      if( m.Msg != WM_MOUSEWHEEL || !Visible ) return false;
      Point p = PointToClient( MousePosition );
      if( !ClientRectangle.Contains( p ) ) return false;
      OnMouseWheel( new MouseEventArgs( MouseButtons.None, 0, p.X, p.Y, (short)( (long)m.WParam >> 16 ) ) );
      return true;
    }

    private static void RaiseShowing( LayoutControlGroup group )
    {
      if( !group.Expanded ) return;
      group.RaiseShowing();
      foreach( LayoutControlGroup g in group.Items.OfType<LayoutControlGroup>() ) RaiseShowing( g );
    }

    /// <summary>Places an item in bounds (its height is found) and returns that height; shown tells whether its controls are visible.</summary>
    private int Arrange( BaseLayoutItem item, Rectangle bounds, bool place, bool shown )
    {
      if( item is LayoutControlGroup group ) return ArrangeGroup( group, bounds, place, shown );
      int height = item.Size.Height;
      // The control's MinimumSize bounds its item, as the layout control takes it for the item's size constraint.
      if( item is LayoutControlItem mi && mi.Control != null )
        height = Math.Max( height, mi.Control.MinimumSize.Height + mi.Padding.Top + mi.Padding.Bottom );
      if( place && item is LayoutControlItem ci && ci.Control != null )
      {
        Rectangle r = Rectangle.FromLTRB( bounds.Left + ci.Padding.Left, bounds.Top + ci.Padding.Top,
          bounds.Right - ci.Padding.Right, bounds.Top + height - ci.Padding.Bottom );
        if( ci.TextVisible && ci.Text.Length > 0 )
        {
          int tw = ci.TextSize.Width > 0 ? ci.TextSize.Width : TextRenderer.MeasureText( ci.Text, Font ).Width;
          _Labels[ new Rectangle( r.Left, r.Top, tw, r.Height ) ] = ci.Text;
          r = Rectangle.FromLTRB( r.Left + tw + ci.TextToControlDistance, r.Top, r.Right, r.Bottom );
        }
        if( ci.Control.Parent != this ) Controls.Add( ci.Control );
        ci.Control.Bounds = new Rectangle( r.Left, r.Top, Math.Max( 0, r.Width ), Math.Max( 0, r.Height ) );
        ci.Control.Visible = shown;
      }
      return height;
    }

    private readonly Dictionary<Rectangle, string> _Labels = new Dictionary<Rectangle, string>();

    private int ArrangeGroup( LayoutControlGroup group, Rectangle bounds, bool place, bool shown )
    {
      int top = bounds.Top;
      if( group.HasCaption )
      {
        if( place ) _Captions.Add( Tuple.Create( group, new Rectangle( bounds.Left, top, bounds.Width, CaptionHeight ) ) );
        top += CaptionHeight;
      }
      bool open = group.Expanded || !group.HasCaption;
      int left = bounds.Left + group.Padding.Left, width = Math.Max( 0, bounds.Width - group.Padding.Width );
      int y = top + ( open ? group.Padding.Top : 0 );
      foreach( var row in group.Items.GroupBy( i => i.Location.Y ).OrderBy( r => r.Key ) )
      {
        List<BaseLayoutItem> items = row.OrderBy( i => i.Location.X ).ToList();
        int total = Math.Max( 1, items.Sum( i => Math.Max( 1, i.Size.Width ) ) );
        int x = left, rowHeight = 0;
        foreach( BaseLayoutItem i in items )
        {
          int w = i == items[ items.Count - 1 ] ? left + width - x : width * Math.Max( 1, i.Size.Width ) / total;
          int h = Arrange( i, new Rectangle( x, y, w, 0 ), place, shown && open );
          rowHeight = Math.Max( rowHeight, h );
          x += w;
        }
        y += rowHeight;
      }
      if( !open ) return top - bounds.Top;
      return y + group.Padding.Bottom - bounds.Top;
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      e.Graphics.Clear( BackColor );
      foreach( var c in _Captions )
      {
        Rectangle r = new Rectangle( c.Item2.Location + Scrolled, c.Item2.Size );
        using( var b = new SolidBrush( SystemColors.ControlLight ) ) e.Graphics.FillRectangle( b, r );
        e.Graphics.DrawRectangle( SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1 );
        int tx = r.Left + 6;
        if( c.Item1.ExpandButtonVisible )
        {
          int cx = r.Left + 12, cy = r.Top + r.Height / 2;
          Point[] arrow = c.Item1.Expanded
            ? new[] { new Point( cx - 4, cy - 2 ), new Point( cx + 4, cy - 2 ), new Point( cx, cy + 3 ) }
            : new[] { new Point( cx - 2, cy - 4 ), new Point( cx + 3, cy ), new Point( cx - 2, cy + 4 ) };
          e.Graphics.FillPolygon( SystemBrushes.ControlText, arrow );
          tx = r.Left + 22;
        }
        if( c.Item1.TextVisible )
          TextRenderer.DrawText( e.Graphics, c.Item1.Text, Font, new Rectangle( tx, r.Top, r.Right - tx, r.Height ), ForeColor,
            TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis );
      }
      foreach( var l in _Labels )
        TextRenderer.DrawText( e.Graphics, l.Value, Font, new Rectangle( l.Key.Location + Scrolled, l.Key.Size ), ForeColor, TextFormatFlags.VerticalCenter );
      base.OnPaint( e );
    }

    protected override void OnMouseClick( MouseEventArgs e )
    {
      base.OnMouseClick( e );
      var hit = _Captions.FirstOrDefault( c => c.Item2.Contains( e.Location - Scrolled ) );
      if( hit == null ) return;
      if( hit.Item1.ExpandButtonVisible ) hit.Item1.Expanded = !hit.Item1.Expanded;
      hit.Item1.RaiseClick();
    }
  }
}
