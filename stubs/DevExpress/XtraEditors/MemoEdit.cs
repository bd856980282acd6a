// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
  /// <summary>A many-line text editor.</summary>
  public class MemoEdit : TextEdit
  {
    public MemoEdit()
    {
      Box.Multiline = true;
      Box.ScrollBars = ScrollBars.Vertical;
      // Under Mono the box takes a one-line height when its handle is made; give it the editor's height again.
      Box.SizeChanged += ( s, e ) => { if( Box.Height < ClientSize.Height ) Box.Height = ClientSize.Height; };
    }

    /// <summary>The text, one string a line.</summary>
    public string[] Lines
    {
      get { return Box.Lines; }
      set { EditValue = value == null ? "" : string.Join( System.Environment.NewLine, value ); }
    }

    /// <summary>Adds a line at the end of the text.</summary>
    public void AppendLine( string line )
    {
      Box.AppendText( line + System.Environment.NewLine );
    }

    public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

    protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemMemoEdit(); }
  }
}
