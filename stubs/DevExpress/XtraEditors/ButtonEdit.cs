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
    private ToolTip _Tip;

    public event ButtonPressedEventHandler ButtonClick;

    public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }

    protected override void OnPropertiesChanged()
    {
      foreach( Button b in _Buttons ) { Controls.Remove( b ); b.Dispose(); }
      _Buttons.Clear();
      foreach( EditorButton editorButton in Properties.Buttons )
      {
        if( !editorButton.Visible ) continue;
        Button b = new Button();
        // The button's Kind is ignored here, so an empty caption always shows "...", where
        // DevExpress draws the Kind's glyph.
        b.Text = string.IsNullOrEmpty( editorButton.Caption ) ? "..." : editorButton.Caption;
        b.Image = editorButton.ImageOptions.Image;
        if( b.Image != null ) b.Text = "";
        b.Width = editorButton.Width > 0 ? editorButton.Width : 24;
        b.Enabled = editorButton.Enabled;
        b.Dock = editorButton.IsLeft ? DockStyle.Left : DockStyle.Right;
        if( !string.IsNullOrEmpty( editorButton.ToolTip ) ) ( _Tip ?? ( _Tip = new ToolTip() ) ).SetToolTip( b, editorButton.ToolTip );
        EditorButton pressed = editorButton;
        b.Click += ( s, e ) =>
        {
          var args = new ButtonPressedEventArgs( pressed );
          ButtonClick?.Invoke( this, args );
          Properties.RaiseButtonClick( this, args );
        };
        _Buttons.Add( b );
        Controls.Add( b );
      }
      // HideTextEditor only makes the text read-only here, while DevExpress hides the text box.
      Box.ReadOnly = Properties.TextEditStyle != TextEditStyles.Standard;
      base.OnPropertiesChanged();
    }
  }
}
