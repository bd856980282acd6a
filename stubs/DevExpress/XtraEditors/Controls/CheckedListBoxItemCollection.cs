// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The items of a CheckedListBoxControl; Changed tells the control to show them anew.</summary>
  public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
  {
    internal event EventHandler Changed;

    public int Add( object value, CheckState checkState )
    {
      Add( new CheckedListBoxItem( value, checkState ) );
      return Count - 1;
    }

    public int Add( object value, bool isChecked )
    {
      return Add( value, isChecked ? CheckState.Checked : CheckState.Unchecked );
    }

    /// <summary>The values of the checked items.</summary>
    public List<object> GetCheckedValues()
    {
      List<object> values = new List<object>();
      foreach( CheckedListBoxItem item in this )
        if( item.CheckState == CheckState.Checked ) values.Add( item.Value );
      return values;
    }

    protected override void InsertItem( int index, CheckedListBoxItem item ) { base.InsertItem( index, item ); Changed?.Invoke( this, EventArgs.Empty ); }
    protected override void SetItem( int index, CheckedListBoxItem item ) { base.SetItem( index, item ); Changed?.Invoke( this, EventArgs.Empty ); }
    protected override void RemoveItem( int index ) { base.RemoveItem( index ); Changed?.Invoke( this, EventArgs.Empty ); }
    protected override void ClearItems() { base.ClearItems(); Changed?.Invoke( this, EventArgs.Empty ); }
  }
}
