using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.SPTunnels.Properties;
using SHOTPlus;

namespace Galmevo.SPTunnels.Forms
{
    /// <summary>
    /// List/Enter Hole Types that actually exist on site.
    /// Is used in Cosmos download to determine which tunnel layer to assign resources to.
    /// </summary>
    public partial class frmGetHoleType : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Names are listed in the order given. The index chosen in the combo box is returned as
        /// the layer ID.
        /// </summary>
        private List<string> _HoleTypeNames;
        private UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Executes the specified owner.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <returns></returns>
        public static bool Execute(IWin32Window owner, List<string> holeTypeNames, out int layerID)
        {
            // Returns the zero-based position of the chosen name in holeTypeNames, or -1 when
            // cancelled.
            using (frmGetHoleType dlg = new frmGetHoleType())
            {
                dlg._HoleTypeNames = holeTypeNames;
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    layerID = dlg.comboHoleTypeNames.SelectedIndex;
                    return true;
                }

                layerID = -1;
                return false;
            }
        }

        public frmGetHoleType()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Without names the combo box stays empty and OK stays disabled, so only Cancel can close
        /// the dialog.
        /// </summary>
        private void frmIredesHoleTypeMap_Load(object sender, EventArgs e)
        {
            // Load use interface preferences
            if (_HoleTypeNames == null)
                return;

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            foreach (string _holeTypeName in _HoleTypeNames)
                this.comboHoleTypeNames.Properties.Items.Add(_holeTypeName);

            UpdateEnableState();
        }

        private void UpdateEnableState()
        {
            // The combo box only allows picking from the list, so OK is enabled exactly when one
            // of the given names is selected.
            this.btnOK.Enabled = (this.comboHoleTypeNames.SelectedItem == null) ? false : true;
        }

        private void comboHoleTypeNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
        }

        #region IFormTranslationCheck Members

        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        #endregion IFormTranslationCheck Members

        /// <summary>
        /// Handles the FormClosing event of the frmIredesHoleTypeMap control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void frmIredesHoleTypeMap_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save user interface preferences
            _UIPrefs.Save();
        }
    }
}
