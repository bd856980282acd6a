/*
 * Modal dialog that edits a cut header's title, author and description, passed in and handed back
 * through ref parameters. Execute fills the three text boxes and updates the references only when
 * the dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.Forms
{
  public partial class frmEditCutHeader: XtraForm, IFormTranslationCheck
  {
    private UserInterfacePrefsMgr _UIPrefs;
    private bool _TransCheck;

    public frmEditCutHeader()
    {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    public static bool Execute(IWin32Window owner, string caption, bool isNew, ref string title, ref string author, ref string description)
    {
      using (frmEditCutHeader Form = new frmEditCutHeader())
      {
        // An empty caption keeps the title set from resources.
        if (caption != "")
          Form.Text = caption;
        Form.textEdit1.Text = title;
        // For a new header the author is prefilled from the CutEditorAuthor user-data entry that
        // OK stores, so the last confirmed author carries over.
        Form.textEdit2.Text = isNew ? AppUtils.UserData.asString("CutEditorAuthor", author) : author;
        Form.textEdit3.Text = description;
        if (Form.ShowDialog(owner) == DialogResult.OK)
        {
          title = Form.textEdit1.Text;
          author = Form.textEdit2.Text;
          description = Form.textEdit3.Text;

          AppUtils.UserData.SetValue("CutEditorAuthor", author);
          return true;
        }
        return false;
      }
    }

    public int GetNumTranslationViews()
    {
      return 1;
    }

    public void ShowTranslationView(int view)
    {
      _TransCheck = true;
      Show();
    }

    private void frmEditCutHeader_Load(object sender, EventArgs e)
    {
      if (_TransCheck)
        return;
      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

      UpdateEnableState();
    }

    private void frmEditCutHeader_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_TransCheck)
        return;
      _UIPrefs.Save();
    }

    private void UpdateEnableState()
    {
      // A whitespace-only title counts as blank; this runs on Load and on every title change, so
      // OK is never enabled without a title.
      btnOK.Enabled = textEdit1.Text.Trim() != "";
    }

    private void textEdit1_EditValueChanged(object sender, EventArgs e)
    {
      UpdateEnableState();
    }


  }
}
