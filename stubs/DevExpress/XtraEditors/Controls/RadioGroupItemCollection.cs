// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The choices of a RadioGroup.</summary>
  public class RadioGroupItemCollection : CollectionBase
  {
    public event EventHandler CollectionChanged;

    public RadioGroupItem this[int index]
    {
      get { return (RadioGroupItem)List[index]; }
    }

    public int Add( RadioGroupItem item )
    {
      return List.Add( item );
    }

    public void AddRange( RadioGroupItem[] items )
    {
      foreach( RadioGroupItem item in items ) List.Add( item );
    }

    /// <summary>Index of the choice whose Value equals value, or -1.</summary>
    public int GetItemIndexByValue( object value )
    {
      for( int i = 0; i < Count; i++ )
        if( Equals( this[i].Value, value ) ) return i;
      return -1;
    }

    protected override void OnClearComplete() { CollectionChanged?.Invoke( this, EventArgs.Empty ); }
    protected override void OnInsertComplete( int index, object value )
    {
      ( (RadioGroupItem)value ).Changed += Item_Changed;
      CollectionChanged?.Invoke( this, EventArgs.Empty );
    }

    protected override void OnRemoveComplete( int index, object value )
    {
      ( (RadioGroupItem)value ).Changed -= Item_Changed;
      CollectionChanged?.Invoke( this, EventArgs.Empty );
    }

    protected override void OnClear()
    {
      foreach( RadioGroupItem item in List ) item.Changed -= Item_Changed;
    }

    private void Item_Changed( object sender, EventArgs e )
    {
      CollectionChanged?.Invoke( this, EventArgs.Empty );
    }
  }
}
