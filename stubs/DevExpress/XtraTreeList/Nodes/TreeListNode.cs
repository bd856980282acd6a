// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
  /// <summary>A row of a tree list: one value a column, child nodes, a tag, expanded and check states.</summary>
  public class TreeListNode
  {
    private readonly List<object> _Values = new List<object>();
    private bool _Expanded, _Visible = true;
    private CheckState _CheckState = CheckState.Unchecked;

    internal TreeListNode( TreeList treeList, TreeListNode parent, int id )
    {
      TreeList = treeList;
      ParentNode = parent;
      Id = id;
      Nodes = new TreeListNodes( treeList, this );
    }

    public TreeList TreeList { get; }

    public TreeListNode ParentNode { get; internal set; }

    public TreeListNodes Nodes { get; }

    public int Id { get; }

    public object Tag { get; set; }

    public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

    public bool HasChildren { get { return Nodes.Count > 0; } }

    public bool Expanded { get { return _Expanded; } set { _Expanded = value; TreeList?.LayoutChanged(); } }

    public bool Visible { get { return _Visible; } set { _Visible = value; TreeList?.LayoutChanged(); } }

    public CheckState CheckState { get { return _CheckState; } set { _CheckState = value; TreeList?.Invalidate(); } }

    public bool Checked
    {
      get { return _CheckState == CheckState.Checked; }
      set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
    }

    public bool Selected
    {
      get { return TreeList != null && TreeList.Selection.Contains( this ); }
      set
      {
        if( TreeList == null ) return;
        if( value ) TreeList.Selection.Add( this );
        else TreeList.Selection.Remove( this );
      }
    }

    public bool Focused { get { return TreeList != null && TreeList.FocusedNode == this; } }

    public object this[ TreeListColumn column ] { get { return GetValue( column ); } set { SetValue( column, value ); } }

    public object this[ object columnId ] { get { return GetValue( columnId ); } set { SetValue( columnId, value ); } }

    public object GetValue( object columnId )
    {
      int i = IndexOf( columnId );
      return i >= 0 && i < _Values.Count ? _Values[ i ] : null;
    }

    public void SetValue( object columnId, object value )
    {
      int i = IndexOf( columnId );
      if( i < 0 ) return;
      while( _Values.Count <= i ) _Values.Add( null );
      _Values[ i ] = value;
      TreeList?.Invalidate();
    }

    public string GetDisplayText( object columnId )
    {
      // The raw value is turned to text with the current culture only; the column's display format
      // and editor, which DevExpress applies here, are not used.
      return Convert.ToString( GetValue( columnId ), CultureInfo.CurrentCulture ) ?? "";
    }

    /// <summary>A column given by itself, its index or its field name, as an index into the values.</summary>
    private int IndexOf( object columnId )
    {
      if( columnId is TreeListColumn c ) return c.AbsoluteIndex;
      if( columnId is int i ) return i;
      if( columnId is string s && TreeList != null )
      {
        TreeListColumn byName = TreeList.Columns[ s ];
        return byName == null ? -1 : byName.AbsoluteIndex;
      }
      return -1;
    }

    internal void SetData( object nodeData )
    {
      _Values.Clear();
      if( nodeData is object[] values ) _Values.AddRange( values );
      else if( nodeData != null ) _Values.Add( nodeData );
    }

    public void ExpandAll()
    {
      _Expanded = true;
      foreach( TreeListNode n in Nodes ) n.ExpandAll();
      TreeList?.LayoutChanged();
    }

    public void CollapseAll()
    {
      _Expanded = false;
      foreach( TreeListNode n in Nodes ) n.CollapseAll();
      TreeList?.LayoutChanged();
    }

    public override string ToString() { return GetDisplayText( 0 ); }
  }
}
