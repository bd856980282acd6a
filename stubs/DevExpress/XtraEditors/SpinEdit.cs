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

    private NumericUpDown SpinControl { get { return (NumericUpDown)Inner; } }

    public event EventHandler ValueChanged;

    /// <summary>Raised before an up or down spin changes the value; a handler may set Handled to stop it.</summary>
    public event DevExpress.XtraEditors.Controls.SpinEventHandler Spin;

    /// <summary>A NumericUpDown that asks before its buttons or arrow keys change the value.</summary>
    private class SpinBox : NumericUpDown
    {
      public Func<bool, bool> Spinning;

      public override void UpButton()
      {
        if( Spinning != null && Spinning( true ) ) return;
        base.UpButton();
      }

      public override void DownButton()
      {
        if( Spinning != null && Spinning( false ) ) return;
        base.DownButton();
      }
    }

    private bool OnSpin( bool up )
    {
      var e = new DevExpress.XtraEditors.Controls.SpinEventArgs( up );
      Spin?.Invoke( this, e );
      return e.Handled;
    }

    public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

    public decimal Value
    {
      get { return EditValue == null ? 0m : Convert.ToDecimal( EditValue ); }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      SpinBox spin = new SpinBox();
      spin.Spinning = OnSpin;
      spin.Minimum = decimal.MinValue;
      spin.Maximum = decimal.MaxValue;
      spin.DecimalPlaces = 2; // IsFloatValue is true until the properties say otherwise
      // The box holds any number, so a value set in code shows as it is; what the user enters is brought into the range.
      spin.ValueChanged += ( s, e ) =>
      {
        if( _ShowingValue ) return;
        decimal v = InRange( spin.Value );
        if( v != spin.Value ) spin.Value = v;
        else SetValueFromInner( v );
      };
      return spin;
    }

    /// <summary>The value brought into the range of the settings; equal bounds (the default 0, 0) mean no range.</summary>
    private decimal InRange( decimal v )
    {
      RepositoryItemSpinEdit p = Properties;
      return p.MinValue == p.MaxValue ? v : Math.Max( p.MinValue, Math.Min( p.MaxValue, v ) );
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }

    private bool _ShowingValue;

    protected override void ShowValue( object value )
    {
      _ShowingValue = true;
      try { SpinControl.Value = value == null ? 0m : Convert.ToDecimal( value ); }
      finally { _ShowingValue = false; }
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      ValueChanged?.Invoke( this, EventArgs.Empty );
    }

    protected override void OnPropertiesChanged()
    {
      RepositoryItemSpinEdit p = Properties;
      SpinControl.Increment = p.Increment;
      SpinControl.DecimalPlaces = p.IsFloatValue ? 2 : 0;
      SpinControl.Enabled = !p.ReadOnly;
      base.OnPropertiesChanged();
    }
  }
}
