// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
  /// <summary>
  /// One side of a form where its manager's bars of that side are placed; as tall (or wide) as the bars in it.
  /// Across the top or bottom the bars stand in rows by their DockRow, side by side by their DockCol; a row is
  /// as tall as its tallest bar, and hidden bars take no room.
  /// </summary>
  public class BarDockControl : Panel
  {
    public BarDockControl()
    {
      Size = new System.Drawing.Size( 0, 0 );
    }

    public BarManager Manager { get; set; }

    /// <summary>Whether the bars are placed in rows (the control lies across the top or bottom).</summary>
    internal bool InRows { get { return Dock == DockStyle.Top || Dock == DockStyle.Bottom; } }

    protected override void OnLayout( LayoutEventArgs levent )
    {
      base.OnLayout( levent );
      if( InRows )
      {
        PlaceRows();
        return;
      }
      int sum = 0;
      foreach( Control c in Controls ) if( c.Visible ) sum += c.Width;
      if( Width != sum ) Width = sum;
    }

    /// <summary>
    /// Places the visible bars row by row; where a row's bars are wider than the control, the widest are
    /// narrowed alike (what does not fit goes to their overflow buttons); the last bar of a row reaches to its end.
    /// </summary>
    private void PlaceRows()
    {
      var rows = new SortedDictionary<int, List<Control>>();
      foreach( Control c in Controls )
      {
        if( !c.Visible ) continue;
        int row = ( c.Tag as Bar )?.DockRow ?? 0;
        if( !rows.ContainsKey( row ) ) rows[row] = new List<Control>();
        rows[row].Add( c );
      }
      int y = 0;
      foreach( List<Control> row in rows.Values )
      {
        List<Control> bars = row.OrderBy( c => ( c.Tag as Bar )?.DockCol ?? 0 ).ToList();
        var widths = new Dictionary<Control, int>();
        int room = ClientSize.Width, left = bars.Count;
        foreach( Control c in bars.OrderBy( c => c.PreferredSize.Width ) )
        {
          widths[c] = Math.Min( c.PreferredSize.Width, room / left-- );
          room -= widths[c];
        }
        widths[bars[bars.Count - 1]] += room; // the last bar reaches to the end of the row
        int x = 0, height = bars.Max( HeightOf );
        foreach( Control c in bars )
        {
          c.SetBounds( x, y, widths[c], height );
          x += widths[c];
        }
        y += height;
      }
      if( Height != y ) Height = y;
      RelayoutLater();
    }

    private bool _RelayoutPending;

    /// <summary>
    /// Lays the bars out once more when the present messages are handled: Mono's ToolStrip lays out its
    /// overflow, and sizes its hosted editors, after the bar itself, which leaves items where the overflow
    /// put them and bars placed by their earlier widths.
    /// </summary>
    private void RelayoutLater()
    {
      if( _RelayoutPending || !IsHandleCreated ) return;
      _RelayoutPending = true;
      BeginInvoke( (Action)( () =>
      {
        foreach( Control c in Controls ) c.PerformLayout();
        PerformLayout();
        _RelayoutPending = false;
      } ) );
    }

    /// <summary>
    /// The height a bar asks for: its tallest shown item with its margins, and the bar's padding (a ToolStrip's
    /// own PreferredSize under Mono grows with the height it is given, as its items stretch to it).
    /// </summary>
    private static int HeightOf( Control c )
    {
      ToolStrip strip = c as ToolStrip;
      if( strip == null ) return c.PreferredSize.Height;
      int height = 0;
      foreach( ToolStripItem item in strip.Items )
        if( item.Available ) height = Math.Max( height, item.GetPreferredSize( System.Drawing.Size.Empty ).Height + item.Margin.Vertical );
      return height + strip.Padding.Vertical;
    }

    protected override void OnControlAdded( ControlEventArgs e )
    {
      base.OnControlAdded( e );
      e.Control.VisibleChanged += ( s, a ) => PerformLayout();
      e.Control.SizeChanged += ( s, a ) => PerformLayout();
      // A bar's items shown or hidden change the room it asks for.
      e.Control.Layout += ( s, a ) => { if( InRows ) PerformLayout(); };
      if( e.Control is ToolStrip strip ) strip.OverflowButton.DropDown.Layout += ( s, a ) => { if( InRows ) RelayoutLater(); };
    }
  }
}
