/*
 * Shows a modal options dialog where the user picks an IREDES document version and whether hole
 * IDs are written as hole names, then checks the blast's holes and writes an XML file chosen in a
 * save dialog. Three static entry points create and dispose their own dialog: Execute runs a full
 * export, ExecuteOptionsOnly only returns the chosen options, and ExecuteMdcu fixes the version at
 * 1.2 and adds loading checks before an MDCU export. Each export runs in a fixed order: the
 * options dialog returns OK, then hole-ID checks run if the box is ticked, then MDCU checks run,
 * then the save dialog opens, then the export call. The form's position and size are restored on
 * Load and saved on FormClosing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;

using DevExpress.XtraEditors;

using Calnoza.WinForms;

using Galmevo.IREDES;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.SPTunnels;
using Galmevo.SPTunnels.Entities;
using Galmevo.CommonDesign;



namespace Galmevo.SPTunnels.IREDES
{
    public partial class frmExportIredes : XtraForm, IFormTranslationCheck
    {
        // Index of each IREDES version in radioGroup1, in the order the designer adds them.
        enum DocumentVersions { Version_1_0, Version_1_2, Version_1_3 }

        /// <summary>
        /// Only Execute and ExecuteMdcu set this. It stays null under ExecuteOptionsOnly, and the
        /// instance ValidateMdcu reads it.
        /// </summary>
        SPTBlast _Blast;
        UserInterfacePrefsMgr _UIPrefs;

        /// <summary>
        /// Returns true only when the options dialog is accepted, validation passes and a file name
        /// is confirmed. Validation runs after the options dialog has closed, so a failed check
        /// ends the whole export rather than returning to the options.
        /// </summary>
        public static bool Execute(System.Windows.Forms.IWin32Window owner, SPTBlast blast)
        {
            using (var dlg = new frmExportIredes())
            {
                dlg._Blast = blast;

                if (dlg.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
                    return false;

                if (dlg.checkHoleIdToName.Checked)
                    if (!ValidateHoleIds(owner, blast))
                        return false;

                // The controls are still readable here because the dialog is disposed only when
                // the using block ends.
                return ExportIredes(blast, dlg.GetVersion(), dlg.checkHoleIdToName.Checked);
            }
        }

        public static Boolean ExecuteOptionsOnly( System.Windows.Forms.IWin32Window owner, out DocumentVersion version, out bool holeIdAsName )
        {
            using (var dlg = new frmExportIredes())
            {
                // Fixing the index at 1.2 and disabling the group means GetVersion always yields
                // 1.2 when the dialog is accepted.
                dlg.radioGroup1.SelectedIndex = (int) DocumentVersions.Version_1_2;
                dlg.radioGroup1.Enabled = false;

                if (dlg.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK) {
                    // Out parameters must be assigned on every path, so a cancelled dialog reports
                    // 1.0 and false alongside the false result.
                    version = Versions.Version_1_0;
                    holeIdAsName = false;
                    return false;
                }

                version = dlg.GetVersion();
                holeIdAsName = dlg.checkHoleIdToName.Checked;

                return true;
            }
        }

        public static bool ExecuteMdcu(System.Windows.Forms.IWin32Window owner, SPTBlast blast) {
            using (var dlg = new frmExportIredes()) {
                dlg._Blast = blast;
                dlg.radioGroup1.SelectedIndex = (int) DocumentVersions.Version_1_2;
                dlg.radioGroup1.Enabled = false;

                if (dlg.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
                    return false;

                if (dlg.checkHoleIdToName.Checked) {
                    if (!ValidateHoleIds(owner, blast))
                        return false;
                }

                // This check runs after the hole-ID checks, so an ID problem stops the export
                // before any loading prompt appears.
                if (!dlg.ValidateMdcu())
                    return false;

                return ExportMdcu(blast, dlg.GetVersion(), dlg.checkHoleIdToName.Checked);
            }
        }

        public frmExportIredes()
        {
            // The prefs manager is created after InitializeComponent, so the form's controls
            // already exist when it attaches.
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        private void frmExportIredes_Load(object sender, EventArgs e)
        {
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
        }

        #region Analytics

        private void frmExportIredes_Shown(object sender, EventArgs e)
        {
            SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
        }
        #endregion

        private void frmExportIredes_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            _UIPrefs.Save();
        }

        /// <summary>
        /// The save dialog has no owner. If it is cancelled, the method returns false and nothing
        /// is written. Otherwise the current local time is passed to the export along with the
        /// chosen file.
        /// </summary>
        private static bool ExportIredes( SPTBlast blast, DocumentVersion version, bool holeIdToName )
        {
            using (var dlg = new System.Windows.Forms.SaveFileDialog())
            {
                dlg.DefaultExt = "xml";
                dlg.Filter = Utilities.BuildFilter(strResources.stIredesFiles, "*.xml");
                dlg.Title = strResources.stIredesSaveDialogCaption;

                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;

                SPTIredesInterface.ExportIredesDataSPT(blast, dlg.FileName, version, DateTime.Now, null, holeIdToName, false);

                return true;
            }
        }

        /// <summary>
        /// Uses the same save-dialog steps as ExportIredes but calls the MDCU writer, which takes
        /// no final flag.
        /// </summary>
        private static bool ExportMdcu( SPTBlast blast, DocumentVersion version, bool holeIdToName ) {
            using (var dlg = new System.Windows.Forms.SaveFileDialog()) {
                dlg.DefaultExt = "xml";
                dlg.Filter = Utilities.BuildFilter(strResources.stIredesFiles, "*.xml");
                dlg.Title = strResources.stIredesSaveDialogCaption;

                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;


                SPTIredesInterface.ExportIredesDataMDCU(blast, dlg.FileName , version, DateTime.Now, null, holeIdToName);

                return true;
            }
        }

        /// <summary>
        /// Maps the radio index to a version. Any other index, such as -1 when nothing is selected,
        /// falls back to 1.0.
        /// </summary>
        DocumentVersion GetVersion() {
            switch (radioGroup1.SelectedIndex) {
                case (int) DocumentVersions.Version_1_0:
                    return Versions.Version_1_0;
                case (int) DocumentVersions.Version_1_2:
                    return Versions.Version_1_2;
                case (int) DocumentVersions.Version_1_3:
                    return Versions.Version_1_3;
            }

            return Versions.Version_1_0;
        }

        /// <summary>
        /// Runs three checks in order on SPTHole entries only. An ID of "0" only asks Yes/No, and
        /// answering Yes lets it through. A null or empty ID is an error. A repeated ID is an
        /// error: with IDs "1", "2", "2", the group "2" has a count of 2, so the export stops.
        /// </summary>
        public static bool ValidateHoleIds(System.Windows.Forms.IWin32Window parent, SPTBlast _Blast) {

            if (_Blast.Holes().OfType<SPTHole>().Any(x => x.HoleID == "0")) {
                var x = XtraMessageBox.Show(parent, strResources.stExportIredesZeroHoleId, strResources.stConfirmation, System.Windows.Forms.MessageBoxButtons.YesNo);
                if (x == System.Windows.Forms.DialogResult.No)
                    return false;
            }


            if (_Blast.Holes().OfType<SPTHole>().Any(x => string.IsNullOrEmpty(x.HoleID)))
            {
                var result = XtraMessageBox.Show(parent, strResources.stExportIredesMissingHoleId, strResources.stError, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }

            var dups = _Blast.Holes().OfType<SPTHole>().GroupBy(x => x.HoleID);
            if (dups.Any(g => g.Count() > 1))
            {
                XtraMessageBox.Show(parent, strResources.stExportIredesDuplicateHoleId, strResources.stError, System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        private bool ValidateMdcu() {
            return ValidateMdcu(_Blast);
        }

        /// <summary>
        /// A blast where every hole has empty loading passes with no prompts.
        /// </summary>
        public static bool ValidateMdcu(SPTBlast _Blast) {
            if (_Blast.Holes().OfType<SPTHole>().Where(x => !x.Loading.IsEmpty).Count() == 0)
                return true; // this is a drill pattern

            // A warning the user can accept with OK. Holes listed here fail IsValidMdcuLoading, so
            // the toe and ejection checks below skip them.
            var nonMdcuHoles = _Blast.Holes().OfType<SPTHole>().Where(x => !x.Loading.IsEmpty && !x.Loading.IsValidMdcuLoading).Select(x => x.HoleID).ToList();
            if (nonMdcuHoles.Count > 0) {
                if (XtraMessageBox.Show(string.Join(Environment.NewLine,
                    Galmevo.SPTunnels.Properties.strResources.stMdcuExportValidation1,
                    string.Join(", ", nonMdcuHoles)),
                    strResources.stWarning, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Cancel)
                    return false;
            }


            // Both weights are rounded to 3 decimals before comparing, so 0.4996 against a minimum
            // of 0.5 becomes 0.5 and passes. Sorting by diameter orders the message lines.
            var minToeChargeHoles = _Blast.Holes().OfType<SPTHole>().Where(x => !x.Loading.IsEmpty && x.Loading.IsValidMdcuLoading && Math.Round(x.Loading.MdcuToeCharge.Weight, 3) < Math.Round(HoleLoading.MdcuMinToeCharge(x.Diameter), 3)).OrderBy(x => x.Diameter).ToList();
            if (minToeChargeHoles.Count > 0) {
                // Groups use the diameter rounded to a whole number with the default to-even
                // rounding, so 10.5 goes into group 10. The message then shows the minimum for
                // that rounded diameter.
                var query = minToeChargeHoles.GroupBy(x => Math.Round(x.Diameter), x=> x.HoleID, (key, g) => new { Diameter = key, Holes = g.ToList() });
                var msg = new StringBuilder();
                foreach( var item in query) {
                    msg.AppendLine(string.Format(Galmevo.SPTunnels.Properties.strResources.stMdcuExportValidation2, item.Diameter, HoleLoading.MdcuMinToeCharge(item.Diameter), string.Join(", ",item.Holes)));
                }
                // Unlike the previous warning, this one cannot be overridden; the export always
                // stops.
                XtraMessageBox.Show(msg.ToString(), strResources.stWarning);
                return false;
            }


            // The 0.2 minimum is compared without rounding, so 0.1999 fails.
            var minEjecChargeHoles = _Blast.Holes().OfType<SPTHole>().Where(x => !x.Loading.IsEmpty && x.Loading.IsValidMdcuLoading && x.Loading.MdcuEjectionCharge.Weight < 0.2).Select(x => x.HoleID).ToList();
            if (minEjecChargeHoles.Count > 0) {
                XtraMessageBox.Show(
                    string.Format(Galmevo.SPTunnels.Properties.strResources.stMdcuExportValidation3, string.Join(", ", minEjecChargeHoles))
                ,strResources.stWarning);
                return false;
            }

            return true;
        }

        #region IFormTranslationCheck Members

        /// <summary>
        /// Reports one translation view, and ShowTranslationView ignores its index and shows the
        /// form modelessly.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            this.Show();
        }

        /// <summary>
        /// These explicit implementations forward to the base Form members, so the interface can
        /// reach Hide, Close and Location directly.
        /// </summary>
        void IFormTranslationCheck.Hide()
        {
            base.Hide();
        }

        void IFormTranslationCheck.Close()
        {
            base.Close();
        }

        System.Drawing.Point IFormTranslationCheck.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }
        #endregion
    }
}
