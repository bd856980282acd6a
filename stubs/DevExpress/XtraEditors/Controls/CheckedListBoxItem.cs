// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>An item of a CheckedListBoxControl: its value, the text shown (Description, else the value) and its check state.</summary>
  public class CheckedListBoxItem
  {
    public CheckedListBoxItem() { }

    public CheckedListBoxItem( object value ) { Value = value; }

    public CheckedListBoxItem( object value, bool isChecked ) : this( value, isChecked ? CheckState.Checked : CheckState.Unchecked ) { }

    public CheckedListBoxItem( object value, CheckState checkState )
    {
      Value = value;
      CheckState = checkState;
    }

    public object Value { get; set; }

    public string Description { get; set; }

    public CheckState CheckState { get; set; }

    public override string ToString()
    {
      return string.IsNullOrEmpty( Description ) ? ( Value?.ToString() ?? "" ) : Description;
    }
  }
}
