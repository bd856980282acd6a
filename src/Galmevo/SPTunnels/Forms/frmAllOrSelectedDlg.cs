/*
 * Modal dialog asking whether an action applies to all items or only the selected ones. Both
 * Execute overloads set an optional caption and item-specific radio texts, show the dialog and
 * report the first radio item as all; only the second keeps the retain-timing check visible and
 * returns its state. The Load and FormClosing handlers bracket the window-position preferences.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmAllOrSelectedDlg : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck
    {
        #region Constructors and destructor
        public frmAllOrSelectedDlg()
        {
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        #region Static factory methods
        public static bool Execute(IWin32Window parent, string caption, string itemName, out bool all)
        {
            using (frmAllOrSelectedDlg form = new frmAllOrSelectedDlg())
            {
                // An empty caption or item name keeps the texts loaded from resources.
                if (caption != "")
                {
                    form.Text = caption;
                }

                if (itemName != "")
                {
                    // Item 0 must be the all option, since the result tests SelectedIndex == 0.
                    form.rgpItems.Properties.Items[0].Description = string.Format(strResources.stAllItems, itemName);
                    form.rgpItems.Properties.Items[1].Description = string.Format(strResources.stSelectedItems, itemName);
                }

                // This overload has no out value for the check, so it is hidden.
                form.checkRetainTiming.Visible = false;

                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    all = (form.rgpItems.SelectedIndex == 0);

                    return true;
                }
                else
                {
                    // Cancel or closing the window returns false with all cleared.
                    all = false;

                    return false;
                }
            }
        }

        /// <summary>
        /// Same steps as the overload above, but the retain-timing check stays visible and is
        /// returned too; both out values are false on cancel.
        /// </summary>
        public static bool Execute(IWin32Window parent, string caption, string itemName, out bool all, out bool retainTiming)
        {
            using (frmAllOrSelectedDlg form = new frmAllOrSelectedDlg())
            {
                if (caption != "")
                {
                    form.Text = caption;
                }

                if (itemName != "")
                {
                    form.rgpItems.Properties.Items[0].Description = string.Format(strResources.stAllItems, itemName);
                    form.rgpItems.Properties.Items[1].Description = string.Format(strResources.stSelectedItems, itemName);
                }

                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    all = (form.rgpItems.SelectedIndex == 0);
                    retainTiming = form.checkRetainTiming.Checked;

                    return true;
                }
                else
                {
                    all = false;
                    retainTiming = false;

                    return false;
                }
            }
        }
        #endregion
        #endregion

        #region Private member variables
        private UserInterfacePrefsMgr _UIPrefs;
        #endregion
        #region IFormTranslationCheck implementation
        public int GetNumTranslationViews() { return 1; }   // Only one base form

        /// <summary>
        /// Ignores view and shows the form modelessly, as there is only one view.
        /// </summary>
        public void ShowTranslationView(int view)
        {
            Show();
        }
        #endregion

        private void frmAllOrSelectedDlg_Load(object sender, EventArgs e)
        {
            // Only the position is remembered here, while the holes dialog passes PositionAndSize.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionOnly);
        }

        private void frmAllOrSelectedDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved on every close, whichever button ended the dialog.
            _UIPrefs.Save();
        }
    }
}
