// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>Shows a message box and returns the answer.</summary>
  public static class XtraMessageBox
  {
    public static DialogResult Show( string text )
    {
      return MessageBox.Show( text );
    }

    public static DialogResult Show( string text, string caption )
    {
      return MessageBox.Show( text, caption );
    }

    public static DialogResult Show( string text, string caption, MessageBoxButtons buttons )
    {
      return MessageBox.Show( text, caption, buttons );
    }

    public static DialogResult Show( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
    {
      return MessageBox.Show( text, caption, buttons, icon );
    }

    public static DialogResult Show( IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
    {
      return MessageBox.Show( owner, text, caption, buttons, icon );
    }
  }
}
