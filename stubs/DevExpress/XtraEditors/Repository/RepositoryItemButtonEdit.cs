// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
  /// <summary>Settings of an editor with buttons: the buttons and whether text may be typed.</summary>
  public class RepositoryItemButtonEdit : RepositoryItemTextEdit
  {
    private TextEditStyles _TextEditStyle;

    public RepositoryItemButtonEdit()
    {
      Buttons.Changed += ( s, e ) => OnPropertiesChanged();
    }

    public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

    /// <summary>Raised when a button of an editor with these settings is clicked.</summary>
    public event ButtonPressedEventHandler ButtonClick;

    internal void RaiseButtonClick( object editor, ButtonPressedEventArgs e )
    {
      ButtonClick?.Invoke( editor, e );
    }

    public TextEditStyles TextEditStyle
    {
      get { return _TextEditStyle; }
      set { _TextEditStyle = value; OnPropertiesChanged(); }
    }
  }
}
