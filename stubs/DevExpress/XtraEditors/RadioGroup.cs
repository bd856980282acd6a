// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A group of radio buttons, one a Properties.Items entry; EditValue is the chosen item's Value.</summary>
  public class RadioGroup : BaseEdit
  {
    public event EventHandler SelectedIndexChanged;

    public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

    public int SelectedIndex
    {
      get { return Properties.Items.GetItemIndexByValue( EditValue ); }
      set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      SelectedIndexChanged?.Invoke( this, EventArgs.Empty );
      Properties.RaiseSelectedIndexChanged( this );
    }

    private ToolTip _Tip;

    /// <summary>The hint shown while the mouse is over the group.</summary>
    public string ToolTip
    {
      get { return _Tip == null ? "" : _Tip.GetToolTip( Inner ); }
      set
      {
        if( _Tip == null ) _Tip = new ToolTip();
        _Tip.SetToolTip( Inner, value );
        foreach( Control c in Inner.Controls ) _Tip.SetToolTip( c, value );
      }
    }

    protected override Control CreateInner()
    {
      FlowLayoutPanel panel = new FlowLayoutPanel();
      panel.FlowDirection = FlowDirection.TopDown;
      return panel;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }

    protected override void ShowValue( object value )
    {
      int index = Properties.Items.GetItemIndexByValue( value );
      for( int i = 0; i < Inner.Controls.Count; i++ )
        ( (RadioButton)Inner.Controls[i] ).Checked = i == index;
    }

    protected override void OnPropertiesChanged()
    {
      Inner.Controls.Clear();
      ( (FlowLayoutPanel)Inner ).BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
      foreach( RadioGroupItem item in Properties.Items )
      {
        RadioButton button = new RadioButton();
        button.Text = item.Description;
        button.AutoSize = true;
        button.Enabled = item.Enabled;
        RadioGroupItem chosen = item;
        button.CheckedChanged += ( s, e ) => { if( button.Checked ) SetValueFromInner( chosen.Value ); };
        Inner.Controls.Add( button );
        if( _Tip != null ) _Tip.SetToolTip( button, _Tip.GetToolTip( Inner ) );
      }
      base.OnPropertiesChanged();
    }
  }
}
