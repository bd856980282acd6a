/*
 * Shows the per-hole firing and timing data of the current blast for a wired i-kon logger, a
 * wireless WebGen encoder, a DragonDet blaster or an i-kon digital setup, and switches the
 * available actions to match. Update only marks the view dirty when timing, hookup or hole data is
 * invalidated. RefreshView always reconfigures the controls through ConfigureForWiredOrWireless,
 * and when dirty and visible it rebuilds the logger list, restores the previous selection and
 * loads the grid. LoadLoggerDetails fills the grid with export or import rows and sets the button
 * states. _ValidEBS and _EncoderInfos are filled by one method and read by another, and DataOwner
 * must hold an SPBlast before RefreshView runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;
using WF = System.Windows.Forms;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Control for viewing/editing existing firing/timing information for each hole in the blast.
    /// </summary>
    public partial class ucEBSFiringSummary : DevExpress.XtraEditors.XtraUserControl, IDataView, IucTranslationCheck
    {
        private const bool WEBGEN_FINGERPRINT = true;
        public const string UPLOAD_REPORT_NAME = "EBSUploadikon";
        public const string DIGITAL_UPLOAD_REPORT_NAME = "EBSUploadikonDigital";
        public const string DOWNLOAD_REPORT_NAME = "EBSDownloadikon";
        public const string DIGITAL_DOWNLOAD_REPORT_NAME = "EBSDownloadikonDigital";
        public const string UT_DOWNLOAD_REPORT_NAME = "EBSDownloadUni";
        public const string DRAGON_DOWNLOAD_REPORT_NAME = "EBSDownloadDD";
        public const string WEBGEN_REPORT_NAME100 = "EBSWebGen100";
        public const string WEBGEN_REPORT_NAME200 = "EBSWebGen200";
        public const string LoggerII_File_Extension = "lgf";
        public const int MAX_LOGGERII_FILENAME_LENGTH = 64;
        public const int MAX_LOGGERII_FILENAME_TITLE_LENGTH = 16;
        /// <summary>
        /// Composite format with two placeholders; for example, the arguments "A" and 7 give
        /// "SP5_A_7".
        /// </summary>
        public const string DOWNLOAD_FILENAME_FORMAT = "SP5_{0}_{1}";

        public const string CRYPTIC_KEY = "YOUR_KEY";
        public const string CRYPTIC_IV = "YOUR_IV_";

        bool WEBGEN_ENCRYPT = true;

        BaseEntityOwner _Owner;


        ToolManager _ToolManager;

        bool _WebGen;

        List<EncoderInfo> _EncoderInfos;

        string _UniqueID = "EBS_FIRING_SUMMARY";

        /// <summary>
        /// Starts true so that the first visible RefreshView builds the logger list. Update sets it
        /// again and RefreshView clears it once the list is rebuilt.
        /// </summary>
        bool _NeedsUpdate = true;

        /// <summary>
        /// Null whenever the owner is not an SPBlast. The methods here dereference it without
        /// checks, so any other owner makes RefreshView throw.
        /// </summary>
        private SPBlast _Blast { get { return _Owner as SPBlast; } }

        private List<Galmevo.SPReporting.Classes.RPTEBSLogger> _ReportData =
            new List<Galmevo.SPReporting.Classes.RPTEBSLogger>();

        private Galmevo.SPReporting.Classes.RPTEBSLoggerHeader _Header =
            new Galmevo.SPReporting.Classes.RPTEBSLoggerHeader();

        /// <summary>
        /// Re-read from the blast on every rebuild in RefreshView; it supplies the logger list
        /// entries for the non-WebGen path.
        /// </summary>
        private List<SPEBSLeadin> _Leadins;

        public int SelectedLoggerID { get; set; }

        public string RecentFolder { get; set; }

        /// <summary>
        /// Raised only while RefreshView rebuilds the logger type items, and cleared in a finally
        /// block so that an exception cannot leave it set.
        /// </summary>
        private bool _ChangingLoggers = false;

        /// <summary>
        /// Result of the last ValidEBSIds check in LoadLoggerDetails. It stays false until a leadin
        /// has been loaded, and ConfigureForWiredOrWireless uses it to enable the wired logger
        /// button.
        /// </summary>
        private bool _ValidEBS;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ucEBSFiringSummary()
        {
            InitializeComponent();
            ApplyUIClasses();

            // The restore button is only offered in the alpha test configuration.
            btnRestoreIDs.Visible = AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha;
        }

        /// <summary>
        /// Derives three device flags from the blast defaults (DragonDet, wireless and i-kon
        /// digital), with wired i-kon loggers as the remaining case, and sets visibility, enabling,
        /// captions and list items from them. RefreshView calls it every time, even when no data
        /// reload follows.
        /// </summary>
        private void ConfigureForWiredOrWireless()
        {
            bool lbWireless = _Blast.SPDefaultValues.IsWireless();
            bool isDragon = _Blast.SPDefaultValues.IsDragonDet();
            bool isIkonDigital = _Blast.SPDefaultValues.IsIkonDigital();

            // Cosmos plan must be synced and defined to transfer ikon data
            var isCosmosPlanSynced = _Blast.BlastHeader.CosmosSettings != null
                                     && _Blast.BlastHeader.CosmosSettings.SiteID != Guid.Empty
                                     && _Blast.BlastHeader.CosmosSettings.PlanID != Guid.Empty;

            // Only the two WebGen blaster models count as WebGen. Encoder info is fetched for them
            // alone, so _EncoderInfos keeps its previous value, possibly null, for any other
            // model.
            _WebGen = (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                          _Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200);
            if (_WebGen)
            {
                _EncoderInfos = _Blast.GetEncoderInfo();
            }

            // Read before rg_UpDown is reset further down; the reset to export for wireless
            // encoders clears it too, so the encoder button caption follows the forced export.
            bool importEncoder = rg_UpDown.SelectedIndex == 1;

            rg_UpDown.Visible = isDragon == false;
            lbl_FirmwareVersion.Visible = isDragon == false;

            //disable logger type options as these operations are performed based on connected devices.
            cbxLoggerType.Enabled = (lbWireless == false && isDragon == false);
           

            // Drx, booster, deck, detonator position and depth columns apply only to wireless
            // encoders and are hidden otherwise.
            gridView1.Columns["DrxID"].Visible = lbWireless;
            gridView1.Columns["BoosterID"].Visible = lbWireless;
            gridView1.Columns["DeckNum"].Visible = lbWireless;
            gridView1.Columns["DetPosition"].Visible = lbWireless;
            gridView1.Columns["Depth"].Visible = lbWireless;

            // The COM port label and the EBS preferences button are shown only for wired
            // non-Dragon loggers.
            labComPort.Visible = (lbWireless == false && isDragon == false);
            labComPort.Enabled = (lbWireless == false && isDragon == false);

            btnEBSPrefs.Enabled = (lbWireless == false && isDragon == false);
            btnEBSPrefs.Visible = (lbWireless == false && isDragon == false);

            // Wireless loggers only use the WebGen import
            btnImportExportForLogger.Enabled = (lbWireless == false && isIkonDigital == false && isDragon == false);
            btnImportExportForLogger.Visible = (lbWireless == false && isIkonDigital == false && isDragon == false);

            btnImportExportForEncoder.Visible = lbWireless;
            btnImportExportForEncoder.Enabled = lbWireless;

            btnExportToFile.Visible = isDragon;
            btnExportToFile.Enabled = isDragon;

            btnImportExportForCloud.Visible = isIkonDigital;
            btnImportExportForCloud.Enabled = isIkonDigital && isCosmosPlanSynced;
            // The hint explains the disabled cloud button, so it appears only for i-kon digital
            // blasts whose Cosmos plan is not synced. In every other case it is empty.
            btnImportExportForCloud.ToolTip = isIkonDigital && isCosmosPlanSynced == false
                                                  ? StrResources.stIkonDigitalImportButtonHint
                                                  : "";

            btnImportExportToFile.Visible = isIkonDigital;
            btnImportExportToFile.Enabled = isIkonDigital;

            btnPreview.Visible = true;
            btnPrintAll.Visible = true;

            // This second assignment decides the firmware label: it ends visible for wired and
            // Dragon setups and hidden for wireless ones, whatever the earlier assignment set.
            lbl_FirmwareVersion.Visible = lbWireless == false;

            if (isDragon)
            {
                lbl_LoggerName.Text = StrResources.stBlasterData;
                labelLoggerType.Text = StrResources.stLeadinType;
            }
            else if (lbWireless)
            {
                lbl_LoggerName.Text = BlastContext.Context.GIDName;
                labelLoggerType.Text = StrResources.stEncoderType;
            }
            else
            {
                if (_Blast.SPDefaultValues.IsUnitronic())
                {
                    lbl_LoggerName.Text = StrResources.stUnitronicScanner;
                }
                else
                {
                    lbl_LoggerName.Text = StrResources.stLoggerData;
                }

                labelLoggerType.Text = StrResources.stLeadinType;
            }

            // Item 0 is export and item 1 is import. The captions name an encoder or a logger
            // depending on the wireless flag.
            rg_UpDown.Properties.Items[0].Description = lbWireless ? StrResources.stExportEncoder : StrResources.stExportLogger;
            rg_UpDown.Properties.Items[1].Description = lbWireless ? StrResources.stImportEncoder : StrResources.stImportLogger;
            if (lbWireless)
            {
                // Wireless encoders can only be exported to, so the import option is disabled and
                // the selection is forced back to export.
                rg_UpDown.Properties.Items[1].Enabled = false;
                rg_UpDown.SelectedIndex = 0;
                importEncoder = false;
            }
            else
            {
                rg_UpDown.Properties.Items[1].Enabled = true;
            }

            // The type list is rebuilt from scratch on each call, so it never keeps entries from a
            // previous device type.
            cbxLoggerType.Properties.Items.Clear();
            if (lbWireless)
            {
                if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                {
                    cbxLoggerType.Properties.Items.Add(StrResources.stWebGen100Encoder);
                }
                if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                {
                    cbxLoggerType.Properties.Items.Add(StrResources.stWebGen200Encoder);
                }

                btnImportExportForEncoder.Text = importEncoder ? StrResources.stImportEncoder : StrResources.stExportEncoder;
            }
            else if (isDragon)
            {
                cbxLoggerType.Properties.Items.Add(StrResources.stDragonDetLogger);
            }
            else
            {
                cbxLoggerType.Properties.Items.Add("i-kon logger I");
                if (QuateLio.SPFeatures.AllowLoggerII)
                {
                    cbxLoggerType.Properties.Items.Add("i-kon logger II");
                }

                // Overrides the enabling set earlier: for wired loggers the button follows the EBS
                // ID check of the leadin loaded most recently.
                btnImportExportForLogger.Enabled = _ValidEBS;
                btnImportExportForLogger.Visible = !_Blast.SPDefaultValues.IsIkonDigital();
            }

            btnExportWebGen.Visible = lbWireless;
        }
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }
        [Browsable(false)]
        public IEntityOwner DataOwner { get { return _Owner; } set { _Owner = (BaseEntityOwner)value; } }
        [Browsable(false)]
        public ToolManager ToolManager { get { return _ToolManager; } set { _ToolManager = value; } }

        /// <summary>
        /// Records only that a reload is needed. The actual work waits for the next RefreshView
        /// while the control is visible.
        /// </summary>
        public void Update(IInvalidationSet mask)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_EBSTIMINGOBJ) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_HOOKUP) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_HOLEDATA))
            {
                _NeedsUpdate = true;
            }
        }

        /// <summary>
        /// The controls are reconfigured on every call. Data is reloaded only when something was
        /// invalidated and the control is visible, so a hidden view stays dirty until a later
        /// refresh.
        /// </summary>
        public void RefreshView()
        {
            ConfigureForWiredOrWireless();

            if (_NeedsUpdate && Visible)
            {
                // Raised before the logger type items are cleared and re-added, and lowered in the
                // finally block.
                _ChangingLoggers = true;

                _Leadins = _Blast.GetEBSLeadins();

                try
                {
                    cbxLoggerType.Properties.Items.Clear();
                    cbxLoggerType.Properties.Items.Add("i-kon logger I");
                    if (QuateLio.SPFeatures.AllowLoggerII)
                    {
                        cbxLoggerType.Properties.Items.Add("i-kon logger II");
                    }
                }
                finally
                {
                    _ChangingLoggers = false;
                }

                // Keeps the ID of the selected logger or encoder, or -1 if nothing is selected, so
                // the same entry can be selected again after the list is rebuilt.
                int payload = -1;
                if (cb_Loggers.SelectedItem != null)
                    payload = ((ListItemHelper<int>)cb_Loggers.SelectedItem).Payload;

                cb_Loggers.Properties.Items.Clear();

                // WebGen blasts list their encoders and every other blast lists its leadins. Each
                // entry is shown by its abbreviation and carries the ID as its payload.
                if (_WebGen)
                {
                    foreach (EncoderInfo si in _EncoderInfos)
                    {
                        cb_Loggers.Properties.Items.Add(
                            new ListItemHelper<int>(_Blast.SPDefaultValues.EBSLoggerAbbrev(si.EncoderId), si.EncoderId));
                    }
                }
                else
                {
                    foreach (SPEBSLeadin si in _Leadins)
                    {
                        cb_Loggers.Properties.Items.Add(
                            new ListItemHelper<int>(_Blast.SPDefaultValues.EBSLoggerAbbrev(si.ID), si.ID));
                    }
                }


                // For example, if ID 3 was selected and the rebuilt list holds IDs 1 and 2, no
                // match is found. The check below then selects the first entry, or leaves nothing
                // selected if the list is empty.
                cb_Loggers.SelectedIndex = ListItemHelper<int>.FindInList(cb_Loggers.Properties.Items, payload);

                // select first logger if the previous one not found
                if ((cb_Loggers.SelectedIndex < 0) && (cb_Loggers.Properties.Items.Count > 0))
                    cb_Loggers.SelectedIndex = 0;

                // With no direction chosen yet, the view defaults to item 0, which is export.
                if (rg_UpDown.SelectedIndex < 0)
                {
                    rg_UpDown.SelectedIndex = 0;
                }

                // Cleared before the grid is populated, so a later Update is the only thing that
                // marks the view dirty again.
                _NeedsUpdate = false;

                if (cb_Loggers.SelectedItem != null)
                {
                    populateGrid(((ListItemHelper<int>)cb_Loggers.SelectedItem).Payload);
                }
                else
                {
                    // With an empty list, -1 is passed so the grid is still refreshed when no
                    // logger exists.
                    populateGrid(-1);
                }
            }
        }

        /// <summary>
        /// Update visual status and set user interface edit constraints.
        /// </summary>
        public void ApplyUIClasses()
        {
            UIEditControlsMgr.SetUIEditor(gd_LoggerData);
        }


        /// <summary>
        /// Refresh the Grid of data for the Logger.
        /// </summary>
        /// <param name="_loggerId">Logger ID for refreshing</param>
        void LoadLoggerDetails(int _loggerId)
        {
            // The grid is cleared first, so every early return below leaves it empty instead of
            // showing the previous logger's rows.
            gd_LoggerData.DataSource = null;

            // The WebGen branch looks up the encoder in _EncoderInfos, which is filled only for
            // WebGen models.
            if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                EncoderInfo ei = _EncoderInfos.Find(x => x.EncoderId == _loggerId);
                // For an unknown encoder ID, such as -1 from an empty list, the grid is cleared
                // and the transfer, preview and print buttons are disabled.
                if (ei == null)
                {
                    gd_LoggerData.DataSource = null;
                    gd_LoggerData.RefreshDataSource();

                    btnImportExportForLogger.Enabled = false;

                    btnImportExportForEncoder.Enabled = false;

                    btnPreview.Enabled = false;
                    btnPrintAll.Enabled = false;
                }
                else
                {
                    btnImportExportForLogger.Enabled = false;

                    btnImportExportForEncoder.Enabled = true;

                    btnPreview.Enabled = true;
                    btnPrintAll.Enabled = true;

                    // Any index other than 1 counts as export, so an unset selection of -1 also
                    // loads export data.
                    if (rg_UpDown.SelectedIndex != 1)
                    {
                        // Export
                        gd_LoggerData.DataSource = MakeExportData(_loggerId);
                    }
                    else
                    {
                        //Import
                        gd_LoggerData.DataSource = MakeImportData(_loggerId);
                    }
                }
            }
            else
            {
                // DragonDet blasters only export, so the import and export direction is not
                // consulted here.
                if (BlastContext.Context.SPDefaultValues.IsDragonDet())
                {
                    // Export Only
                    SPEBSLeadin leadin = _Blast.GetEBSLeadin(_loggerId);
                    if (leadin == null)
                    {
                        gd_LoggerData.DataSource = null;
                        gd_LoggerData.RefreshDataSource();

                        btnExportToFile.Enabled = false;

                        btnPreview.Enabled = false;
                        btnPrintAll.Enabled = false;
                    }
                    else
                    {
                        // The export button requires valid EBS IDs, while preview and print are
                        // enabled whenever the leadin exists.
                        _ValidEBS = leadin.ValidEBSIds(out var message);

                        btnExportToFile.Enabled = _ValidEBS;

                        btnPreview.Enabled = true;
                        btnPrintAll.Enabled = true;

                        // A leadin with no entries leaves the grid empty but keeps the buttons
                        // enabled as set above.
                        if (leadin.Count < 1)
                            return;

                        // Export
                        gd_LoggerData.DataSource = MakeExportData(_loggerId);
                    }
                }
                else
                {
                    SPEBSLeadin leadin = _Blast.GetEBSLeadin(_loggerId);
                    if (leadin == null)
                    {
                        gd_LoggerData.DataSource = null;
                        gd_LoggerData.RefreshDataSource();

                        btnImportExportForLogger.Enabled = false;

                        btnImportExportForEncoder.Enabled = false;

                        btnPreview.Enabled = false;
                        btnPrintAll.Enabled = false;
                    }
                    else
                    {
	                    // Only the pass or fail result matters here, and it also feeds the button
	                    // state that ConfigureForWiredOrWireless sets on the next refresh.
	                    _ValidEBS = leadin.ValidEBSIds(out _);

                        btnImportExportForLogger.Enabled = _ValidEBS;

                        btnImportExportForEncoder.Enabled = false;

                        btnPreview.Enabled = true;
                        btnPrintAll.Enabled = true;

                        // Import shows data uploaded from the logger and returns early when none
                        // exists. Export requires the leadin itself to have entries.
                        if (rg_UpDown.SelectedIndex == 1)
                        {
                            //Import
                            if (leadin.UploadedData.Count < 1)
                                return;

                            gd_LoggerData.DataSource = MakeImportData(_loggerId);
                        }
                        else
                        {
                            // Export
                            if (leadin.Count < 1)
                                return;

                            gd_LoggerData.DataSource = MakeExportData(_loggerId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null selection, for example while the list is cleared, is ignored, so the grid reloads
        /// only for a real logger or encoder ID.
        /// </summary>
        private void cb_Loggers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cb_Loggers.SelectedItem != null)
            {
                populateGrid(((ListItemHelper<int>)cb_Loggers.SelectedItem).Payload);
            }
        }
    }
}
