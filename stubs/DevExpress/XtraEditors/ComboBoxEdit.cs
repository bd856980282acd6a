// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A combo box on a ComboBox: Properties.Items are the choices, EditValue the chosen item.</summary>
  public class ComboBoxEdit : BaseEdit
  {
    private ComboBox Combo { get { return (ComboBox)Inner; } }

    private ListBoxDrawItemEventHandler _DrawItem;

    public event EventHandler SelectedIndexChanged;

    /// <summary>Raised for each item of the drop-down list to be drawn; items a handler leaves unhandled are drawn as usual.</summary>
    public event ListBoxDrawItemEventHandler DrawItem
    {
      add { _DrawItem += value; Combo.DrawMode = DrawMode.OwnerDrawFixed; }
      remove { _DrawItem -= value; if( _DrawItem == null ) Combo.DrawMode = DrawMode.Normal; }
    }

    public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

    public int SelectedIndex
    {
      get { return Properties.Items.IndexOf( EditValue ); }
      set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
    }

    public object SelectedItem
    {
      get { return SelectedIndex >= 0 ? EditValue : null; }
      set { EditValue = value; }
    }

    /// <summary>The text shown: the chosen item's display text (or the text typed); setting it sets EditValue.</summary>
    public override string Text
    {
      get { return Combo.Text; }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      ComboBox combo = new ComboBox();
      combo.SelectedIndexChanged += ( s, e ) => SetValueFromInner( combo.SelectedItem );
      combo.TextUpdate += ( s, e ) => SetValueFromInner( combo.Text );
      combo.DrawItem += ( s, e ) => DrawComboItem( e );
      combo.FormattingEnabled = true;
      combo.Format += ( s, e ) => e.Value = Properties.ItemDisplayText( this, e.ListItem, Convert.ToString( e.Value ) );
      return combo;
    }

    private void DrawComboItem( DrawItemEventArgs e )
    {
      if( e.Index < 0 ) return;
      object item = Combo.Items[e.Index];
      e.DrawBackground();
      ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs( e.Graphics, Properties.Appearance, e.Bounds, item, e.Index, e.State );
      _DrawItem?.Invoke( this, args );
      if( !args.Handled ) TextRenderer.DrawText( e.Graphics, Properties.ItemDisplayText( this, item, Convert.ToString( item ) ), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter );
      e.DrawFocusRectangle();
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }

    protected override void ShowValue( object value )
    {
      int index = Properties.Items.IndexOf( value );
      Combo.SelectedIndex = index >= 0 ? Combo.Items.IndexOf( value ) : -1;
      if( index < 0 ) Combo.Text = value == null ? "" : value.ToString();
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      SelectedIndexChanged?.Invoke( this, EventArgs.Empty );
    }

    protected override void OnPropertiesChanged()
    {
      Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
      Combo.Items.Clear();
      Combo.Sorted = Properties.Sorted;
      foreach( object item in Properties.Items ) Combo.Items.Add( item );
      base.OnPropertiesChanged();
    }
  }
}
