using System;

namespace Galmevo.SPTunnels.Forms
{
    public partial class ucProjectRoundNotes : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck, Calnoza.WinForms.IModuleAppSettingsPage
    {
        SPTBlast _Settings = null;

        public ucProjectRoundNotes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucProjectRoundTypes_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Get the control values
        /// </summary>
        private void GetControlValues()
        {
            // Copies the memo text back into the blast. This runs only from AcceptChanges, so
            // edits reach the blast only when the dialog accepts the page.
            _Settings.RoundNotes = memoRoundNotes.Text;
        }

        /// <summary>
        /// Set the control values
        /// </summary>
        private void SetControlValues()
        {
            memoRoundNotes.Text = _Settings.RoundNotes;
        }

        #region "Interface methods"

        /// <summary>
        /// Get the number of translation views
        /// </summary>
        /// <returns></returns>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Show a translation view
        /// </summary>
        /// <param name="view"></param>
        public void ShowTranslationView(int view)
        {

        }

        /// <summary>
        /// Accept changes
        /// </summary>
        /// <param name="restartRequired"></param>
        /// <returns></returns>
        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();

            return true;
        }

        /// <summary>
        /// Copy values from program settings
        /// </summary>
        public void CopyFromProgramSettings()
        {
            
        }
            

        /// <summary>
        /// Get the settings caption
        /// </summary>
        /// <returns></returns>
        public string GetSettingsCaption()
        {
            return Properties.strResources.stRoundNotes;
        }

        /// <summary>
        /// Program Only
        /// </summary>
        /// <returns></returns>
        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// Set data container
        /// </summary>
        /// <param name="dataContainer"></param>
        public void SetDataContainer(object dataContainer)
        {
            // The as cast leaves _Settings null for any container that is not an SPTBlast, and
            // both GetControlValues and SetControlValues read it without a check.
            _Settings = dataContainer as SPTBlast;

            // The memo is filled straight away, so the container has to be set before the page is
            // shown for the blast's notes to appear.
            SetControlValues();
        }

        #endregion

        /// <summary>
        /// Visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucProjectRoundNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Each time visibility changes while the page sits directly in the settings dialog, it
            // takes the dialog's frame size so it fills that frame.
            if (this.Parent is Calnoza.WinForms.frmAppSettingsDlg)
            {
                this.Size = (this.Parent as Calnoza.WinForms.frmAppSettingsDlg).FrameSize;
            }
        }

    }
}
