// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A text editor with buttons at its right (one a Properties.Buttons entry); a click on one raises ButtonClick.</summary>
  public class ButtonEdit : TextEdit
  {
    private readonly List<Button> _Buttons = new List<Button>();

    public event ButtonPressedEventHandler ButtonClick;

    public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

    protected override void OnPropertiesChanged()
    {
      foreach( Button b in _Buttons ) { Controls.Remove( b ); b.Dispose(); }
      _Buttons.Clear();
      foreach( EditorButton editorButton in Properties.Buttons )
      {
        Button b = new Button();
        b.Text = "...";
        b.Width = 24;
        b.Dock = DockStyle.Right;
        EditorButton pressed = editorButton;
        b.Click += ( s, e ) => ButtonClick?.Invoke( this, new ButtonPressedEventArgs( pressed ) );
        _Buttons.Add( b );
        Controls.Add( b );
      }
      Box.ReadOnly = Properties.TextEditStyle != TextEditStyles.Standard;
      base.OnPropertiesChanged();
    }
  }
}
