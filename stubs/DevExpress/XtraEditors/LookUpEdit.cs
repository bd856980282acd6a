// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A drop-down list of the items of Properties.DataSource, showing DisplayMember; EditValue is the chosen item's ValueMember.</summary>
  public class LookUpEdit : BaseEdit
  {
    private readonly List<object> _Items = new List<object>();

    private ComboBox Combo { get { return (ComboBox)Inner; } }

    public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

    /// <summary>The item (row of the data source) now chosen.</summary>
    public object GetSelectedDataRow()
    {
      return LookUpList.FindByValue( Properties, EditValue );
    }

    protected override Control CreateInner()
    {
      // The popup is a plain list of DisplayMember texts, where DevExpress shows a grid popup with
      // columns for the data source's fields.
      ComboBox combo = new ComboBox();
      combo.DropDownStyle = ComboBoxStyle.DropDownList;
      combo.DrawMode = DrawMode.OwnerDrawFixed;
      combo.DrawItem += Combo_DrawItem;
      combo.SelectedIndexChanged += ( s, e ) =>
      {
        if( combo.SelectedIndex >= 0 && combo.SelectedIndex < _Items.Count )
          SetValueFromInner( LookUpList.Field( _Items[combo.SelectedIndex], Properties.ValueMember ) );
      };
      return combo;
    }

    /// <summary>Draws a list item, or lets a CustomDrawCell handler draw it.</summary>
    private void Combo_DrawItem( object sender, DrawItemEventArgs e )
    {
      if( e.Index < 0 || e.Index >= _Items.Count ) { e.DrawBackground(); return; }
      string text = Combo.Items[e.Index] as string ?? "";
      if( Properties.HasCustomDrawCell )
      {
        var appearance = new DevExpress.Utils.AppearanceObject { BackColor = e.BackColor, ForeColor = e.ForeColor, Font = e.Font };
        var args = new DevExpress.XtraEditors.Popup.LookUpCustomDrawCellArgs( e.Graphics, e.Bounds, _Items[e.Index], text, appearance );
        Properties.RaiseCustomDrawCell( this, args );
        if( args.Handled ) return;
        text = args.DisplayText;
      }
      e.DrawBackground();
      TextRenderer.DrawText( e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter );
      e.DrawFocusRectangle();
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEdit(); }

    protected override void ShowValue( object value )
    {
      int index = -1;
      for( int i = 0; i < _Items.Count; i++ )
        if( Equals( LookUpList.Field( _Items[i], Properties.ValueMember ), value ) ) index = i;
      Combo.SelectedIndex = index;
    }

    protected override void OnPropertiesChanged()
    {
      _Items.Clear();
      Combo.Items.Clear();
      foreach( object item in LookUpList.Items( Properties.DataSource ) )
      {
        _Items.Add( item );
        Combo.Items.Add( LookUpList.Field( item, Properties.DisplayMember )?.ToString() ?? "" );
      }
      base.OnPropertiesChanged();
    }
  }
}
