// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A number editor on a NumericUpDown; EditValue and Value are the number.</summary>
  public class SpinEdit : BaseEdit
  {
    public SpinEdit()
    {
      EditValue = 0m;
    }

    private NumericUpDown Spin { get { return (NumericUpDown)Inner; } }

    public event EventHandler ValueChanged;

    public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

    public decimal Value
    {
      get { return EditValue == null ? 0m : Convert.ToDecimal( EditValue ); }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      NumericUpDown spin = new NumericUpDown();
      spin.Minimum = decimal.MinValue;
      spin.Maximum = decimal.MaxValue;
      spin.ValueChanged += ( s, e ) => SetValueFromInner( spin.Value );
      return spin;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }

    protected override void ShowValue( object value )
    {
      decimal v = value == null ? 0m : Convert.ToDecimal( value );
      Spin.Value = Math.Max( Spin.Minimum, Math.Min( Spin.Maximum, v ) );
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      ValueChanged?.Invoke( this, EventArgs.Empty );
    }

    protected override void OnPropertiesChanged()
    {
      RepositoryItemSpinEdit p = Properties;
      // Equal bounds (the default 0, 0) mean no range.
      bool ranged = p.MinValue != p.MaxValue;
      Spin.Minimum = ranged ? p.MinValue : decimal.MinValue;
      Spin.Maximum = ranged ? p.MaxValue : decimal.MaxValue;
      Spin.Increment = p.Increment;
      Spin.DecimalPlaces = p.IsFloatValue ? 2 : 0;
      Spin.Enabled = !p.ReadOnly;
      base.OnPropertiesChanged();
    }
  }
}
