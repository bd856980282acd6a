/*
 * A modal Yes/No dialog that carries one checkbox choice back to the caller. Execute builds and
 * shows the form, then reads the checkbox once the dialog closes. When a blast context exists,
 * Load has the preferences manager restore the form's position, size and checkbox state.
 * FormClosing saves them again unless the result is Cancel. For the translation check it reports a
 * single view, which simply shows the form.
 */
using System;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Properties;
using SHOTPlus.Services;

namespace Galmevo.CommonDesign
{
    // ReSharper disable once InconsistentNaming
    public class frmConfirmNewLoadingRuleDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Set up in the constructor; Load registers what it remembers and FormClosing saves it, so
        /// both depend on this instance.
        /// </summary>
        readonly UserInterfacePrefsMgr _UIPrefs;

        private System.ComponentModel.IContainer components;
        private SimpleButton btnNo;
        private SimpleButton btnYes;
        private CheckEdit chkPlaceBelowSelected;
        private LabelControl labelControl1;
        private PictureEdit pictureEdit1;

        /// <summary>
        /// Returns true only for Yes.
        /// </summary>
        public static bool Execute(System.Windows.Forms.IWin32Window owner, out Boolean belowSelected)
        {
            // The checkbox is read inside the using block because the form is disposed when the
            // block ends.
            using (frmConfirmNewLoadingRuleDlg dlg = new frmConfirmNewLoadingRuleDlg())
            {
                if (dlg.ShowDialog(owner) == System.Windows.Forms.DialogResult.Yes)
                {
                    belowSelected = dlg.chkPlaceBelowSelected.Checked;
                    return true;
                }
                else
                {
                    // An out parameter must be assigned on every path, so the checkbox state is
                    // reported even when the user declines.
                    belowSelected = dlg.chkPlaceBelowSelected.Checked;
                    return false;
                }
            }
        }

        public frmConfirmNewLoadingRuleDlg()
        {
            // Must run first so the checkbox and other controls exist before Load registers them
            // with _UIPrefs.
            InitializeComponent();

            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        #region Events


        private void frmConfirmNewLoadingRuleDlg_Load(object sender, EventArgs e)
        {
            // The image assignment below is also skipped when there is no blast context.
            if (BlastContext.Context == null)
                return; // Don't do UIPrefs in design mode!!

            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            // The restored checkbox value is what the caller receives unless the user changes it.
            _UIPrefs.RememberProperty(chkPlaceBelowSelected, "Checked");

            pictureEdit1.Image = Resources.Confirmation_Tick_32_x_32;
        }

        private void frmConfirmNewLoadingRuleDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
        }

        private void frmConfirmNewLoadingRuleDlg_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing from the title bar leaves the result as Cancel, so size, position and
            // checkbox state are saved only when Yes or No closes the dialog. Escape counts as No.
            if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
                return;

            _UIPrefs.Save();
        }

        #endregion Events
        #region IFormTranslationCheck

        public int GetNumTranslationViews()
        {
            // With only one view reported, ShowTranslationView ignores its view argument.
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        #endregion IFormTranslationCheck
        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons' DialogResult values close the modal form with Yes or No without click
        /// handlers. Enter maps to Yes through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfirmNewLoadingRuleDlg));
            btnNo = new SimpleButton();
            btnYes = new SimpleButton();
            chkPlaceBelowSelected = new CheckEdit();
            labelControl1 = new LabelControl();
            pictureEdit1 = new PictureEdit();
            ((System.ComponentModel.ISupportInitialize)chkPlaceBelowSelected.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).BeginInit();
            SuspendLayout();
            // 
            // btnNo
            // 
            resources.ApplyResources(btnNo, "btnNo");
            btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
            btnNo.Name = "btnNo";
            // 
            // btnYes
            // 
            resources.ApplyResources(btnYes, "btnYes");
            btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            btnYes.Name = "btnYes";
            // 
            // chkPlaceBelowSelected
            // 
            resources.ApplyResources(chkPlaceBelowSelected, "chkPlaceBelowSelected");
            chkPlaceBelowSelected.Name = "chkPlaceBelowSelected";
            chkPlaceBelowSelected.Properties.Caption = resources.GetString("chkPlaceBelowSelected.Properties.Caption");
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Options.UseTextOptions = true;
            labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // pictureEdit1
            // 
            resources.ApplyResources(pictureEdit1, "pictureEdit1");
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // frmConfirmNewLoadingRuleDlg
            // 
            AcceptButton = btnYes;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnNo;
            Controls.Add(pictureEdit1);
            Controls.Add(labelControl1);
            Controls.Add(chkPlaceBelowSelected);
            Controls.Add(btnNo);
            Controls.Add(btnYes);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmConfirmNewLoadingRuleDlg";
            ShowInTaskbar = false;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmConfirmNewLoadingRuleDlg_FormClosing);
            Load += new EventHandler(frmConfirmNewLoadingRuleDlg_Load);
            Shown += new EventHandler(frmConfirmNewLoadingRuleDlg_Shown);
            ((System.ComponentModel.ISupportInitialize)chkPlaceBelowSelected.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
