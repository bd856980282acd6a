// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A colour editor: a button showing the colour that opens a ColorDialog; EditValue and Color are the colour.</summary>
  public class ColorEdit : BaseEdit
  {
    public ColorEdit()
    {
      EditValue = Color.Black;
    }

    public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }

    public Color Color
    {
      get { return EditValue is Color ? (Color)EditValue : Color.Empty; }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      Button button = new Button();
      button.Click += ( s, e ) =>
      {
        using( ColorDialog dlg = new ColorDialog() )
        {
          dlg.Color = Color;
          if( dlg.ShowDialog( FindForm() ) == DialogResult.OK )
            EditValue = dlg.Color;
        }
      };
      return button;
    }

    protected override void OnEditValueChanged()
    {
      base.OnEditValueChanged();
      Properties.RaiseColorChanged( this );
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemColorEdit(); }

    protected override void ShowValue( object value )
    {
      Inner.BackColor = value is Color ? (Color)value : SystemColors.Control;
      Color c = value is Color ? (Color)value : Color.Empty;
      Inner.Text = Properties.DisplayTextOf( this, value, c.IsEmpty ? "" : c.IsNamedColor ? c.Name : c.R + ", " + c.G + ", " + c.B );
      Inner.ForeColor = c.GetBrightness() < 0.5f ? Color.White : Color.Black;
    }
  }
}
