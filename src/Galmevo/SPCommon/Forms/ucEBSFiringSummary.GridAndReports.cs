/*
 * Drives the EBS firing summary's grid and its report. populateGrid takes a logger id and picks
 * one of four layouts from the blast's default values: Unitronic, wireless, DragonDet, or the iKon
 * logger path. It shows or hides columns and controls to match, fills the count labels from logger
 * or encoder data, and then sets the logger-type combo. Changing the up/down radio group relabels
 * the import/export buttons and reruns populateGrid for the selected logger. The preview button
 * builds report rows and _Header through LoadLoggerDetailReport and passes them to SPReporting
 * under the name GetReportName picks.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GemBox.Spreadsheet;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.IkonDigitalData;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using QuateLio;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using Cosmos.Files.Contracts;
using Cosmos.PlanMetadata.Contracts;

namespace Galmevo.SPCommon.Forms
{
    public partial class ucEBSFiringSummary : DevExpress.XtraEditors.XtraUserControl, IDataView, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Lays out the grid and labels for one logger id. It also stores that id in
        /// SelectedLoggerID, so later handlers act on the same logger. _logger may be null; each
        /// use below checks it, and a null logger leaves the counts to the WebGen branches or
        /// unset. Index 0 of rg_UpDown is download/export and index 1 is upload/import, both here
        /// and in the other methods.
        /// </summary>
        private void populateGrid(int _loggerId)
        {
            // Count shown in the connected/uploaded label. Which branch fills it depends on
            // _WebGen and the up/down direction.
            int _files = 0;
            SPEBSLeadin _logger = _Blast.GetEBSLeadin(_loggerId);
            SelectedLoggerID = _loggerId;

            // Exactly one layout branch runs. The first match wins, so a setup that reports more
            // than one family takes the earliest (Unitronic, then wireless, then DragonDet).
            if (_Blast.SPDefaultValues.IsUnitronic())
            {
                lbl_LoggerName.Text = StrResources.stUnitronicScanner;
                lbl_FirmwareVersion.Visible = false;
                lbl_LoggedDets.Visible = false;
                btnRestoreIDs.Visible = false;
                chkUploadTimes.Visible = false;

                gridView1.Columns["Notes"].Visible = false;
                gridView1.Columns["LastCurrent"].Visible = false;
                gridView1.Columns["Timestamp"].Visible = false;
                gridView1.Columns["Longitude"].Visible = false;
                gridView1.Columns["Latitude"].Visible = false;
                gridView1.Columns["Flag"].Visible = false;
                gridView1.Columns["Status"].Visible = false;
                gridView1.Columns["DetID"].Visible = false;
                // The Unitronic layout keeps only the row number and the columns this block leaves
                // untouched. It does not renumber VisibleIndex the way the other branches do.
                gridView1.Columns["RowID"].Visible = true;
                gridView1.Columns["Detpos"].Visible = false;
                colExceptionComment.Visible = false;
                colExceptionReason.Visible = false;
                collgfComment.Visible = false;


                labComPort.Visible = false;
                btnEBSPrefs.Visible = false;
                btnImportExportForLogger.Visible = false;

                rg_UpDown.SelectedIndex = 0;  //download
                // Direction is forced to download before the radio group is hidden, so the count
                // labels further down take the download path.
                rg_UpDown.Visible = false;
                chkAllLoggers.Visible = false;
                labelLoggerType.Visible = false;
                cbxLoggerType.Visible = false;
                lbl_ConnectedDets.Visible = false;
                chkAllLoggers.Text = StrResources.stAllPaths;
            }
            else if (_Blast.SPDefaultValues.IsWireless())
            {
                lbl_LoggerName.Text = BlastContext.Context.GIDName;
                lbl_FirmwareVersion.Visible = true;
                lbl_LoggedDets.Visible = true;

                btnRestoreIDs.Visible = false;

                gridView1.Columns["RowID"].Visible = true;
                gridView1.Columns["DetID"].Visible = true;
                gridView1.Columns["Status"].Visible = true;
                gridView1.Columns["Flag"].Visible = true;
                gridView1.Columns["Notes"].Visible = false;

                // For wireless, upload mode alone decides whether the position, time and exception
                // columns appear.
                bool _IP = rg_UpDown.SelectedIndex == 1;
                // Chained assignment: every property in the chain receives _IP.
                gridView1.Columns["Latitude"].Visible = gridView1.Columns["Longitude"].Visible = gridView1.Columns["Timestamp"].Visible = colExceptionComment.Visible = colExceptionReason.Visible = _IP;


                gridView1.Columns["LastCurrent"].Visible = false;
                // This later assignment decides Notes for this branch, so Notes shows in upload
                // mode only.
                gridView1.Columns["Notes"].Visible = rg_UpDown.SelectedIndex == 1;
                collgfComment.Visible = false;

                // Packs the visible columns into consecutive VisibleIndex values in collection
                // order. For example, if columns 0, 2 and 3 are visible they get indexes 0, 1 and
                // 2, with no gaps left by the hidden ones.
                int _posCol = 0;
                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    if (gridView1.Columns[i].Visible)
                    {
                        gridView1.Columns[i].VisibleIndex = _posCol;
                        _posCol++;
                    }
                }
                btnImportExportForLogger.Visible = true;
                rg_UpDown.Visible = true;
                // The upload-times checkbox needs both upload mode and the design setting that
                // applies IDs and delays from uploads.
                chkUploadTimes.Visible = (rg_UpDown.SelectedIndex == 1 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
                // "All loggers" is offered only when the current logger is a Logger II.
                chkAllLoggers.Visible = (_logger != null && _logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II);
                labelLoggerType.Visible = true;
                cbxLoggerType.Visible = true;
                // The type combo is shown but read-only here. Only the iKon branch lets the user
                // change it.
                cbxLoggerType.Enabled = false;
                lbl_ConnectedDets.Visible = true;
                chkAllLoggers.Text = StrResources.stAllPaths;
            }
            else if (_Blast.SPDefaultValues.IsDragonDet())
            {
                lbl_LoggerName.Text = StrResources.stBlasterData;
                lbl_LoggedDets.Visible = false;

                btnRestoreIDs.Visible = false;
                chkUploadTimes.Visible = false;
                btnEBSPrefs.Visible = false;
                chkUploadTimes.Checked = false;
                labComPort.Visible = false;
                chkAllLoggers.Text = StrResources.stAllBlasters;

                gridView1.Columns["RowID"].Visible = true;
                gridView1.Columns["DetID"].Visible = false;
                gridView1.Columns["Detpos"].Visible = true;
                gridView1.Columns["Status"].Visible = false;
                gridView1.Columns["Flag"].Visible = false;
                gridView1.Columns["Notes"].Visible = false;

                gridView1.Columns["Timestamp"].Visible = gridView1.Columns["Longitude"].Visible = gridView1.Columns["Latitude"].Visible = false;  //not shown currently for downloads
                gridView1.Columns["LastCurrent"].Visible = false;
                colExceptionComment.Visible = false;
                colExceptionReason.Visible = false;
                collgfComment.Visible = false;

                int _posCol = 0;
                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    if (gridView1.Columns[i].Visible)
                    {
                        gridView1.Columns[i].VisibleIndex = _posCol;
                        _posCol++;
                    }
                }
                // _ValidEBS is true only for an existing logger whose EBS ids pass ValidEBSIds.
                // The out text describing bad ids is not used here.
                _ValidEBS = _logger != null && _logger.ValidEBSIds(out string _bad);
                // In DragonDet mode, export to file waits on valid ids.
                btnExportToFile.Enabled = _ValidEBS;
                rg_UpDown.Visible = false;
                chkUploadTimes.Visible = (rg_UpDown.SelectedIndex == 1 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
                // DragonDet also offers "all blasters" for its own logger type, besides Logger II.
                chkAllLoggers.Visible = (_logger != null && (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II || _logger.LoggerType == CDDefinitions.EBSLoggerType.DRAGONDET));
                labelLoggerType.Visible = true;
                cbxLoggerType.Visible = true;
                cbxLoggerType.Enabled = false;
                lbl_ConnectedDets.Visible = true;
            }
            else
            {
                lbl_LoggerName.Text = StrResources.stikonLogger;
                lbl_FirmwareVersion.Visible = true;
                lbl_LoggedDets.Visible = true;

                // The restore-IDs button appears only in the alpha test configuration.
                btnRestoreIDs.Visible = AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha;

                // The row number column appears only for the two Logger II types.
                gridView1.Columns["RowID"].Visible = (_logger != null && (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II_NS || _logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II));
                gridView1.Columns["DetID"].Visible = true;
                gridView1.Columns["Status"].Visible = true;
                gridView1.Columns["Flag"].Visible = true;
                gridView1.Columns["Notes"].Visible = false;

                bool _IP = false;
                if (_logger != null)
                {
                    // Position and time columns need upload mode and either a Logger II or a
                    // digital-path blaster. With no logger they stay hidden.
                    _IP = (rg_UpDown.SelectedIndex == 1 && (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II || _logger.LoggerType == CDDefinitions.EBSLoggerType.BLASTER_DIGITAL_PATH));
                }
                gridView1.Columns["Latitude"].Visible = gridView1.Columns["Longitude"].Visible = gridView1.Columns["Timestamp"].Visible
                                                      = _IP;


                gridView1.Columns["LastCurrent"].Visible = false;
                gridView1.Columns["Notes"].Visible = rg_UpDown.SelectedIndex == 1;
                // The LGF comment column appears only for uploads from a BLASTER_3000_RDI.
                collgfComment.Visible = rg_UpDown.SelectedIndex == 1 && BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI;
                colExceptionComment.Visible = false;
                colExceptionReason.Visible = false;

                int _posCol = 0;
                for (int i = 0; i < gridView1.Columns.Count; i++)
                {
                    if (gridView1.Columns[i].Visible)
                    {
                        gridView1.Columns[i].VisibleIndex = _posCol;
                        _posCol++;
                    }
                }

                _ValidEBS = _logger != null && _logger.ValidEBSIds(out string _bad);
                // Download/upload to the logger is enabled only with valid ids, and is hidden
                // altogether for iKon Digital.
                btnImportExportForLogger.Enabled = _ValidEBS;
                btnImportExportForLogger.Visible = !_Blast.SPDefaultValues.IsIkonDigital();
                rg_UpDown.Visible = true;
                chkUploadTimes.Visible = (rg_UpDown.SelectedIndex == 1 && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
                chkAllLoggers.Visible = (_logger != null && _logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II);
                labelLoggerType.Visible = true;
                cbxLoggerType.Visible = true;
                cbxLoggerType.Enabled = true;
                lbl_ConnectedDets.Visible = true;
                chkAllLoggers.Text = StrResources.stAllPaths;
            }

            // Runs after the family layout, so anything it sets for wired or wireless use is
            // applied on top of the choices above.
            ConfigureForWiredOrWireless();

            // A hidden "all loggers" box is cleared, so it cannot keep applying while the user
            // can't see it.
            if (!chkAllLoggers.Visible)
            {
                chkAllLoggers.Checked = false;
            }

            // Non-WebGen download: the label counts the logger's connected detonators, and the
            // firmware label is blanked.
            if (!this._WebGen && _logger != null && rg_UpDown.SelectedIndex == 0)
            {
                _files = _logger.Count;

                lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stNumConnectDets, _files);
                lbl_LoggedDets.Text = String.Format("{0} {1}", StrResources.stNumLoggedDets, _logger.HarnessLogCount);
                lbl_FirmwareVersion.Text = "";
            }
            else if (!this._WebGen && _logger != null && rg_UpDown.SelectedIndex == 1)
            {
                // Non-WebGen upload: the label counts uploaded records and shows the logger's
                // firmware.
                _files = _logger.UploadedData.Count;

                lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stUploadedDets, _files);
                lbl_LoggedDets.Text = String.Format("{0} {1}", StrResources.stNumLoggedDets, _logger.HarnessLogCount);
                lbl_FirmwareVersion.Text = StrResources.stFirmware + " " + _logger.Firmware;
            }
            else if (this._WebGen && this.rg_UpDown.SelectedIndex == 1)
            {
                if (cb_Loggers.SelectedItem != null)
                {
                    // The list payload is one less than the encoder id, so payload 0 looks up
                    // encoder 1. A missing encoder counts as 0.
                    int encoderId = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload + 1;
                    var _enc = _Blast.EncoderDataMgr.GetEncoderData(encoderId);
                    if (_enc == null)
                    {
                        _files = 0;
                    }
                    else
                    {
                        _files = _enc.UploadedData.Count;
                    }

                    lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stUploadedDets, _files);
                    lbl_LoggedDets.Text = String.Format("{0} {1}", StrResources.stNumEncoderDets, _files);
                    // Firmware shows only when the encoder data is an SPEBSLeadin. Otherwise the
                    // label reads the firmware caption followed by a space and nothing.
                    lbl_FirmwareVersion.Text = StrResources.stFirmware + " " + (_enc as SPEBSLeadin)?.Firmware;
                }
                else
                {
                    _files = 0;

                    lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stUploadedDets, _files);
                    lbl_LoggedDets.Text = String.Format("{0} {1}", StrResources.stNumEncoderDets, _files);
                    lbl_FirmwareVersion.Text = "";
                }
            }
            else if (this._WebGen)
            {
                lbl_LoggedDets.Text = "";
                lbl_FirmwareVersion.Text = "";

                if (cb_Loggers.SelectedItem != null)
                {
                    int encoderId = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload + 1;
                    var _enc = _Blast.EncoderDataMgr.GetEncoderData(encoderId);
                    if (_enc != null)
                    {
                        // WebGen download counts the encoder's detonator data instead of uploaded
                        // data.
                        _files = _enc.DetData.Count;
                    }
                    else
                    {
                        _files = 0;
                    }
                    lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stNumEncoderDets, _files);

                }
                else
                {
                    lbl_ConnectedDets.Text = "";

                    _files = 0;

                    lbl_ConnectedDets.Text = String.Format("{0} {1}", StrResources.stNumEncoderDets, _files);
                }
            }

            LoadLoggerDetails(_loggerId);
            // The COM port comes from user data under General/ComPort. When unset it falls back to
            // 2, giving "COM2".
            labComPort.Text = "COM" + (int)AppUtils.UserData.asInteger("General/ComPort", 2);

            if (_logger != null)
            {
                // The type is confirmed before it is mirrored into the combo.
                _logger.ConfirmLoggerType();
                // The flag is raised only while the combo index is set from code. The finally
                // block clears it even if setting the index throws.
                _ChangingLoggers = true;
                try
                {
                    switch (_logger.LoggerType)
                    {
                        case CDDefinitions.EBSLoggerType.IKON_LOGGER_II:
                            {
                                if (QuateLio.SPFeatures.AllowLoggerII)
                                {
                                    // Index 1 stands for Logger II and index 0 for every other
                                    // type.
                                    cbxLoggerType.SelectedIndex = 1;
                                }
                                else
                                {
                                    //This should never happen
                                    cbxLoggerType.SelectedIndex = 0;
                                }
                                break;
                            }
                        default:
                            {
                                cbxLoggerType.SelectedIndex = 0;
                                break;
                            }
                    }
                }
                finally
                {
                    _ChangingLoggers = false;
                }
            }
        }


        /// <summary>
        /// Relabels the four import/export buttons for the chosen direction. It then rebuilds the
        /// grid, because column visibility, counts and the upload-times box all depend on the
        /// direction. With no logger selected, only the labels change.
        /// </summary>
        private void rg_UpDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rg_UpDown.SelectedIndex == 0) //export list
            {
                btnImportExportForLogger.Text = StrResources.stDownload;
                btnImportExportForEncoder.Text = StrResources.stExportEncoder;
                btnImportExportForCloud.Text = StrResources.stIkonDigitalExportButton;
                btnImportExportToFile.Text = StrResources.stIkonDigitalExportToFileButton;
                chkUploadTimes.Visible = false;
            }
            else  //import list
            {
                btnImportExportForLogger.Text = StrResources.stUpload;
                btnImportExportForEncoder.Text = StrResources.stImportEncoder;
                // Set from the design setting alone here. populateGrid, which runs right after
                // when a logger is selected, narrows it further by logger family.
                chkUploadTimes.Visible = BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads;
                btnImportExportForCloud.Text = StrResources.stIkonDigitalImportButton;
                btnImportExportToFile.Text = StrResources.stIkonDigitalImportFromFileButton;
            }

            if (cb_Loggers.SelectedItem != null)
            {
                populateGrid((cb_Loggers.SelectedItem as ListItemHelper<int>).Payload);
            }
        }

        private void btn_Preview_Click(object sender, EventArgs e)
        {
            // Does nothing until a logger is selected. LoadLoggerDetailReport fills _Header and
            // _ReportData before SPReporting reads them.
            if (cb_Loggers.SelectedIndex > -1)
            {
                LoadLoggerDetailReport((cb_Loggers.SelectedItem as ListItemHelper<int>).Payload);
                LogFile.Add(LogLevel.Information, "Previewing report " + GetReportName());
                SPReporting.DoEBSLoggerReport(_Blast, _Header, _ReportData, GetReportName());
            }
        }

        #region Report Functions

        /// <summary>
        /// Picks the report layout. Wireless comes first and ignores direction: a WEBGEN_100 gets
        /// the 100 report and any other wireless model gets the 200 report. Otherwise upload picks
        /// the digital or general upload report by blaster model. Download then tries Unitronic,
        /// DragonDet and BLASTER_3000_RDI in that order before the general download report. For
        /// example, a non-wireless RDI blaster in upload mode gets DIGITAL_UPLOAD_REPORT_NAME.
        /// </summary>
        private string GetReportName()
        {
            bool _isWebGen = _Blast.SPDefaultValues.IsWireless();
            bool _is100Blaster = _Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100;

            if (_isWebGen)
            {
                if (_is100Blaster)
                {
                    return WEBGEN_REPORT_NAME100;
                }
                return WEBGEN_REPORT_NAME200;
            }

            if (rg_UpDown.SelectedIndex == 1)
            {
                //uploading
                if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI)
                {
                    return DIGITAL_UPLOAD_REPORT_NAME;
                }
                return UPLOAD_REPORT_NAME;
            }

            if (_Blast.SPDefaultValues.IsUnitronic())
            {
                return UT_DOWNLOAD_REPORT_NAME;
            }
            if (_Blast.SPDefaultValues.IsDragonDet())
            {
                return DRAGON_DOWNLOAD_REPORT_NAME;
            }
            if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI)
            {
                return DIGITAL_DOWNLOAD_REPORT_NAME;
            }
            return DOWNLOAD_REPORT_NAME;
        }

        /// <summary>
        /// Chooses the row builder by direction: import rows for upload (index 1) and export rows
        /// for everything else.
        /// </summary>
        private void LoadLoggerDetailReport(int _loggerId)
        {
            if (rg_UpDown.SelectedIndex == 1)
            {
                GetImportReport(_loggerId);
                return;
            }


            GetExportReport(_loggerId);
        }
        #endregion

        /// <summary>
        /// WebGen 100 and 200 models build rows from encoder data. Every other model goes to the
        /// EBS path.
        /// </summary>
        private void GetImportReport(int _loggerId)
        {
            if (_Blast.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100 || BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                GetImportReport_WebGen(_loggerId);
                return;
            }
            GetImportReport_Ebs(_loggerId);
        }

        /// <summary>
        /// Fills _Header and then _ReportData with one row per encoder init point, in the order
        /// EncoderInitPoints returns them. If no encoder has this id, the method returns before
        /// touching either field, so both keep whatever they held before.
        /// </summary>
        private void GetImportReport_WebGen(int _loggerId)
        {
            int _seqNum = 1;
            string _id = "";
            // -1 marks that no earlier row exists yet. The increment column uses it.
            double _Delay = -1;
            string _holeId = "";

            var _encs = _Blast.GetEncoderInfo();
            var _enc = _encs.FirstOrDefault(x => x.EncoderId == _loggerId);

            if (_enc == null)
            {
                return;
            }

            // Header totals for detonator counts and first/last times come from EncoderTotals for
            // this encoder.
            _Blast.EncoderTotals(_enc, out int _numDets, out int _loggedDets, out int _missingDets, out int _firstTime, out int _lastTime);

            _Header.LoggerSerial = String.Format("#{0}", "");
            _Header.Mode = "";
            _Header.NumDets = _numDets;
            _Header.Firmware = "";
            _Header.Fired = " - ";
            _Header.Current = 0;
            _Header.NumLogDets = _loggedDets;
            _Header.MissingDets = _missingDets;
            _Header.FirstTime = _firstTime;
            _Header.LastTime = _lastTime;
            // The logger label is the abbreviation of the id passed in, not a serial; serial, mode
            // and firmware are left blank.
            _Header.LoggerID = BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_loggerId);
            _Header.HarnessLen = 0;

            // Rows go into a local list that hides the field. The field is replaced only after the
            // loop finishes, at the end.
            List<RPTEBSLogger> _ReportData = new List<RPTEBSLogger>();
            _holeId = "";
            _Delay = -1;

            var _initPts = _Blast.EncoderInitPoints(_enc);

            foreach (EncoderInitPoint _ptAndDet in _initPts)
            {
                RPTEBSLogger _data = new RPTEBSLogger();
                _data.ID = _seqNum;
                // The iKon id is shown as uppercase hex; for example, 255 becomes "FF".
                _id = String.Format("{0:x}", _ptAndDet.InitPt.IkonID).ToUpper();
                _data.Flag = SPEBSLeadin.IkonFlag(_ptAndDet.InitPt.IkonFlag);
                // A defined id with flag 255 shows no flag text.
                if (_ptAndDet.InitPt.IkonID != ISResource.EBS_UNDEF_ID && _ptAndDet.InitPt.IkonFlag == 255)
                {
                    _data.Flag = "";
                }
                // (The armed and fired flags of the logger named here, CDDefinitions.EBSFlagType,
                // are declared nowhere in the program, so only these two blank the status.)
                if (_ptAndDet.InitPt.IkonFlag == MAX_LOGGERII_FILENAME_TITLE_LENGTH ||
                    _ptAndDet.InitPt.IkonFlag == 255)
                {
                    _data.Status = ""; // please leave space here;
                }
                else
                {
                    _data.Status = ""; // please leave space here;
                }
                _data.DetID = _id;
                _data.Delay = RPTEBSLogger.DisplayDelay(_ptAndDet.InitPt.ProgramTime);
                _data.Detpos = _ptAndDet.DetInCharge.ToString();
                _data.Seqnum = _seqNum;
                _data.HoleID = _ptAndDet.Hole.HoleID;
                _data.DrxID = _ptAndDet.InitPt.DrxID;
                _data.BoosterID = _ptAndDet.InitPt.BoosterID;
                // Depth is converted to the user's length units for display.
                _data.Depth = UnitsMgr.Convert(_ptAndDet.InitPt.Depth, UnitType.Length);
                _data.DeckNum = _ptAndDet.DeckNum;
                _data.DetPosition = (int)_ptAndDet.InitPt.Position;
                _data.ChargeNum = (int)_ptAndDet.ChargeNum;
                // The hole comment is read with a null-conditional on Hole and falls back to an
                // empty string.
                _data.LgfComment = _ptAndDet.Hole?.EbsHoleProperties.Comment ?? "";

                // Only the first row of each run of the same hole shows the hole id and comment.
                // For example, holes A, A, B print as "A", "", "B". The comparison uses the real
                // id, because _holeId is updated only on a change.
                if (_data.HoleID == _holeId)
                {
                    _data.HoleID = "";
                    _data.LgfComment = "";
                }
                else
                {
                    _holeId = _data.HoleID;
                }

                // The first row gets a blank increment. Later rows show the signed change from the
                // previous row's program time to one decimal. For example, 25 then 42 gives
                // "+17.0", and 42 then 30 gives "-12.0". A change of zero prints "+0.0".
                if (_Delay == -1)
                {
                    _data.Incr = " ";
                }
                else
                {
                    if ((_ptAndDet.InitPt.ProgramTime - _Delay) >= 0)
                    {
                        _data.Incr = "+" + (_ptAndDet.InitPt.ProgramTime - _Delay).ToString("F1");
                    }
                    else
                    {
                        _data.Incr = (_ptAndDet.InitPt.ProgramTime - _Delay).ToString("F1");
                    }
                }

                // The previous time is tracked across hole boundaries, so the increment runs
                // across the whole list, not per hole.
                _Delay = _ptAndDet.InitPt.ProgramTime;

                _ReportData.Add(_data);
                _seqNum++;
            }

            // Publishes the finished rows for btn_Preview_Click to hand to SPReporting.
            this._ReportData = _ReportData;
        }
    }
}
