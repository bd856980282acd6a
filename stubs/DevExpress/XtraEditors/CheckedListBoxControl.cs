// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
  /// <summary>A list of items with check boxes on a CheckedListBox; Items hold the items and their check states.</summary>
  public class CheckedListBoxControl : Control, ISupportInitialize
  {
    private readonly CheckedListBox _List = new CheckedListBox();
    private int _Showing;

    public event Controls.ItemCheckEventHandler ItemCheck;

    public CheckedListBoxControl()
    {
      _List.Dock = DockStyle.Fill;
      // Wider than its borders: Mono gives a list squeezed to nothing (a hidden dock panel's) a negative
      // client width, and a multi-column one then scrolls to column -1 and throws as it is cleared or filled.
      _List.MinimumSize = new System.Drawing.Size( 8, 8 );
      _List.ItemCheck += List_ItemCheck;
      Controls.Add( _List );
      Items.Changed += ( s, e ) => ShowItems();
    }

    public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

    public bool CheckOnClick
    {
      get { return _List.CheckOnClick; }
      set { _List.CheckOnClick = value; }
    }

    public bool MultiColumn
    {
      get { return _List.MultiColumn; }
      set { _List.MultiColumn = value; }
    }

    /// <summary>The member of the item values shown; only stored (items show their Description or value).</summary>
    public string DisplayMember { get; set; }

    public int ItemCount { get { return Items.Count; } }

    public int CheckedItemsCount
    {
      get
      {
        int n = 0;
        foreach( CheckedListBoxItem item in Items ) if( item.CheckState == CheckState.Checked ) n++;
        return n;
      }
    }

    public object GetItem( int index )
    {
      return Items[index];
    }

    public bool GetItemChecked( int index )
    {
      return Items[index].CheckState == CheckState.Checked;
    }

    public void SetItemChecked( int index, bool value )
    {
      SetState( index, value ? CheckState.Checked : CheckState.Unchecked );
    }

    public void CheckAll()
    {
      for( int i = 0; i < Items.Count; i++ ) SetState( i, CheckState.Checked );
    }

    public void UnCheckAll()
    {
      for( int i = 0; i < Items.Count; i++ ) SetState( i, CheckState.Unchecked );
    }

    private void SetState( int index, CheckState state )
    {
      if( Items[index].CheckState == state ) return;
      Items[index].CheckState = state;
      _Showing++;
      try { _List.SetItemCheckState( index, state ); }
      finally { _Showing--; }
      ItemCheck?.Invoke( this, new Controls.ItemCheckEventArgs( index, state ) );
    }

    private void ShowItems()
    {
      _Showing++;
      try
      {
        _List.Items.Clear();
        foreach( CheckedListBoxItem item in Items ) _List.Items.Add( item, item.CheckState );
      }
      finally { _Showing--; }
    }

    private void List_ItemCheck( object sender, System.Windows.Forms.ItemCheckEventArgs e )
    {
      if( _Showing > 0 || e.Index < 0 || e.Index >= Items.Count ) return;
      Items[e.Index].CheckState = e.NewValue;
      ItemCheck?.Invoke( this, new Controls.ItemCheckEventArgs( e.Index, e.NewValue ) );
    }

    public void BeginInit() { }
    public void EndInit() { }
  }
}
