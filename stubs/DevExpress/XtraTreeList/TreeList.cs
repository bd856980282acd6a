// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
  /// <summary>A tree of nodes with one cell a column, drawn in rows: expand buttons, check boxes, images and
  /// texts, with the focused and selected nodes highlighted. The mouse and the keys focus, select, expand and
  /// check nodes; handlers may style or draw cells, filter and sort nodes, and give node images.</summary>
  public class TreeList : ScrollableControl, ISupportInitialize
  {
    private readonly List<TreeListNode> _Rows = new List<TreeListNode>();
    private TreeListNode _FocusedNode;
    private TreeListNode _AnchorNode;
    private int _NextId;
    private int _UpdateCount;
    private bool _LayoutDirty = true;

    public event FocusedNodeChangedEventHandler FocusedNodeChanged;
    public event EventHandler SelectionChanged;
    public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
    public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
    public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
    public event NodeEventHandler AfterCheckNode;
    public event NodeEventHandler AfterExpand;
    public event NodeEventHandler AfterCollapse;
    public event GetStateImageEventHandler GetStateImage;
    public event GetSelectImageEventHandler GetSelectImage;
    public event FilterNodeEventHandler FilterNode;
    public event CompareNodeValuesEventHandler CompareNodeValues;

    public TreeList()
    {
      SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
        | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true );
      BackColor = SystemColors.Window;
      AutoScroll = true;
      Columns = new TreeListColumnCollection( this );
      Nodes = new TreeListNodes( this, null );
      Selection = new TreeListMultiSelection( this );
      NodesIterator = new TreeListNodesIterator( this );
    }

    #region Contents and options

    public TreeListColumnCollection Columns { get; }

    public TreeListNodes Nodes { get; }

    public TreeListNodesIterator NodesIterator { get; }

    public TreeListMultiSelection Selection { get; }

    public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

    public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();

    public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();

    public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();

    public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();

    public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();

    public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();

    public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();

    public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();

    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

    public TreeListViewInfo ViewInfo { get; } = new TreeListViewInfo();

    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

    public int TreeLevelWidth { get { return ViewInfo.RC.LevelWidth; } set { ViewInfo.RC.LevelWidth = value; LayoutChanged(); } }

    /// <summary>The least width of a column.</summary>
    public int MinWidth { get; set; } = 20;

    /// <summary>A bound data source; this stand-in's nodes are added unbound, so only null (no source) is set.</summary>
    public object DataSource { get; set; }

    public LineStyle TreeLineStyle { get; set; } = LineStyle.Percent50;

    /// <summary>Images (an ImageCollection or an ImageList) shown before the text, picked by GetSelectImage.</summary>
    public object SelectImageList { get; set; }

    /// <summary>Images (an ImageCollection or an ImageList) shown before the select image, picked by GetStateImage.</summary>
    public object StateImageList { get; set; }

    /// <summary>
    /// Always stays Regular in this stub, because nothing in the class sets it; in DevExpress the
    /// state follows what the control is doing, such as editing a cell or resizing a column.
    /// </summary>
    public TreeListState State { get; private set; } = TreeListState.Regular;

    /// <summary>
    /// Read-only here and worked out from the font with an 18-pixel floor (a 13-pixel font gives
    /// 19); in DevExpress RowHeight can be set.
    /// </summary>
    public int RowHeight { get { return Math.Max( 18, Font.Height + 6 ); } }

    #endregion

    #region Nodes

    internal TreeListNode CreateNode( TreeListNode parent )
    {
      return new TreeListNode( this, parent, _NextId++ );
    }

    public TreeListNode AppendNode( object nodeData, TreeListNode parentNode )
    {
      return AppendNode( nodeData, parentNode, (object)null );
    }

    public TreeListNode AppendNode( object nodeData, int parentNodeId )
    {
      return AppendNode( nodeData, FindNodeByID( parentNodeId ) );
    }

    public TreeListNode AppendNode( object nodeData, TreeListNode parentNode, object tag )
    {
      TreeListNode node = CreateNode( parentNode );
      node.SetData( nodeData );
      node.Tag = tag;
      ( parentNode?.Nodes ?? Nodes ).Add( node );
      return node;
    }

    public TreeListNode AppendNode( object nodeData, TreeListNode parentNode, CheckState checkState )
    {
      TreeListNode node = AppendNode( nodeData, parentNode, (object)null );
      node.CheckState = checkState;
      return node;
    }

    public TreeListNode FindNodeByID( int id )
    {
      return GetNodeList().FirstOrDefault( n => n.Id == id );
    }

    /// <summary>Every node, depth first.</summary>
    public List<TreeListNode> GetNodeList()
    {
      var list = new List<TreeListNode>();
      AddAll( Nodes, list );
      return list;
    }

    private static void AddAll( TreeListNodes nodes, List<TreeListNode> list )
    {
      foreach( TreeListNode n in nodes )
      {
        list.Add( n );
        AddAll( n.Nodes, list );
      }
    }

    public void ClearNodes()
    {
      Nodes.Clear();
      Selection.Clear();
      FocusedNode = null;
    }

    internal void NodeRemoved( TreeListNode node )
    {
      var gone = new List<TreeListNode> { node };
      AddAll( node.Nodes, gone );
      if( gone.Any( Selection.Contains ) ) Selection.Set( Selection.Where( n => !gone.Contains( n ) ).ToList() );
      if( gone.Contains( _FocusedNode ) ) FocusedNode = node.ParentNode;
      LayoutChanged();
    }

    public void ExpandAll()
    {
      foreach( TreeListNode n in Nodes ) n.ExpandAll();
    }

    public void CollapseAll()
    {
      foreach( TreeListNode n in Nodes ) n.CollapseAll();
    }

    public void BeginUnboundLoad() { BeginUpdate(); }

    public void EndUnboundLoad()
    {
      SortNodes();
      EndUpdate();
    }

    public void BeginUpdate() { _UpdateCount++; }

    public void EndUpdate()
    {
      if( _UpdateCount > 0 ) _UpdateCount--;
      LayoutChanged();
    }

    public void BeginInit() { BeginUpdate(); }

    public void EndInit() { EndUpdate(); }

    public void BeginSort() { BeginUpdate(); }

    public void EndSort()
    {
      SortNodes();
      EndUpdate();
    }

    /// <summary>Sorts siblings: by CompareNodeValues where a handler is given, else by the column with a sort order.</summary>
    private void SortNodes()
    {
      TreeListColumn column = Columns.FirstOrDefault( c => c.SortOrder != SortOrder.None );
      if( column == null && CompareNodeValues == null ) return;
      Comparison<TreeListNode> compare = ( a, b ) =>
      {
        int r = 0;
        if( column != null )
        {
          object va = a.GetValue( column ), vb = b.GetValue( column );
          r = va is IComparable ca && vb != null && va.GetType() == vb.GetType() ? ca.CompareTo( vb )
            : string.Compare( a.GetDisplayText( column ), b.GetDisplayText( column ), StringComparison.CurrentCulture );
        }
        if( CompareNodeValues != null )
        {
          var e = new CompareNodeValuesEventArgs( a, b, column, r );
          CompareNodeValues( this, e );
          r = e.Result;
        }
        return column != null && column.SortOrder == SortOrder.Descending ? -r : r;
      };
      Sort( Nodes, compare );
    }

    private static void Sort( TreeListNodes nodes, Comparison<TreeListNode> compare )
    {
      nodes.Sort( compare );
      foreach( TreeListNode n in nodes ) Sort( n.Nodes, compare );
    }

    /// <summary>Asks FilterNode of each node whether it is shown; nodes no handler decides are shown.</summary>
    public void FilterNodes()
    {
      BeginUpdate();
      foreach( TreeListNode n in GetNodeList() )
      {
        var e = new FilterNodeEventArgs( n );
        FilterNode?.Invoke( this, e );
        if( !e.Handled ) n.Visible = true;
      }
      EndUpdate();
    }

    #endregion

    #region Focus and selection

    public TreeListNode FocusedNode
    {
      get { return _FocusedNode; }
      set
      {
        if( value == _FocusedNode ) return;
        TreeListNode old = _FocusedNode;
        _FocusedNode = value;
        for( TreeListNode p = value?.ParentNode; p != null; p = p.ParentNode ) if( !p.Expanded ) p.Expanded = true;
        if( !OptionsSelection.MultiSelect || Selection.Count <= 1 ) Selection.Set( value == null ? new TreeListNode[ 0 ] : new[] { value } );
        MakeVisible( value );
        Invalidate();
        FocusedNodeChanged?.Invoke( this, new FocusedNodeChangedEventArgs( old, value ) );
      }
    }

    internal void SelectionChangedInternal()
    {
      Invalidate();
      SelectionChanged?.Invoke( this, EventArgs.Empty );
    }

    public void SelectAll()
    {
      if( OptionsSelection.MultiSelect ) Selection.Set( VisibleRows );
    }

    #endregion

    #region Layout

    internal void LayoutChanged()
    {
      _LayoutDirty = true;
      if( _UpdateCount > 0 ) return;
      UpdateRows();
      Invalidate();
    }

    private List<TreeListNode> VisibleRows
    {
      get
      {
        if( _LayoutDirty ) UpdateRows();
        return _Rows;
      }
    }

    private void UpdateRows()
    {
      _LayoutDirty = false;
      _Rows.Clear();
      AddRows( Nodes );
      AutoScrollMinSize = new Size( 0, HeaderHeight + _Rows.Count * RowHeight );
    }

    private void AddRows( TreeListNodes nodes )
    {
      foreach( TreeListNode n in nodes )
      {
        if( !n.Visible ) continue;
        _Rows.Add( n );
        if( n.Expanded ) AddRows( n.Nodes );
      }
    }

    private int HeaderHeight { get { return OptionsView.ShowColumns ? RowHeight : 0; } }

    private int LevelWidth { get { return ViewInfo.RC.LevelWidth > 0 ? ViewInfo.RC.LevelWidth : 18; } }

    private bool ShowsCheckBoxes { get { return OptionsView.ShowCheckBoxes || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Check; } }

    /// <summary>The shown columns in order with their left edge and width; the last fills the rest of the width.</summary>
    private List<Tuple<TreeListColumn, int, int>> ColumnBounds()
    {
      var shown = Columns.Where( c => c.Visible ).OrderBy( c => c._VisibleIndexOrder() ).ToList();
      var list = new List<Tuple<TreeListColumn, int, int>>();
      // ShowIndicator only leaves a 12-pixel gap that nothing paints, while DevExpress draws an
      // indicator column there with a mark on the focused row.
      int x = OptionsView.ShowIndicator ? 12 : 0;
      for( int i = 0; i < shown.Count; i++ )
      {
        // Only the last shown column stretches to the client width, and OptionsView.AutoWidth is
        // not consulted; in DevExpress AutoWidth, on by default, shares the width among all the
        // columns.
        int w = i == shown.Count - 1 ? Math.Max( shown[ i ].MinWidth, ClientSize.Width - x ) : shown[ i ].Width;
        list.Add( Tuple.Create( shown[ i ], x, w ) );
        x += w;
      }
      return list;
    }

    private Rectangle RowBounds( int row )
    {
      return new Rectangle( 0, HeaderHeight + row * RowHeight + AutoScrollPosition.Y, ClientSize.Width, RowHeight );
    }

    /// <summary>The parts of a row's first cell, left to right: expand button, check box, state image, select image, text.</summary>
    private void NodeParts( TreeListNode node, Rectangle row, int cellLeft, out Rectangle button, out Rectangle check,
      out Rectangle state, out Rectangle select, out int textLeft )
    {
      int x = cellLeft + node.Level * LevelWidth + ( OptionsView.ShowRoot ? LevelWidth : 0 );
      button = new Rectangle( x - LevelWidth + ( LevelWidth - 9 ) / 2, row.Top + ( row.Height - 9 ) / 2, 9, 9 );
      if( !OptionsView.ShowRoot && node.Level == 0 ) button = Rectangle.Empty;
      check = state = select = Rectangle.Empty;
      if( ShowsCheckBoxes ) { check = new Rectangle( x + 1, row.Top + ( row.Height - 13 ) / 2, 13, 13 ); x += 17; }
      if( ImageOf( StateImageList, StateImageIndex( node ) ) != null ) { state = new Rectangle( x, row.Top + ( row.Height - 16 ) / 2, 16, 16 ); x += 18; }
      if( ImageOf( SelectImageList, SelectImageIndex( node ) ) != null ) { select = new Rectangle( x, row.Top + ( row.Height - 16 ) / 2, 16, 16 ); x += 18; }
      textLeft = x + 2;
    }

    private int StateImageIndex( TreeListNode node )
    {
      if( GetStateImage == null ) return -1;
      var e = new GetStateImageEventArgs( node, -1 );
      GetStateImage( this, e );
      return e.NodeImageIndex;
    }

    private int SelectImageIndex( TreeListNode node )
    {
      if( GetSelectImage == null ) return -1;
      var e = new GetSelectImageEventArgs( node, -1, node == _FocusedNode );
      GetSelectImage( this, e );
      return e.NodeImageIndex;
    }

    private static Image ImageOf( object images, int index )
    {
      if( index < 0 ) return null;
      if( images is ImageCollection ic ) return index < ic.Images.Count ? ic.Images[ index ] : null;
      if( images is ImageList il ) return index < il.Images.Count ? il.Images[ index ] : null;
      return null;
    }

    private void MakeVisible( TreeListNode node )
    {
      int row = VisibleRows.IndexOf( node );
      if( row < 0 ) return;
      Rectangle r = RowBounds( row );
      int scroll = -AutoScrollPosition.Y;
      if( r.Top < HeaderHeight ) AutoScrollPosition = new Point( 0, scroll - ( HeaderHeight - r.Top ) );
      else if( r.Bottom > ClientSize.Height ) AutoScrollPosition = new Point( 0, scroll + r.Bottom - ClientSize.Height );
    }

    #endregion

    #region Hit test

    public TreeListHitInfo CalcHitInfo( Point pt )
    {
      if( OptionsView.ShowColumns && pt.Y < HeaderHeight )
      {
        var col = ColumnBounds().FirstOrDefault( c => pt.X >= c.Item2 && pt.X < c.Item2 + c.Item3 );
        return new TreeListHitInfo( col == null ? HitInfoType.None : HitInfoType.Column, null, col?.Item1 );
      }
      List<TreeListNode> rows = VisibleRows;
      int row = ( pt.Y - HeaderHeight - AutoScrollPosition.Y ) / RowHeight;
      if( pt.Y < HeaderHeight || row < 0 || row >= rows.Count ) return new TreeListHitInfo( HitInfoType.Empty, null, null );
      TreeListNode node = rows[ row ];
      var columns = ColumnBounds();
      var hitColumn = columns.FirstOrDefault( c => pt.X >= c.Item2 && pt.X < c.Item2 + c.Item3 );
      if( columns.Count > 0 && hitColumn == columns[ 0 ] )
      {
        NodeParts( node, RowBounds( row ), columns[ 0 ].Item2, out Rectangle button, out Rectangle check, out Rectangle state,
          out Rectangle select, out int textLeft );
        if( node.HasChildren && Rectangle.Inflate( button, 3, 3 ).Contains( pt ) ) return new TreeListHitInfo( HitInfoType.Button, node, hitColumn.Item1 );
        if( check.Contains( pt ) ) return new TreeListHitInfo( HitInfoType.Check, node, hitColumn.Item1 );
        if( state.Contains( pt ) ) return new TreeListHitInfo( HitInfoType.StateImage, node, hitColumn.Item1 );
        if( select.Contains( pt ) ) return new TreeListHitInfo( HitInfoType.SelectImage, node, hitColumn.Item1 );
        if( pt.X < textLeft ) return new TreeListHitInfo( HitInfoType.Row, node, hitColumn.Item1 );
      }
      return new TreeListHitInfo( hitColumn == null ? HitInfoType.Row : HitInfoType.Cell, node, hitColumn?.Item1 );
    }

    #endregion

    #region Drawing

    protected override void OnPaint( PaintEventArgs e )
    {
      Graphics g = e.Graphics;
      TreeListAppearanceCollection look = Appearance.Resolve( Font );
      ViewInfo.PaintAppearance = look;
      g.Clear( look.Empty.BackColor );
      List<TreeListNode> rows = VisibleRows;
      var columns = ColumnBounds();
      // Any TreeLineStyle other than None is drawn with this 50 percent hatch, while DevExpress
      // draws each LineStyle in its own way.
      using( var lineBrush = new HatchBrush( HatchStyle.Percent50, look.TreeLine.ForeColor, look.TreeLine.BackColor ) )
      using( var gridPen = new Pen( Color.FromArgb( 225, 225, 225 ) ) )
      {
        ViewInfo.RC.TreeLineBrush = TreeLineStyle == LineStyle.None ? null : lineBrush;
        int first = Math.Max( 0, ( -AutoScrollPosition.Y ) / RowHeight );
        for( int row = first; row < rows.Count; row++ )
        {
          Rectangle r = RowBounds( row );
          if( r.Top > ClientSize.Height ) break;
          DrawRow( g, rows[ row ], r, columns, look, lineBrush );
          if( OptionsView.ShowHorzLines ) g.DrawLine( gridPen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1 );
        }
        if( OptionsView.ShowVertLines )
          foreach( var c in columns.Skip( 1 ) ) g.DrawLine( gridPen, c.Item2 - 1, HeaderHeight, c.Item2 - 1, ClientSize.Height );
        ViewInfo.RC.TreeLineBrush = null;
      }
      if( OptionsView.ShowColumns ) DrawHeader( g, columns, look.HeaderPanel );
      base.OnPaint( e );
    }

    private void DrawHeader( Graphics g, List<Tuple<TreeListColumn, int, int>> columns, AppearanceObject look )
    {
      var r = new Rectangle( 0, 0, ClientSize.Width, HeaderHeight );
      using( var b = new SolidBrush( look.BackColor ) ) g.FillRectangle( b, r );
      using( var fore = new SolidBrush( look.ForeColor ) )
        foreach( var c in columns )
        {
          var cell = new Rectangle( c.Item2, 0, c.Item3, HeaderHeight );
          // Headers show only the caption; no sort glyph is drawn for a sorted column, unlike
          // DevExpress.
          ControlPaint.DrawBorder3D( g, cell, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom );
          using( var f = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap } )
            g.DrawString( c.Item1.GetCaption(), look.Font, fore, new RectangleF( cell.X + 4, cell.Y, cell.Width - 8, cell.Height ), f );
        }
    }

    private void DrawRow( Graphics g, TreeListNode node, Rectangle row, List<Tuple<TreeListColumn, int, int>> columns,
      TreeListAppearanceCollection look, Brush lineBrush )
    {
      bool focused = node == _FocusedNode, selected = Selection.Contains( node );
      for( int i = 0; i < columns.Count; i++ )
      {
        TreeListColumn column = columns[ i ].Item1;
        var cell = new Rectangle( columns[ i ].Item2, row.Top, columns[ i ].Item3, row.Height );
        AppearanceObject source = focused && Focused ? look.FocusedCell : focused ? look.SelectedRow : selected ? look.SelectedRow : look.Row;
        var appearance = new AppearanceObject { BackColor = source.BackColor, ForeColor = source.ForeColor, Font = source.Font };
        NodeCellStyle?.Invoke( this, new GetCustomNodeCellStyleEventArgs( node, column, appearance ) );
        int textLeft = cell.Left + 3;
        if( i == 0 )
        {
          NodeParts( node, row, cell.Left, out Rectangle button, out Rectangle check, out Rectangle state, out Rectangle select, out textLeft );
          DrawTreeLines( g, node, row, button, lineBrush );
          if( node.HasChildren && OptionsView.ShowButtons && !button.IsEmpty )
          {
            g.FillRectangle( Brushes.White, button );
            g.DrawRectangle( Pens.Gray, button );
            g.DrawLine( Pens.Black, button.Left + 2, button.Top + 4, button.Right - 2, button.Top + 4 );
            if( !node.Expanded ) g.DrawLine( Pens.Black, button.Left + 4, button.Top + 2, button.Left + 4, button.Bottom - 2 );
          }
          if( !check.IsEmpty )
          {
            var ce = new CustomDrawNodeCheckBoxEventArgs( g, check, appearance, node );
            CustomDrawNodeCheckBox?.Invoke( this, ce );
            if( !ce.Handled )
              ControlPaint.DrawCheckBox( g, check, node.CheckState == CheckState.Checked ? ButtonState.Checked
                : node.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal );
          }
          Image stateImage = ImageOf( StateImageList, StateImageIndex( node ) );
          if( stateImage != null ) g.DrawImage( stateImage, state );
          Image selectImage = ImageOf( SelectImageList, SelectImageIndex( node ) );
          if( selectImage != null ) g.DrawImage( selectImage, select );
        }
        var content = Rectangle.FromLTRB( textLeft, cell.Top, cell.Right, cell.Bottom );
        string text = node.GetDisplayText( column );
        var de = new CustomDrawNodeCellEventArgs( g, content, appearance, node, column, text, new EditViewInfo( content, content ) );
        CustomDrawNodeCell?.Invoke( this, de );
        if( de.Handled ) continue;
        using( var back = new SolidBrush( appearance.BackColor ) ) g.FillRectangle( back, content );
        using( var fore = new SolidBrush( appearance.ForeColor ) )
        using( var f = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap } )
          g.DrawString( de.CellText, appearance.Font ?? Font, fore, content, f );
      }
    }

    /// <summary>The dotted lines joining a node to its parent and to its following siblings.</summary>
    private void DrawTreeLines( Graphics g, TreeListNode node, Rectangle row, Rectangle button, Brush lineBrush )
    {
      if( TreeLineStyle == LineStyle.None || button.IsEmpty ) return;
      int cx = button.Left + button.Width / 2, cy = row.Top + row.Height / 2;
      TreeListNodes siblings = node.ParentNode?.Nodes ?? Nodes;
      bool last = siblings.IndexOf( node ) == siblings.Count - 1;
      g.FillRectangle( lineBrush, cx, row.Top, 1, last ? row.Height / 2 : row.Height );
      g.FillRectangle( lineBrush, cx, cy, LevelWidth / 2, 1 );
      int x = cx;
      for( TreeListNode p = node.ParentNode; p != null; p = p.ParentNode )
      {
        x -= LevelWidth;
        TreeListNodes ps = p.ParentNode?.Nodes ?? Nodes;
        if( ps.IndexOf( p ) < ps.Count - 1 && ( OptionsView.ShowRoot || p.Level > 0 ) ) g.FillRectangle( lineBrush, x, row.Top, 1, row.Height );
      }
    }

    #endregion

    #region Mouse and keys

    protected override void OnMouseDown( MouseEventArgs e )
    {
      base.OnMouseDown( e );
      Focus();
      TreeListHitInfo hit = CalcHitInfo( e.Location );
      if( hit.Node == null ) return;
      if( e.Button == MouseButtons.Left && hit.HitInfoType == HitInfoType.Button ) { Toggle( hit.Node ); return; }
      if( e.Button == MouseButtons.Left && hit.HitInfoType == HitInfoType.Check )
      {
        hit.Node.Checked = !hit.Node.Checked;
        AfterCheckNode?.Invoke( this, new NodeEventArgs( hit.Node ) );
      }
      if( e.Button == MouseButtons.Right && hit.Node.Selected ) return;
      SelectByClick( hit.Node );
    }

    /// <summary>Focuses a clicked node; with MultiSelect, Ctrl adds or removes it and Shift selects the rows from the anchor.</summary>
    private void SelectByClick( TreeListNode node )
    {
      if( OptionsSelection.MultiSelect && ( ModifierKeys & Keys.Shift ) != 0 && _AnchorNode != null )
      {
        List<TreeListNode> rows = VisibleRows;
        int a = rows.IndexOf( _AnchorNode ), b = rows.IndexOf( node );
        if( a >= 0 && b >= 0 )
        {
          Selection.Set( rows.GetRange( Math.Min( a, b ), Math.Abs( a - b ) + 1 ) );
          FocusedNode = node;
          return;
        }
      }
      if( OptionsSelection.MultiSelect && ( ModifierKeys & Keys.Control ) != 0 )
      {
        if( node.Selected ) Selection.Remove( node ); else Selection.Add( node );
        _AnchorNode = node;
        FocusedNode = node;
        return;
      }
      _AnchorNode = node;
      Selection.Set( new[] { node } );
      FocusedNode = node;
    }

    private void Toggle( TreeListNode node )
    {
      node.Expanded = !node.Expanded;
      if( node.Expanded ) AfterExpand?.Invoke( this, new NodeEventArgs( node ) );
      else AfterCollapse?.Invoke( this, new NodeEventArgs( node ) );
    }

    protected override void OnDoubleClick( EventArgs e )
    {
      TreeListHitInfo hit = CalcHitInfo( PointToClient( MousePosition ) );
      if( OptionsBehavior.AllowExpandOnDblClick && hit.Node != null && hit.Node.HasChildren
        && ( hit.HitInfoType == HitInfoType.Cell || hit.HitInfoType == HitInfoType.SelectImage || hit.HitInfoType == HitInfoType.StateImage ) )
        Toggle( hit.Node );
      base.OnDoubleClick( e );
    }

    protected override bool IsInputKey( Keys keyData )
    {
      switch( keyData & Keys.KeyCode )
      {
        case Keys.Up:
        case Keys.Down:
        case Keys.Left:
        case Keys.Right:
        case Keys.Home:
        case Keys.End:
          return true;
      }
      return base.IsInputKey( keyData );
    }

    /// <summary>
    /// Only the arrows, Home, End, Space and Ctrl+C are handled; PageUp and PageDown, which move
    /// the focus by a page in DevExpress, do nothing here.
    /// </summary>
    protected override void OnKeyDown( KeyEventArgs e )
    {
      base.OnKeyDown( e );
      if( e.Handled ) return;
      List<TreeListNode> rows = VisibleRows;
      int at = rows.IndexOf( _FocusedNode );
      switch( e.KeyCode )
      {
        case Keys.Up: if( at > 0 ) SelectByClick( rows[ at - 1 ] ); break;
        case Keys.Down: if( at < rows.Count - 1 ) SelectByClick( rows[ at + 1 ] ); break;
        case Keys.Home: if( rows.Count > 0 ) SelectByClick( rows[ 0 ] ); break;
        case Keys.End: if( rows.Count > 0 ) SelectByClick( rows[ rows.Count - 1 ] ); break;
        case Keys.Left:
          if( _FocusedNode == null ) break;
          if( _FocusedNode.Expanded && _FocusedNode.HasChildren ) Toggle( _FocusedNode );
          else if( _FocusedNode.ParentNode != null ) SelectByClick( _FocusedNode.ParentNode );
          break;
        case Keys.Right:
          if( _FocusedNode != null && _FocusedNode.HasChildren && !_FocusedNode.Expanded ) Toggle( _FocusedNode );
          break;
        case Keys.Space:
          if( _FocusedNode != null && ShowsCheckBoxes )
          {
            _FocusedNode.Checked = !_FocusedNode.Checked;
            AfterCheckNode?.Invoke( this, new NodeEventArgs( _FocusedNode ) );
          }
          break;
        case Keys.C:
          if( e.Control && OptionsClipboard.AllowCopy != DefaultBoolean.False ) CopyToClipboard();
          break;
      }
    }

    /// <summary>Copies the selected nodes' texts, a line each (indented under their parents when CopyNodeHierarchy).</summary>
    public void CopyToClipboard()
    {
      var sb = new StringBuilder();
      var columns = ColumnBounds().Select( c => c.Item1 ).ToList();
      foreach( TreeListNode n in VisibleRows.Where( Selection.Contains ) )
      {
        if( OptionsClipboard.CopyNodeHierarchy == DefaultBoolean.True ) sb.Append( '\t', n.Level );
        sb.AppendLine( string.Join( "\t", columns.Select( c => n.GetDisplayText( c ) ) ) );
      }
      if( sb.Length > 0 ) Clipboard.SetText( sb.ToString() );
    }

    #endregion
  }
}
