/*
 * Edits a list of round type names on a settings page, working in one of two modes chosen by
 * SetDataContainer: with an SPTProject it edits that project's RoundTypes, otherwise _Settings
 * stays null and it edits the user preference value for new projects. SetDataContainer fills the
 * list box, the Add and Delete buttons change only the list box, and nothing is written back until
 * AcceptChanges calls GetControlValues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Forms
{
    public partial class ucProjectRoundTypes : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck, Calnoza.WinForms.IModuleAppSettingsPage
    {
        /// <summary>
        /// Null selects preference mode; a project here selects project mode.
        /// </summary>
        SPTProject _Settings = null;

        public ucProjectRoundTypes()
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
            // The heading gets its new-projects suffix only if no project has been set by the time
            // the control loads.
            if (_Settings == null)
            {
                labelHeading.Text += " " + Properties.strResources.stForNewProjects;
            }
            UpdateEnableState();
        }

        /// <summary>
        /// Get the control values
        /// </summary>
        private void GetControlValues()
        {
            if (_Settings == null)
            {
                // Copy to prefmgr
                List<string> roundTypes = new List<string>();

                // The list box sorts ascending, so the saved array is in sorted order.
                foreach (object item in listBoxRoundTypes.Items)
                {
                    // Empty entries are dropped when saving, so items "B", "" and "A" save as
                    // ["A", "B"].
                    if (item is string && !string.IsNullOrEmpty((string)item))
                    {
                        roundTypes.Add((string)item);
                    }
                }

                // This key is the same one read in SetControlValues and CopyFromProgramSettings.
                PreferenceMgr.UserData.SetValue(SPTProject.PREF_NODE_NAME + "/" + SPTProject.PREF_RoundType, roundTypes.ToArray());

            }
            else
            {
                // The project list is cleared before refilling so that items deleted in the list
                // box are also removed from the project.
                _Settings.RoundTypes.Clear();

                foreach (object item in listBoxRoundTypes.Items)
                {
                    if (item is string && !string.IsNullOrEmpty((string)item))
                    {
                        _Settings.RoundTypes.Add((string)item);
                    }
                }
            }

        }

        /// <summary>
        /// Set the control values
        /// </summary>
        private void SetControlValues()
        {
            if (_Settings == null)
            {
                // Copy from prefmgr
                listBoxRoundTypes.Items.Clear();
                // This reads the preference value stored under the same key GetControlValues
                // writes.
                string[] currentTypes = PreferenceMgr.UserData.asStringArray(SPTProject.PREF_NODE_NAME + "/" + SPTProject.PREF_RoundType);
                listBoxRoundTypes.Items.AddRange(currentTypes);

            }
            else
            {
                listBoxRoundTypes.Items.Clear();
                listBoxRoundTypes.Items.AddRange(_Settings.RoundTypes.ToArray());
            }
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

            // Always reports success and never sets restartRequired.
            return true;
        }

        /// <summary>
        /// Copy values from program settings
        /// </summary>
        public void CopyFromProgramSettings()
        {
            string[] currentTypes = PreferenceMgr.UserData.asStringArray(SPTProject.PREF_NODE_NAME + "/" + SPTProject.PREF_RoundType);
            listBoxRoundTypes.Items.AddRange(currentTypes);
        }


        /// <summary>
        /// Get the settings caption
        /// </summary>
        /// <returns></returns>
        public string GetSettingsCaption()
        {
            return Properties.strResources.stProjectRoundTypes;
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
            // The `as` cast yields null for null or any non-SPTProject object, which switches the
            // page to preference mode.
            _Settings = dataContainer as SPTProject;

            SetControlValues();
        }

        #endregion

        /// <summary>
        /// Update Enable State
        /// </summary>
        private void UpdateEnableState()
        {
            // An index of -1 means nothing is selected, so Delete is enabled only when an item is
            // selected.
            btnDelete.Enabled = listBoxRoundTypes.SelectedIndex == -1 ? false : true;
        }

        private void listBoxRoundTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string text;
            if (InputBoxEnh.Show(Properties.strResources.stEnterRoundType, Properties.strResources.stEnterValue, out text) == DialogResult.OK)
            {
                // Accepted text is added as entered, even when empty or a duplicate; empty entries
                // are discarded only when saving, and duplicates are kept.
                listBoxRoundTypes.Items.Add(text);
            }
            UpdateEnableState();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(this, Properties.strResources.stConfirmDelete, Properties.strResources.stConfirmation, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // SelectedIndex is valid here because Delete is disabled whenever nothing is
                // selected.
                listBoxRoundTypes.Items.RemoveAt(listBoxRoundTypes.SelectedIndex);
            }
            // Refreshing the enabled state after removal keeps Delete from acting on a stale
            // selection.
            UpdateEnableState();
        }

    }
}
