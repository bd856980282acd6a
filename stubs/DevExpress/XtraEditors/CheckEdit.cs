// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A check box; EditValue and Checked are its state, Properties.Caption its text.</summary>
  public class CheckEdit : BaseEdit
  {
    public event EventHandler CheckedChanged;

    public CheckEdit()
    {
      EditValue = false;
    }

    private CheckBox Box { get { return (CheckBox)Inner; } }

    public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

    /// <summary>The caption: Text and Properties.Caption are one value.</summary>
    public override string Text
    {
      get { return Properties.Caption; }
      set { Properties.Caption = value ?? ""; }
    }

    public bool Checked
    {
      get { return EditValue is bool && (bool)EditValue; }
      set { EditValue = value; }
    }

    /// <summary>The state as a check box has it: Indeterminate while EditValue is neither true nor false (with AllowGrayed).</summary>
    public CheckState CheckState
    {
      get { return EditValue is bool ? ( (bool)EditValue ? CheckState.Checked : CheckState.Unchecked ) : Properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked; }
      set { EditValue = value == CheckState.Indeterminate ? null : (object)( value == CheckState.Checked ); }
    }

    /// <summary>Whether the editor acts as a radio button (the Radio check style, or a radio check box style).</summary>
    private bool IsRadio
    {
      get
      {
        return Properties.CheckStyle == DevExpress.XtraEditors.Controls.CheckStyles.Radio
          || Properties.CheckBoxOptions.Style == DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio
          || Properties.CheckBoxOptions.Style == DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadio1;
      }
    }

    protected override Control CreateInner()
    {
      CheckBox box = new CheckBox();
      box.CheckStateChanged += ( s, e ) => SetValueFromInner( box.CheckState == CheckState.Indeterminate ? null : (object)box.Checked );
      return box;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }

    protected override void ShowValue( object value )
    {
      Box.CheckState = value is bool ? ( (bool)value ? CheckState.Checked : CheckState.Unchecked ) : Box.ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
    }

    protected override void OnPropertiesChanged()
    {
      Box.Text = Properties.Caption;
      Box.ThreeState = Properties.AllowGrayed;
      Box.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? System.Drawing.ContentAlignment.MiddleRight
        : Properties.GlyphAlignment == HorzAlignment.Center ? System.Drawing.ContentAlignment.MiddleCenter : System.Drawing.ContentAlignment.MiddleLeft;
      base.OnPropertiesChanged();
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      if( Checked && IsRadio && Properties.RadioGroupIndex >= 0 && Parent != null )
      {
        foreach( Control c in Parent.Controls )
        {
          CheckEdit other = c as CheckEdit;
          if( other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex )
            other.Checked = false;
        }
      }
      CheckedChanged?.Invoke( this, EventArgs.Empty );
      Properties.RaiseCheckedChanged( this );
    }
  }
}
