namespace Galmevo.SPTunnels.Forms
{
    using DevExpress.XtraEditors;
    using System;
    using System.Windows.Forms;
    using Calnoza.WinForms;
    using Galmevo.SPCommon;
    using Galmevo.SPTunnels.Properties;
    using EVLibrary;

    /// <summary>
    /// Form to determine how to adjust remaining eDev delays.
    /// </summary>
    public partial class frmEdevDuplicateDelay : XtraForm, IFormTranslationCheck
    {
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Static function to run dialog.
        /// </summary>
        /// <param name="parent">Parent window owning the dialog.</param>
        /// <param name="result">Ans requested 0 for re-order, 1 for clear, 2 otherwise.</param>
        /// <returns>True if user clicked ok, false if cancel.</returns>
        public static bool Execute(IWin32Window parent, out int result)
        {
            using (frmEdevDuplicateDelay dlg = new frmEdevDuplicateDelay())
            {
                // Default 2 covers a cancelled dialog and OK with neither reorder nor clear
                // checked, including the cancel option.
                result = 2;

                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    // The three check boxes share radio group 0, so at most one is checked;
                    // reorder wins over clear if both were ever set.
                    if (dlg.checkReorder.Checked)
                    {
                        result = 0;
                    }
                    else if (dlg.checkClear.Checked)
                    {
                        result = 1;
                    }

                    // OK returns true even when result stays 2, so callers must test result as
                    // well as the return value.
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public frmEdevDuplicateDelay()
        {
            this.InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Gets number of specialized views
        /// </summary>
        /// <returns>Returns number of special translation views</returns>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Reveals one of the special views for translation check
        /// </summary>
        /// <param name="view">Which view - 0 to numviews -1</param>
        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        private void frmEdevDuplicateDelay_Load(object sender, EventArgs e)
        {
            // Restores the saved position only; NoResize keeps the fixed dialog size.
            _UIPrefs.RememberForm(UIPrefsFormResize.None);
        }

        private void frmEdevDuplicateDelay_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves prefs on every close, whether by OK, Cancel or the close box.
            _UIPrefs.Save();
        }
    }
}
