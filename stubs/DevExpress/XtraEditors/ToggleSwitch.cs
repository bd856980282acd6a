// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>An on/off switch (a push-like check box showing OnText or OffText); EditValue and IsOn are its state, Toggled tells a change.</summary>
  public class ToggleSwitch : BaseEdit
  {
    public event EventHandler Toggled;

    public ToggleSwitch()
    {
      EditValue = false;
    }

    private CheckBox Box { get { return (CheckBox)Inner; } }

    public new RepositoryItemToggleSwitch Properties { get { return (RepositoryItemToggleSwitch)base.Properties; } }

    public bool IsOn
    {
      get { return EditValue is bool && (bool)EditValue; }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      CheckBox box = new CheckBox { Appearance = Appearance.Button, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
      box.CheckedChanged += ( s, e ) => SetValueFromInner( box.Checked );
      return box;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemToggleSwitch(); }

    protected override void ShowValue( object value )
    {
      bool on = value is bool && (bool)value;
      Box.Checked = on;
      Box.Text = on ? Properties.OnText : Properties.OffText;
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      Toggled?.Invoke( this, EventArgs.Empty );
    }
  }
}
