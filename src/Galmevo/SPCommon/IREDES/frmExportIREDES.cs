/*
 * Shows a modal dialog of IREDES export options, then asks for an XML path and passes the blast
 * and the chosen options to SPIredesInterface.ExportIredesDataSPi. Execute is the entry point; it
 * reads the version, the coordinate system and both check boxes only after OK and before the form
 * is disposed. The line-feed check box and the window position and size are restored on load and
 * saved on closing through the preferences manager.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galmevo.IREDES;
using Galmevo.SPCommon.Classes;
using static Galmevo.SPCommon.Classes.SPIredesInterface;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Calnoza.WinForms;
using SHOTPlus.Services;

namespace Galmevo.SPCommon.IREDES {
  public partial class frmExportIredes : XtraForm, IFormTranslationCheck {
    readonly UserInterfacePrefsMgr _UIPrefs;

    public static bool Execute(IWin32Window owner, SPBaseBlast blast) {
      using (frmExportIredes f = new frmExportIredes()) {
        // Cancel pressed
        if (f.ShowDialog(owner) != DialogResult.OK) {
          // Cancel here ends the export before any file dialog appears; false tells the caller
          // nothing was written.
          return false;
        }
        // Ok pressed
        return ExportIredes(blast, f.GetVersion(), f.checkHoleIdToName.Checked, f.GetCoordinateSystem(), f.checkIncludeLinefeeds.Checked);
      }
    }
    public frmExportIredes() {
      InitializeComponent();
      _UIPrefs = new UserInterfacePrefsMgr(this);
    }

    private void frmExportIredes_Load(object sender, EventArgs e) {
      _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
      _UIPrefs.RememberProperty(checkIncludeLinefeeds, "Checked");
      // This runs after the remembered properties are registered and is not itself remembered, so
      // every opening starts on index 1, which GetCoordinateSystem maps to YXZ.
      radioGroup2.SelectedIndex = 1;
    }

    private void frmExportIredes_Shown(object sender, EventArgs e) {
      AnalyticsService.Instance.TrackFormView(this);
    }

    private void frmExportIredes_FormClosing(object sender, FormClosingEventArgs e) {
      _UIPrefs.Save();
    }

    private static bool ExportIredes(SPBaseBlast blast, DocumentVersion version, bool holeIdToName,
      ExportCoordinateSystem exportCoordinateSystem = ExportCoordinateSystem.YXZ, bool excludeCRinchecksum = false) {
      using (SaveFileDialog sfd = new SaveFileDialog()) {
        sfd.DefaultExt = "xml";
        sfd.Filter = Utilities.BuildFilter(StrResources.stIredesFiles, "*.xml");
        sfd.Title = StrResources.stIredesSaveDialogCaption;
        // A cancelled save dialog also returns false, so Execute returns true only once a path is
        // chosen and the export call has returned.
        if (sfd.ShowDialog() != DialogResult.OK) {
          return false;
        }
        SPIredesInterface.ExportIredesDataSPi(blast, sfd.FileName, version, holeIdToName, exportCoordinateSystem, excludeCRinchecksum);
        return true;
      }
    }

    DocumentVersion GetVersion() {
      if (radioGroup1.SelectedIndex == 0) return Versions.Version_1_0;
      if (radioGroup1.SelectedIndex == 1) return Versions.Version_1_2;
      if (radioGroup1.SelectedIndex == 2) return Versions.Version_1_3;

      // Any other index, such as -1 with nothing selected, falls back to version 1.3.
      return Versions.Version_1_3;
    }
    ExportCoordinateSystem GetCoordinateSystem() {
      if (radioGroup2.SelectedIndex == 0) return ExportCoordinateSystem.XYZ;
      if (radioGroup2.SelectedIndex == 1) return ExportCoordinateSystem.YXZ;

      return ExportCoordinateSystem.YXZ;
    }
    #region IFormTranslationCheck Members

    public int GetNumTranslationViews() {
      return 1;
    }

    public void ShowTranslationView(int view) {
      Show();
    }

    #endregion

  }
}
