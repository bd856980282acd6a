/*
 * Builds the detonator rows and header of a per-logger EBS firing summary, and loads logger data
 * into the blast either from a serially connected logger or from Logger II files on a removable
 * drive. The report builders write the shared _Header and _ReportData fields, which the print-all
 * handler passes to the print call after loading each leadin. GetExportReport chooses between
 * encoder data and leadin detail data by blaster model. The upload/download button goes to Upload
 * or DownLoad; Upload picks serial or file import by logger type, and CompleteUpload moves logged
 * detonators into the holes' actuals and refreshes the owner's views.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Initiation;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPReporting;
using Galmevo.SPReporting.Classes;
using QuateLio;
using Galmevo.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using static Galmevo.CommonDesign.CDDefinitions;

namespace Galmevo.SPCommon.Forms
{
    public partial class ucEBSFiringSummary : DevExpress.XtraEditors.XtraUserControl, IDataView, IucTranslationCheck
    {
        /// <summary>
        /// Builds report rows from the leadin's UploadedData, which holds the records read back
        /// from the logger. A missing leadin returns and leaves _ReportData and _Header as they
        /// were. An empty upload sets _ReportData to an empty list but leaves the header unchanged.
        /// </summary>
        private void GetImportReport_Ebs(int _loggerId)
        {
            // Row IDs are 1-based and follow upload order.
            int index = 1;
            string ikonID = "";
            // -1 marks "no previous row", so the first row gets a blank delay increment.
            double prevDelay = -1;
            // Holds the last hole label shown, so that a run of consecutive rows for the same hole
            // shows the label only on its first row.
            string prevHole = "";
            SPEBSLeadin _selectedLogger = _Blast.GetEBSLeadin(_loggerId);
            if (_selectedLogger == null) return;

            // Check if there is anything to do
            List<RPTEBSLogger> data = new List<RPTEBSLogger>();
            if (_selectedLogger.UploadedData.Count < 1)
            {
                _ReportData = data;
                return;
            }

            // Prefixes the serial with '#', e.g. serial 1234 gives "#1234".
            _Header.LoggerSerial = string.Format("#{0}", _selectedLogger.LogSerialNum);
            _Header.Mode = SPEBSLeadin.IkonMode(_selectedLogger.LogMode);
            _Header.NumDets = _selectedLogger.UploadedData.Count;
            _Header.NumLogDets = _selectedLogger.LogCount;
            _Header.MissingDets = _selectedLogger.LogMissingDets;
            _Header.Firmware = _selectedLogger.Firmware;
            // Any value other than fired shows " - ".
            if (_selectedLogger.LogFired)
                _Header.Fired = StrResources.stFired;
            else
                _Header.Fired = " - ";
            // Zero or negative current is reported as 0.
            if (_selectedLogger.LogCurrent > 0)
                _Header.Current = _selectedLogger.LogCurrent;
            else
                _Header.Current = 0;
            // Each device family sets its own LoggerID format, and each converts the harness wire
            // length to display length units. Unitronic and DragonDet put a resource label first,
            // then '#' and the raw ID, e.g. ID 3 gives "<label> #3".
            if (_Blast.SPDefaultValues.IsUnitronic())
            {
                _Header.LoggerID = string.Format("{1} #{0}", _selectedLogger.ID.ToString(), Galmevo.CommonDesign.Properties.StrResources.stScanner); // 0792-Change Logger to Scanner
                _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);
            }
            else if (_Blast.SPDefaultValues.IsDragonDet())
            {
                _Header.LoggerID = string.Format("{1} #{0}", _selectedLogger.ID.ToString(), StrResources.stBlaster);
                _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);
            }
            else if (_Blast.SPDefaultValues.IsWireless())
            {
                // Wireless shows only the logger abbreviation, with no label.
                _Header.LoggerID = BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_selectedLogger.ID);
                _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);
            }
            else
            {
                // All other families show the logger resource label, a space, and the
                // abbreviation.
                _Header.LoggerID = string.Format("{0} {1}", StrResources.stLogger, BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_selectedLogger.ID));
                _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);
            }

            // Each uploaded record becomes one row, in upload order.
            foreach (IkonDetUpData Ikon in _selectedLogger.UploadedData)
            {
                // A detonator ID of 0 shows as "?"; any other value shows as upper-case hex, e.g.
                // 6699 gives "1A2B".
                RPTEBSLogger logDet = new RPTEBSLogger();

                //Details sequence id
                logDet.ID = index;
                //Detonator identifier
                if (Ikon.DetID == 0)
                    ikonID = "?";
                else
                    ikonID = string.Format("{0:x}", Ikon.DetID).ToUpper();

                //Flag description
                logDet.Flag = SPEBSLeadin.IkonFlag(Ikon.Flag);
                // With flag 255 and a defined detonator ID, the flag text is cleared.
                if ((Ikon.DetID != ISResource.EBS_UNDEF_ID) && (Ikon.Flag == 255))
                    logDet.Flag = "";

                //Status description
                if ((Ikon.Flag == 19) || (Ikon.Flag == 18) || (Ikon.Flag == 20) || (Ikon.Flag == 17) || (Ikon.Flag == MAX_LOGGERII_FILENAME_TITLE_LENGTH) || (Ikon.Flag == 255))
                {
                    // The listed flag values leave the status empty; any other value gets its
                    // status from the record plus the leadin-level Programmed and Format values.
                    logDet.Status = "";
                }
                else
                {
                    logDet.Status = SPEBSLeadin.IkonStatus(Ikon, _selectedLogger.Programmed, _selectedLogger.Format);
                }

                //set the last values of control variables
                if (Ikon.Leakage == 1) ikonID = "*" + ikonID;
                // Leakage 1 has already prefixed the ID with '*', e.g. "*1A2B".
                logDet.DetID = ikonID;
                logDet.Delay = RPTEBSLogger.DisplayDelay(Ikon.Delay);
                logDet.Detpos = Ikon.DetNum.ToString();
                logDet.Seqnum = Ikon.SequenceNum;
                // When there is no row ID and the hole number is 0, the trimmed HoleString is
                // used, which can be null. Otherwise the row ID and hole number are joined, e.g.
                // "B" and 12 give "B12".
                logDet.HoleID = (string.IsNullOrEmpty(Ikon.RowID) && Ikon.HoleID == 0) ? Ikon.HoleString?.Trim() : Ikon.RowID + Ikon.HoleID;
                // Comparing against the last shown label, not the last raw label, means that after
                // a blanked row the next row of the same hole is blanked too.
                if (logDet.HoleID == prevHole)
                    logDet.HoleID = "";
                else
                    prevHole = logDet.HoleID;

                //calculate the deltadelay
                if (prevDelay == -1)
                    logDet.Incr = " ";
                else if (Ikon.Delay - prevDelay >= 0)
                    logDet.Incr = "+" + (Ikon.Delay - prevDelay).ToString();
                else
                    logDet.Incr = (Ikon.Delay - prevDelay).ToString();
                // The increment is this delay minus the previous one, in default number
                // formatting. For example, delays 100, 125, 110 give " ", "+25", "-15". Equal
                // delays give "+0".
                prevDelay = Ikon.Delay;

                data.Add(logDet);
                index++;
            }
            // The list is assigned only after every row is built.
            _ReportData = data;
        }


        /// <summary>
        /// WebGen 100 and 200 blasters report from encoder data. Every other model reports from the
        /// leadin's detail data.
        /// </summary>
        private void GetExportReport(int _loggerId)
        {
            if (_Blast.SPDefaultValues.EBSBlasterModel == EBSBlasterType.WEBGEN_100 || BlastContext.Context.SPDefaultValues.EBSBlasterModel == EBSBlasterType.WEBGEN_200)
            {
                GetExportReport_WebGen(_loggerId);
                return;
            }
            GetExportReport_Ebs(_loggerId);
        }

        /// <summary>
        /// Builds report rows from the encoder whose EncoderId equals the given ID, using its
        /// initiation points instead of a leadin. If no encoder matches, the method returns and
        /// _ReportData keeps its previous value.
        /// </summary>
        private void GetExportReport_WebGen(int _loggerId)
        {
            string ikonID = "";
            double prevDelay = -1;
            string prevHole = "";
            int index = 1;

            List<EncoderInfo> encoders = _Blast.GetEncoderInfo();
            // Takes the first encoder with a matching ID, so later duplicates are ignored.
            EncoderInfo encoder = encoders.FirstOrDefault(x => x.EncoderId == _loggerId);
            if (encoder == null) return;
            // Detonator totals and the first and last times all come from the blast for this
            // encoder.
            _Blast.EncoderTotals(encoder, out var totalDets, out var actualDets, out var missingDets, out var firstTime, out var lastTime);
            // Formats an empty serial, so the header shows just "#".
            _Header.LoggerSerial = string.Format("#{0}", "");
            _Header.Mode = "";
            _Header.NumDets = totalDets;
            // This source has no firmware, mode, fired state, current or harness length, so these
            // are blanked or set to 0.
            _Header.Firmware = "";
            _Header.Fired = " - ";
            _Header.Current = 0;
            _Header.NumLogDets = actualDets;
            _Header.MissingDets = missingDets;
            _Header.FirstTime = firstTime;
            _Header.LastTime = lastTime;
            _Header.LoggerID = BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_loggerId);
            _Header.HarnessLen = 0;
            List<RPTEBSLogger> data = new List<RPTEBSLogger>();
            // The init points are copied to a list once, before iterating.
            List<EncoderInitPoint> encoderInitPoints = _Blast.EncoderInitPoints(encoder).ToList();
            foreach (EncoderInitPoint encoderInitPoint in encoderInitPoints)
            {
                RPTEBSLogger logDet = new RPTEBSLogger();

                //Details sequence id
                logDet.ID = index;
                //Detonator identifier
                ikonID = string.Format("{0:x}", encoderInitPoint.InitPt.IkonID).ToUpper();

                //Flag description
                logDet.Flag = SPEBSLeadin.IkonFlag(encoderInitPoint.InitPt.IkonFlag);
                // With flag 255 and a defined detonator ID, the flag text is cleared, as in the
                // import report.
                if ((encoderInitPoint.InitPt.IkonID != ISResource.EBS_UNDEF_ID) && (encoderInitPoint.InitPt.IkonFlag == 255))
                    logDet.Flag = "";

                //Status description
                if ((encoderInitPoint.InitPt.IkonFlag == 19) || (encoderInitPoint.InitPt.IkonFlag == 18) || (encoderInitPoint.InitPt.IkonFlag == 20) || (encoderInitPoint.InitPt.IkonFlag == 17) || (encoderInitPoint.InitPt.IkonFlag == MAX_LOGGERII_FILENAME_TITLE_LENGTH) || (encoderInitPoint.InitPt.IkonFlag == 255))
                {
                    // Both branches assign an empty string, so every encoder row has an empty
                    // status.
                    logDet.Status = "";
                }
                else
                {
                    logDet.Status = "";
                }

                //set the last values of control variables
                logDet.DetID = ikonID;
                // The displayed delay is the init point's program time.
                logDet.Delay = RPTEBSLogger.DisplayDelay(encoderInitPoint.InitPt.ProgramTime);
                logDet.Detpos = encoderInitPoint.DetInCharge.ToString();
                // The sequence number is the row position here, not a value from the device.
                logDet.Seqnum = index;
                // The hole label is taken as is, with no row/number join.
                logDet.HoleID = encoderInitPoint.Hole.HoleID;
                logDet.DrxID = encoderInitPoint.InitPt.DrxID;
                logDet.BoosterID = encoderInitPoint.InitPt.BoosterID;
                // Depth is converted to display depth units.
                logDet.Depth = UnitsMgr.Convert(encoderInitPoint.InitPt.Depth, UnitType.Depth);
                logDet.DeckNum = encoderInitPoint.DeckNum;
                // Position is stored as its integer value.
                logDet.DetPosition = (int)encoderInitPoint.InitPt.Position;
                logDet.ChargeNum = encoderInitPoint.ChargeNum;

                // A repeated hole label is blanked in the same way as in the import report.
                if (logDet.HoleID == prevHole)
                    logDet.HoleID = "";
                else
                    prevHole = logDet.HoleID;

                //calculate the deltadelay
                if (prevDelay == -1)
                    logDet.Incr = " ";
                else if (encoderInitPoint.InitPt.ProgramTime - prevDelay >= 0)
                    logDet.Incr = "+" + (encoderInitPoint.InitPt.ProgramTime - prevDelay).ToString("F1");
                else
                    logDet.Incr = (encoderInitPoint.InitPt.ProgramTime - prevDelay).ToString("F1");
                // The increment uses one decimal, e.g. 100.0 then 112.5 gives "+12.5", and equal
                // times give "+0.0".
                prevDelay = encoderInitPoint.InitPt.ProgramTime;

                data.Add(logDet);
                index++;
            }
            _ReportData = data;
        }

        /// <summary>
        /// Builds report rows from the leadin's DetData. A missing leadin, or a Count below 1,
        /// returns without touching _ReportData, whereas the import report clears it to an empty
        /// list.
        /// </summary>
        private void GetExportReport_Ebs(int _loggerId)
        {
            // Row IDs are 1-based, in DetData order.
            int index = 1;
            //Select current logger
            SPEBSLeadin _selectedLogger;

            _selectedLogger = _Blast.GetEBSLeadin(_loggerId);
            if (_selectedLogger == null)
                return;

            // Check if there is anything to do
            if (_selectedLogger.Count < 1) return;

            _selectedLogger = _Blast.GetEBSLeadin(_loggerId);
            List<RPTEBSLogger> data = new List<RPTEBSLogger>();

            //00-Update Harness Wire Length
            if (_Blast.SPDefaultValues.IsUnitronic())
            {
                // The Unitronic branch sets only the label here; the harness length is set for all
                // families further down.
                _Header.LoggerID = string.Format("{1} #{0}", _selectedLogger.ID.ToString(), Galmevo.CommonDesign.Properties.StrResources.stScanner);
            }
            else if (_Blast.SPDefaultValues.IsWireless())
            {
                // The wireless branch sets the harness length here, and it is set again with the
                // same value further down.
                _Header.LoggerID = BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_selectedLogger.ID);
                _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);
            }
            else if (_Blast.SPDefaultValues.IsDragonDet())
            {
                // DragonDet uses the label followed by the abbreviation, which differs from the
                // "label #ID" form in the import report.
                _Header.LoggerID = string.Format("{0} {1}", StrResources.stBlaster, BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_selectedLogger.ID));
            }
            else
            {
                _Header.LoggerID = string.Format("{0} {1}", StrResources.stLogger, BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(_selectedLogger.ID));
            }
            // The two description lines are copied from the leadin into the header.
            _Header.Descr1 = _selectedLogger.Descr1;
            _Header.Descr2 = _selectedLogger.Descr2;
            // The detonator count is the leadin's Count, not the length of DetData.
            _Header.NumDets = _selectedLogger.Count;
            // The harness length is converted to display length units for every device family.
            _Header.HarnessLen = UnitsMgr.Convert(_selectedLogger.HarnessWireLength, UnitType.Length);

            double _prevDelay = -1;
            string _prevHole = "";
            foreach (IkonDetUpData _ikon in _selectedLogger.DetData)
            {
                RPTEBSLogger logDet = new RPTEBSLogger();

                //Details sequence id
                logDet.ID = index;
                // The stored sequence number is shown plus one, e.g. 0 shows as 1.
                logDet.Seqnum = _ikon.SequenceNum + 1;
                //Detonator identifier
                logDet.DetID = "?";

                //Flag description
                logDet.Flag = SPEBSLeadin.IkonFlag(_ikon.Flag);
                // With flag 255 and a defined detonator ID, the flag text is cleared.
                if (_ikon.DetID != ISResource.EBS_UNDEF_ID && _ikon.Flag == 255)
                    logDet.Flag = "";

                // Status uses each detonator's own ProgramStatus and Format. It is computed first,
                // then cleared for the listed flag values.
                logDet.Status = SPEBSLeadin.IkonStatus(_ikon, _ikon.ProgramStatus, _ikon.Format);
                if ((_ikon.Flag == 255) || (_ikon.Flag == 19) || (_ikon.Flag == 18) || (_ikon.Flag == MAX_LOGGERII_FILENAME_TITLE_LENGTH) || (_ikon.Flag == 17) || (_ikon.Flag == 20))
                    logDet.Status = "";

                //set the last values of control variables
                logDet.HoleID = (string.IsNullOrEmpty(_ikon.RowID) && _ikon.HoleID == 0) ? _ikon.HoleString?.Trim() : _ikon.RowID + _ikon.HoleID;
                // A repeated hole label is blanked.
                if (logDet.HoleID == _prevHole)
                    logDet.HoleID = "";
                else
                    _prevHole = logDet.HoleID;
                // Detonator number 0 shows as the surface abbreviation.
                if (_ikon.DetNum == 0)
                    logDet.Detpos = StrResources.stSurfaceAbbrev;
                else
                    logDet.Detpos = _ikon.DetNum.ToString();
                // The delay increment below uses the same -1 start marker and default formatting
                // as the import report.
                logDet.Delay = RPTEBSLogger.DisplayDelay(_ikon.Delay);
                //calculate the deltadelay
                if (_prevDelay == -1)
                    logDet.Incr = " ";
                else if (_ikon.Delay - _prevDelay >= 0)
                    logDet.Incr = "+" + (_ikon.Delay - _prevDelay).ToString();
                else
                    logDet.Incr = (_ikon.Delay - _prevDelay).ToString();
                // Stores this delay for the next row's increment.
                _prevDelay = _ikon.Delay;

                // The extra columns are filled in the same way as in the encoder report, with
                // depth converted to display units.
                logDet.DrxID = _ikon.DrxID;
                logDet.BoosterID = _ikon.BoosterID;
                logDet.Depth = UnitsMgr.Convert(_ikon.Depth, UnitType.Depth);
                logDet.DeckNum = _ikon.DeckNum;
                logDet.DetPosition = (int)_ikon.DetPosition;
                logDet.ChargeNum = _ikon.ChargeNum;

                data.Add(logDet);
                index++;
            }
            // The finished list replaces the previous report data.
            _ReportData = data;
        }

        /// <summary>
        /// Button for printing all the detailer data pre fire
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_PrintAll_Click(object sender, EventArgs e)
        {
            //Get each logger and print it!
            _Leadins = _Blast.GetEBSLeadins();
            // Logs which report is used before printing.
            LogFile.Add(LogLevel.Debug, $"Print all using report {GetReportName()}");
            // Print settings are cleared once, before the loop, not once per logger.
            Galmevo.SPReporting.Reporting.Instance.ClearPrintSettings();
            // Every leadin in the blast is printed in turn. Each print uses whatever _Header and
            // _ReportData hold after LoadLoggerDetailReport runs for that ID.
            foreach (SPEBSLeadin _selectedLogger in _Leadins)
            {
                LoadLoggerDetailReport(_selectedLogger.ID);
                SPReporting.PrintEBSLoggerReport(_Blast, _Header, _ReportData, GetReportName());
            }
        }

        /// <summary>
        /// Acts on the logger chosen in the combo, whose item payload is the logger ID. Radio index
        /// 1 uploads; any other index downloads.
        /// </summary>
        private void btnImportExportForLogger_Click(object sender, EventArgs e)
        {
            // Does nothing if the combo is empty or has no selection.
            if (cb_Loggers.Properties.Items.Count == 0)
                return;
            if (cb_Loggers.SelectedItem == null)
                return;
            int loggerIndex = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            SPEBSLeadin _selectedLogger = _Blast.GetEBSLeadin(loggerIndex);
            // Index 1 is the upload choice.
            if (rg_UpDown.SelectedIndex == 1)
            {
                // Upload
                int masterId = 1;
                //If not pencil then we have to select master or subsequent logger
                bool isPencilLogger = _selectedLogger.LoggerType == EBSLoggerType.IKON_LOGGER_II;
                // Loggers other than Logger II on xDCM2, 4, 5 or 6 blasters need a master chosen,
                // which defaults to 1. Cancelling the selector aborts the upload.
                if (!isPencilLogger)
                {
                    // This is true for xDCM5 or xDCM6, and the flag is passed to the master
                    // selector.
                    bool isDCM5 = _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM6" || BlastContext.Context.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM5";
                    if (isDCM5 || _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM2" || _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM4")
                    {
                        if (!frmLoggerSelectorDlg.Execute(AppUtils.MainForm, isDCM5, out masterId))
                            return;
                    }
                }
                // The chosen master sets the logger ID offset applied after the read.
                Upload(_selectedLogger, masterId);
                // Runs even when Upload returned early because the logger was null. When Upload
                // ran to the end, its own CompleteUpload call has already run once.
                CompleteUpload();
            }
            else
            {
                // Any other radio index sends the selected logger the other way.
                DownLoad(_selectedLogger);
            }
        }

        /// <summary>
        /// Returns the "export" folder on the first ready removable drive whose root holds both
        /// "import" and "export" folders. Root names end in a separator, e.g. "E:\" gives
        /// "E:\export". Returns null when no drive qualifies.
        /// </summary>
        public string FindMC3ExportFolder()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Only removable drives whose root directory exists are checked.
                if (drive.DriveType == DriveType.Removable && drive.RootDirectory.Exists)
                {
                    if (Directory.Exists(drive.RootDirectory.Name + "import"))
                    {
                        if (Directory.Exists(drive.RootDirectory.Name + "export"))
                        {
                            return drive.RootDirectory.Name + "export";
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans files named SP5_*.&lt;extension&gt; and keeps the one with the latest last-write
        /// time. Only a strictly newer time replaces the current pick, so a tie keeps the file
        /// found first. Returns null when nothing matches.
        /// </summary>
        public string FindNewestLogFile(string folder, string fileExtension = "bin")
        {
            DateTime dt = DateTime.MinValue;
            string foundPath = null;
            foreach (string path in Directory.EnumerateFiles(folder, $"SP5_*.{fileExtension}"))
            {
                DateTime fdt = File.GetLastWriteTime(path);
                if (fdt > dt)
                {
                    foundPath = path;
                    dt = fdt;
                }
            }
            return foundPath;
        }

        /// <summary>
        /// Lists every SP5_*.&lt;extension&gt; file in enumeration order, with no sorting.
        /// </summary>
        public List<string> FindLogFiles(string folder, string fileExtension = "bin")
        {
            return new List<string>(Directory.EnumerateFiles(folder, $"SP5_*.{fileExtension}"));
        }

        /// <summary>
        /// A null logger returns before CompleteUpload.
        /// </summary>
        private void Upload(SPEBSLeadin selectedlogger, int master)
        {
            //Select current logger
            if (selectedlogger == null)
                return;

            // A pyro rule type only triggers a warning; the upload still goes ahead.
            if (_Blast.InitiationRules.InitRules.Any(x => x.RulesType == InitiationRules.RULE_TYPE_PYRO))
            {
                XtraMessageBox.Show(this.ParentForm, StrResources.stLoadingRulesWithoutEBS, StrResources.stWarning);
            }
            // Logger II data is read from files. Every other logger type is read over the serial
            // port.
            if (selectedlogger.LoggerType == EBSLoggerType.IKON_LOGGER_II)
                UploadLoggerII(selectedlogger, master); // import from Logger II files
            else
                UploadLogger(selectedlogger, master); // upload using com/serial port

            // Runs after both paths, including paths that showed an error and returned.
            CompleteUpload();
        }

        /// <summary>
        /// Every hole adds its logged detonators to its actuals before the owner is marked modified
        /// and its views are refreshed.
        /// </summary>
        private void CompleteUpload()
        {
            foreach (BaseHole hole in _Blast.Holes())
                hole.AddLoggedDetsToActual();
            _Owner.SetModified();
            _Owner.RefreshViews(false);
        }

        /// <summary>
        /// The outer catch covers failures while creating the serial logger and reports a port
        /// error with the port name. The inner catches cover read failures:
        /// InvalidOperationException is reported as a bad signature and any other exception as a
        /// read error.
        /// </summary>
        private void UploadLogger(SPEBSLeadin selectedlogger, int master)
        {
            try
            {
                using (SPLogger logger = new SPLogger(Handshake.None, null))
                {
                    try
                    {
                        // A new leadin receives the data read from the device.
                        logger._leadin = new SPEBSLeadin();
                        // The read flag is true only for 522D loggers.
                        logger.ReadData(selectedlogger.LoggerType == EBSLoggerType.IKON_LOGGER_522D);
                        // The device reports its own ID, which is then offset by master. xDCM2
                        // master 2 adds 8 (ID 3 becomes 11). xDCM4 master 2 adds 12. xDCM5/6 add
                        // 12 × (master − 1), so master 3 turns ID 5 into 29. Master 1 leaves the
                        // ID unchanged.
                        int loggerId = logger._leadin.ID;
                        if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM2" && master == 2)
                        {
                            // 2nd xDCM is using logger ids 9-16
                            loggerId += 8;
                        }
                        else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM4" && master == 2)
                        {
                            // second DCM4, uses Loggerids 13-24
                            loggerId += 12;
                        }
                        else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM6" || _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM5")
                        {
                            // cascade DCMs, base offset is 12, so each subsequent is +12
                            loggerId += 12 * (master - 1);
                        }
                        // If the offset ID has no leadin in the blast, a message is shown and
                        // nothing is assigned.
                        SPEBSLeadin selectedLogger = _Blast.GetEBSLeadin(loggerId);
                        if (selectedLogger == null)
                        {
                            XtraMessageBox.Show(string.Format(StrResources.stLoggerNotAvail, _Blast.SPDefaultValues.EBSLoggerAbbrev(loggerId)));
                            return;
                        }
                        // Hands the read leadin to the blast's matching leadin.
                        selectedLogger.AssignUpload(logger._leadin);
                        // sync loggerlist to the matching logger
                        cb_Loggers.SelectedIndex = ListItemHelperBase<string, int>.FindInList(cb_Loggers.Properties.Items, loggerId);
                        // If the ID is not in the combo, the first item is selected and its
                        // payload becomes the ID used for the grid.
                        if (cb_Loggers.SelectedIndex < 0 && cb_Loggers.Properties.Items.Count > 0)
                        {
                            cb_Loggers.SelectedIndex = 0;
                            loggerId = (cb_Loggers.Properties.Items[0] as ListItemHelper<int>).Payload;
                        }
                        // The read leadin takes the blast leadin's node.
                        logger._leadin.Node = selectedLogger.Node;

                        // IDs and delays are applied only when the design setting is on. Upload
                        // times are passed on only when the checkbox is also ticked.
                        if (BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads)
                        {
                            _Blast.ImportIkonData(Parent, selectedLogger, chkUploadTimes.Checked && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
                        }
                        // Refreshes the grid with the ID, which may be the fallback ID from the
                        // combo.
                        populateGrid(loggerId);
                        // The success message shows the logger name and the two logged counts.
                        XtraMessageBox.Show(string.Format(StrResources.stReadLoggerSuccess, _Blast.SPDefaultValues.EBSLoggerName(loggerId), selectedLogger.LogCount, selectedLogger.LogListCount));
                    }
                    catch (InvalidOperationException ex)
                    {
                        // The error is logged in full, and only its message is shown.
                        LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                        XtraMessageBox.Show(ex.Message, StrResources.stLoggerBadSignature, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                        XtraMessageBox.Show(ex.Message, StrResources.stLoggerReadError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                // This message is reached from failures outside the inner try, such as the port
                // failing to open.
                XtraMessageBox.Show(string.Format(StrResources.stLoggerComError, SPLogger.PortName()), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// uploadFile tracks the file being handled, so the outer error message can name it. If the
        /// failure happens before any file is picked, the error is only logged.
        /// </summary>
        private void UploadLoggerII(SPEBSLeadin selectedlogger, int master)
        {
            string uploadFile = null;
            try
            {
                // find mc3 export path
                string dataPath = FindMC3ExportFolder();
                // When no removable export folder is found, an error is shown and a folder browser
                // opens at the recent folder. Cancelling ends the upload.
                if (dataPath == null)
                {
                    XtraMessageBox.Show(StrResources.stMC3ExportNotFound, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    using (FolderBrowserDialog dlg = new FolderBrowserDialog())
                    {
                        dlg.ShowNewFolderButton = false;
                        dlg.SelectedPath = RecentFolder;
                        if (dlg.ShowDialog() != DialogResult.OK)
                            return;
                        // store recent directory
                        dataPath = dlg.SelectedPath;
                    }
                }
                // The recent folder is updated with the path used, whether found or picked.
                RecentFolder = dataPath;
                // get files available
                List<string> filePaths = FindLogFiles(dataPath, LoggerII_File_Extension);
                // select specific file based on current ID
                if (!chkAllLoggers.Checked)
                {
                    // In single-logger mode, the first file whose name ends in the combo text plus
                    // ".lgf", ignoring case, is chosen. For example, combo text "L3" matches
                    // "…L3.lgf".
                    string pattern = cb_Loggers.Text.ToUpper();
                    uploadFile = filePaths.Where(x => x.EndsWith(pattern + ".lgf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    // With no match, the user picks from the file names without extensions.
                    // Cancelling ends the upload, and only the first picked index is used.
                    if (string.IsNullOrEmpty(uploadFile))
                    {
                        if (!frmListBoxInput.Execute(this.ParentForm, StrResources.stEbsSelectLoggerFile, filePaths.Select(x => Path.GetFileNameWithoutExtension(x)).ToArray(), true, false, out var selectedIndices, StrResources.stEbsSelectLoggerFile))
                            return;
                        uploadFile = filePaths[selectedIndices[0]];
                    }
                    // Narrows the list to the one chosen file.
                    filePaths.Clear();
                    filePaths.Add(uploadFile);
                }
                // An empty list shows a not-found error.
                if (filePaths.Count == 0)
                {
                    XtraMessageBox.Show(StrResources.stMC3LogFileNotFound, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Each file is confirmed with a Yes/No prompt, and answering No skips it.
                foreach (string filePath in filePaths)
                {
                    uploadFile = filePath;
                    if (XtraMessageBox.Show(string.Format(StrResources.stMC3Uploading, Path.GetFileName(filePath)), StrResources.stEBSUpload, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The logger reads from the file path instead of a port.
                        using (SPLogger logger = new SPLogger(Handshake.None, filePath))
                        {
                            try
                            {
                                logger._leadin = new SPEBSLeadin();
                                logger.ReadXmlData();
                                // Only the xDCM2 and xDCM4 master-2 offsets are applied on this
                                // path.
                                int loggerId = logger._leadin.ID;
                                if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM2" && master == 2)
                                {
                                    // 2nd xDCM is using logger ids 9-16 if it's DCM2
                                    loggerId += 8;
                                }
                                else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM4" && master == 2)
                                {
                                    // second DCM4, uses Loggerids 13-24 if it's DCM4
                                    loggerId += 12;
                                }

                                SPEBSLeadin selectedLogger = _Blast.GetEBSLeadin(loggerId);
                                // An unknown ID stops all remaining files.
                                if (selectedLogger == null)
                                {
                                    XtraMessageBox.Show(string.Format(StrResources.stLoggerNotAvail, _Blast.SPDefaultValues.EBSLoggerAbbrev(loggerId)));
                                    break;
                                }
                                // A matched leadin that is not Logger II skips only this file.
                                if (selectedLogger.LoggerType != EBSLoggerType.IKON_LOGGER_II)
                                {
                                    XtraMessageBox.Show(string.Format(StrResources.stLoggerNotLogger2, _Blast.SPDefaultValues.EBSLoggerAbbrev(loggerId)));
                                    continue;
                                }

                                // Hands the read leadin to the blast's matching leadin.
                                selectedLogger.AssignUpload(logger._leadin);

                                // sync loggerlist to the matching logger
                                cb_Loggers.SelectedIndex = ListItemHelperBase<string, int>.FindInList(cb_Loggers.Properties.Items, loggerId);
                                // Uses the same fallback to the first combo item as the serial
                                // upload.
                                if (cb_Loggers.SelectedIndex < 0 && cb_Loggers.Properties.Items.Count > 0)
                                {
                                    cb_Loggers.SelectedIndex = 0;
                                    loggerId = (cb_Loggers.Properties.Items[0] as ListItemHelper<int>).Payload;
                                }
                                logger._leadin.Node = selectedLogger.Node;

                                // IDs and delays are applied only when the design setting is on,
                                // and upload times only when the checkbox is also ticked.
                                if (BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads)
                                {
                                    _Blast.ImportIkonData(Parent, selectedLogger, chkUploadTimes.Checked && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
                                }
                                // RDI position properties are set only for xDCM5 blasters.
                                if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "xDCM5")
                                {
                                    _Blast.SetRdiPositionProperties(logger._leadin);
                                }

                                // Duplicates are checked after each file. They produce a warning
                                // with the number of duplicate sets, and the upload continues.
                                var duplicatesSets = CheckForDuplicateDetonators();
                                if (duplicatesSets.Any())
                                {
                                    XtraMessageBox.Show(string.Format("Blast is not valid. {0} set(s) of duplicate detonators found.", duplicatesSets.Count()),
                                                        "Duplicate Detonators",
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Warning);
                                }

                                // The grid and success message are shown for each file read.
                                populateGrid(loggerId);
                                XtraMessageBox.Show(string.Format(StrResources.stReadLoggerSuccess, _Blast.SPDefaultValues.EBSLoggerName(loggerId), selectedLogger.LogCount, selectedLogger.LogListCount));
                            }
                            catch (InvalidOperationException ex)
                            {
                                LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                                XtraMessageBox.Show(ex.Message, StrResources.stLoggerBadSignature, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                            catch (Exception ex)
                            {
                                LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                                XtraMessageBox.Show(ex.Message, StrResources.stLoggerReadError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside a file read, such as folder access, land here.
                LogFile.Instance.Log(LogLevel.Exception, ex.ToString());
                if (uploadFile != null)
                    XtraMessageBox.Show(string.Format(StrResources.stLoggerImportError, uploadFile, ex.GetType().Name), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
