// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The items of a combo box editor.</summary>
  public class ComboBoxItemCollection : CollectionBase
  {
    public event EventHandler CollectionChanged;

    public object this[int index]
    {
      get { return List[index]; }
      set { List[index] = value; }
    }

    public int Add( object item )
    {
      return List.Add( item );
    }

    public void AddRange( object[] items )
    {
      foreach( object item in items ) List.Add( item );
    }

    public void Insert( int index, object item )
    {
      List.Insert( index, item );
    }

    public int IndexOf( object item )
    {
      return List.IndexOf( item );
    }

    protected override void OnClearComplete() { CollectionChanged?.Invoke( this, EventArgs.Empty ); }
    protected override void OnInsertComplete( int index, object value ) { CollectionChanged?.Invoke( this, EventArgs.Empty ); }
    protected override void OnRemoveComplete( int index, object value ) { CollectionChanged?.Invoke( this, EventArgs.Empty ); }
    protected override void OnSetComplete( int index, object oldValue, object newValue ) { CollectionChanged?.Invoke( this, EventArgs.Empty ); }
  }
}
