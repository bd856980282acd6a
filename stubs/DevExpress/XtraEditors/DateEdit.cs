// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A date editor on a DateTimePicker; EditValue and DateTime are the date (EditValue null when none).</summary>
  public class DateEdit : BaseEdit
  {
    private DateTimePicker Picker { get { return (DateTimePicker)Inner; } }

    public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

    public DateTime DateTime
    {
      get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      DateTimePicker picker = new DateTimePicker();
      picker.ShowCheckBox = true;
      // In this stub a null EditValue shows as the picker's cleared check box, and clearing that
      // box sets EditValue to null; DevExpress DateEdit has no such box and shows empty text.
      picker.ValueChanged += ( s, e ) => SetValueFromInner( picker.Checked ? (object)picker.Value : null );
      return picker;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemDateEdit(); }

    protected override void ShowValue( object value )
    {
      if( value is DateTime )
      {
        DateTime d = (DateTime)value;
        if( d >= Picker.MinDate && d <= Picker.MaxDate ) Picker.Value = d;
        Picker.Checked = true;
      }
      else
        Picker.Checked = false;
    }

    protected override void OnPropertiesChanged()
    {
      Picker.MinDate = Properties.MinValue < DateTimePicker.MinimumDateTime ? DateTimePicker.MinimumDateTime : Properties.MinValue;
      Picker.MaxDate = Properties.MaxValue > DateTimePicker.MaximumDateTime ? DateTimePicker.MaximumDateTime : Properties.MaxValue;
      base.OnPropertiesChanged();
    }
  }
}
