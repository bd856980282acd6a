// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A one-line text editor on a TextBox; EditValue is its text.</summary>
  public class TextEdit : BaseEdit
  {
    protected TextBox Box { get { return (TextBox)Inner; } }

    public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

    public override string Text
    {
      get { return Box.Text; }
      set { EditValue = value; }
    }

    protected override Control CreateInner()
    {
      TextBox box = new TextBox();
      box.TextChanged += ( s, e ) => SetValueFromInner( box.Text );
      return box;
    }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }

    /// <summary>Where the selected text starts.</summary>
    public int SelectionStart
    {
      get { return Box.SelectionStart; }
      set { Box.SelectionStart = value; }
    }

    /// <summary>How many characters are selected.</summary>
    public int SelectionLength
    {
      get { return Box.SelectionLength; }
      set { Box.SelectionLength = value; }
    }

    /// <summary>The selected text; setting it puts the text in place of the selection.</summary>
    public string SelectedText
    {
      get { return Box.SelectedText; }
      set { Box.SelectedText = value; }
    }

    /// <summary>Empties the editor.</summary>
    public void Clear() { Box.Clear(); }

    /// <summary>Selects the whole text.</summary>
    public void SelectAll() { Box.SelectAll(); }

    protected override void ShowValue( object value )
    {
      Box.Text = value == null ? "" : Convert.ToString( value );
    }

    protected override void OnPropertiesChanged()
    {
      Box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
      Box.PasswordChar = Properties.PasswordChar;
      base.OnPropertiesChanged();
    }
  }
}
