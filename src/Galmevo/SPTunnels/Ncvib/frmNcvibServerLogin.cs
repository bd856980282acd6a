/*
 * Modal login dialog that asks for a server username and password. Execute pre-fills the username.
 * On OK both fields are returned as typed; otherwise both are set to empty strings, so callers
 * receive values on every path. On load, focus goes to the password field when a username is
 * already filled in.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Properties;
using QuateLio;

using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Ncvib
{
    public partial class frmNcvibServerLogin : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Set by ShowTranslationView so that Load skips moving the focus when the form is only
        /// shown for a translation check.
        /// </summary>
        private bool _TranslateCheck = false;
        private UserInterfacePrefsMgr _UIPrefs;

        public static bool Execute(IWin32Window parent, ref string username, out string password)
        {
            using (frmNcvibServerLogin frm = new frmNcvibServerLogin())
            {
                frm.editUsername.Text = username;
                if (frm.ShowDialog(parent) == DialogResult.OK)
                {
                    username = frm.editUsername.Text;
                    password = frm.editPassword.Text;
                    return true;
                }
            }

            // This point is reached after the using block has disposed the form; the out parameter
            // must still be assigned here.
            username = "";
            password = "";
            return false;
        }

        public frmNcvibServerLogin()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmServerLogin_Load(object sender, EventArgs e)
        {
            if (_TranslateCheck)
            {
                return;
            }

            if (editUsername.Text == "")
            {
                editUsername.Select();
            }
            else
            {
                editPassword.Select();
            }
        }

        private void frmServerLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }


        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            _TranslateCheck = true;

            Show();
        }
        #endregion

    }
}
