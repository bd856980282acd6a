using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPCommon.Forms
{
    // The members of the firing summary its other pieces and its designer call that no folder
    // holds: the grid's rows (the logger report's rows) and the buttons' handlers.
    // Its logger and blaster names are CDDefinitions' as the rest of the program uses them: the
    // Logger II (file) logger is IKON_LOGGER_II (SPEBSLeadin.ConfirmLoggerType keeps it) and its
    // transfer file is written by SPLogger as LoggerIITextFile; reload is ShotLoc, one detonator
    // ikon, the 522 logger IKON_LOGGER_522D, DragonDet DRAGONDET; WebGen WEBGEN_100/200, ikon
    // digital BLASTER_3000_RDI. Blasters CDDefinitions does not declare (xDCM2-6, E3, Trojan,
    // Fortress, Blue) are compared by name.
    public partial class ucEBSFiringSummary
    {
        /// <summary>The rows of the timing sent to a logger, as its export report lists them.</summary>
        private List<RPTEBSLogger> MakeExportData(int loggerId)
        {
            GetExportReport(loggerId);
            return _ReportData;
        }

        /// <summary>The rows a logger's log gave back, as its import report lists them.</summary>
        private List<RPTEBSLogger> MakeImportData(int loggerId)
        {
            GetImportReport(loggerId);
            return _ReportData;
        }

        private void gridView1_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Depths are shown to the centimetre.
            if (e.Column.FieldName == "Depth" && e.Value is double depth)
                e.DisplayText = depth.ToString("0.00");
        }

        // The file buttons run the logger transfer of the selected logger: a Logger II file logger
        // writes its download file and reads its log file.
        private void btnExportToFile_Click(object sender, EventArgs e) => btnImportExportForLogger_Click(sender, e);

        private void btnImportExportToFile_Click(object sender, EventArgs e) => btnImportExportForLogger_Click(sender, e);

        // The cloud, WebGen encoder and ID restore transfers are in no folder of this program.
        private void btnImportExportForCloud_Click(object sender, EventArgs e) => NotInThisProgram(btnImportExportForCloud.Text);

        private void btnExportWebGen_Click(object sender, EventArgs e) => NotInThisProgram(btnExportWebGen.Text);

        private void btnImportExportForEncoder_Click(object sender, EventArgs e) => NotInThisProgram(btnImportExportForEncoder.Text);

        private void btnRestoreIDs_Click(object sender, EventArgs e) => NotInThisProgram(btnRestoreIDs.Text);

        private void simpleButton2_Click(object sender, EventArgs e) => NotInThisProgram(simpleButton2.Text);

        private void NotInThisProgram(string what)
        {
            XtraMessageBox.Show(ParentForm, string.Format("{0}: this transfer is not part of this program.", what), Properties.StrResources.stEBSUpload);
        }
    }
}
