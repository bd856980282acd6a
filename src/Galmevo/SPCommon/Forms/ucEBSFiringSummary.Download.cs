/*
 * Validates one EBS logger lead-in, or every lead-in when the all-loggers box is checked, and then
 * sends its detonator programme. Logger II lead-ins are written as files into an import folder;
 * other types go through an SPLogger with XOn/XOff handshaking. DownLoad runs its checks in a
 * fixed order: per-lead-in limits, undefined delays, empty holes, then duplicate detonator IDs.
 * The first failure or user cancel stops it, and only then are filenames built from
 * GetTitleForDownloadFilename and GetLoggerNameForDownloadFilename and LogIDs set through
 * SetLogID. The remaining handlers change a lead-in's logger type, clear or reset detonator data
 * on its points, re-import upload data, or dump uploaded data to XML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using System.Linq;
using System.IO.Ports;
using System.IO;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon.Forms
{
    public partial class ucEBSFiringSummary : DevExpress.XtraEditors.XtraUserControl, Galmevo.EVLibrary.IDataView, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Collects the initiation points of the lead-ins in _Leadins and returns the IkonIDs that
        /// appear on more than one point. DownLoad uses a non-empty result to halt every export,
        /// whether one logger or all loggers is selected.
        /// </summary>
        private List<uint> CheckForDuplicateDetonators()
        {
            var initPoints = new List<InitiationPoint>();
            foreach (var leadin in _Leadins)
            {
                // The type test skips lead-ins that are not SPEBSLeadin, so only EBS lead-ins
                // contribute points and the cast below matches the tested type.
                if (leadin is SPEBSLeadin)
                {
                    var points = ((SPEBSLeadin)leadin).GetInitPoints();
                    if (points.Any())
                    {
                        initPoints.AddRange(points);
                    }
                }
            }
            // Points with IkonID zero are dropped before grouping, so they are never reported.
            // Each duplicated ID appears once however often it repeats. Example: IDs 5, 5, 0, 0,
            // 7, 7, 7 give [5, 7], which DownLoad reports as 2 sets.
            return initPoints.Where(x => x.IkonID != 0).GroupBy(x => x.IkonID).Where(g => g.Count() > 1).Select(g=> g.Key).ToList();
        }

        /// <summary>
        /// Attempts to find an import folder on a removable drive
        /// </summary>
        /// <returns></returns>
        public string FindMC3ImportFolder()
        {
            // Drives are tried in the order DriveInfo.GetDrives returns them, and the first match
            // wins.
            foreach (var drive in DriveInfo.GetDrives())
            {
                // A drive qualifies only if it is removable, its root exists, and the root holds
                // both an import and an export folder. The root name already ends in a separator,
                // so "E:\" plus "import" gives "E:\import".
                if (drive.DriveType == DriveType.Removable && drive.RootDirectory.Exists && Directory.Exists(drive.RootDirectory.Name + "import") && Directory.Exists(drive.RootDirectory.Name + "export"))
                {
                    return drive.RootDirectory.Name + "import";
                }
            }
            // Null means no drive matched; DownLoad then falls back to a folder picker.
            return null;
        }

        /// <summary>
        /// Sets LogID by wrapping the lead-in's ID within a bank size chosen by the blaster model's
        /// text. The bank is 12 for E3, Fortress and Blue and 8 for Trojan; any other model copies
        /// the ID unchanged, and a null lead-in is ignored. Example for Trojan: ID 10 gives (10 -
        /// 1) % 8 + 1 = 2; for E3, ID 12 stays 12 and ID 13 becomes 1.
        /// </summary>
        private void SetLogID(SPEBSLeadin logger)
        {
            if (logger != null)
            {
                if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "E3")
                {
                    logger.LogID = (logger.ID - 1) % 12 + 1;
                }
                else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Trojan")
                {
                    logger.LogID = (logger.ID - 1) % 8 + 1;
                }
                else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Fortress" || _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Blue")
                {
                    logger.LogID = (logger.ID - 1) % 12 + 1;
                }
                else
                {
                    logger.LogID = logger.ID;
                }
            }
        }

        /// <summary>
        /// Every check below returns before any output is produced, and each OK/Cancel or Yes/No
        /// prompt lets the user abort. The selected _logger's LoggerType decides the send path and
        /// folder handling even when all loggers are selected.
        /// </summary>
        private void DownLoad(SPEBSLeadin _logger)
        {
            // Validate ...
            if (_logger == null)
            {
                return;
            }

            // When all loggers are selected the sanity checks cover every lead-in in _Leadins;
            // otherwise they cover only the selected one.
            List<SPEBSLeadin> loggers = !chkAllLoggers.Checked ? new List<SPEBSLeadin>() { _logger } : _Leadins;

            // Sanity checks 
            foreach (var leadin in loggers)
            {
                // A lead-in whose ConnectedCount is above zero is held to the "with missing"
                // detonator limit for its logger type; otherwise the plain per-logger limit
                // applies.
                int maxDetonators = leadin.ConnectedCount() > 0 
                                ? BlastContext.Context.SPDefaultValues.EBSMaxDetsPerLoggerWithMissing(leadin.LoggerType) 
                                : BlastContext.Context.SPDefaultValues.EBSMaxDetsPerLogger(leadin.LoggerType);
                // too many dets
                if (leadin.Count > maxDetonators)
                {
                    // The message adds the lead-in's abbreviation so the user can tell which
                    // logger in the loop failed.
                    XtraMessageBox.Show(string.Format(StrResources.stLogWarnToMany, maxDetonators) + " (" + _Blast.SPDefaultValues.EBSLoggerAbbrev(leadin.ID) + ")", StrResources.stDetCountWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // total delay to long
                if (leadin.MaxDelay() > BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel))
                {
                    XtraMessageBox.Show(string.Format(StrResources.stLogWarnTooLongDelay, leadin.MaxDelay(), BlastContext.Context.SPDefaultValues.EBSMaxDelayTime(BlastContext.Context.SPDefaultValues.EBSBlasterModel)), StrResources.stDetCountWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // too many dets per hole 
                if (leadin.MaxDetsPerHole() > BlastContext.Context.SPDefaultValues.EBSMaxDetsInHole(leadin.LoggerType))
                {
                    XtraMessageBox.Show(string.Format(StrResources.stLogWarnTooManyInHole, leadin.MaxDetsPerHole(), BlastContext.Context.SPDefaultValues.EBSMaxDetsInHole(leadin.LoggerType)), StrResources.stDetCountWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Known IDs are counted on the looped lead-in, while the Logger II exemption is
                // tested on the selected _logger. The prompt appears only when reload support is
                // off. Cancel aborts; OK carries on with the next check.
                if (leadin.GetNumIdsKnown() > 0 && _logger.LoggerType != CDDefinitions.EBSLoggerType.IKON_LOGGER_II && !BlastContext.Context.SPDesignData.SupportIkonReload)
                {
                    if (XtraMessageBox.Show(StrResources.stNoReloadMode, StrResources.stWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    {
                        return;
                    }
                }

                // checking if it have new det
                if (_Blast.GetSurfaceDets(leadin).Count > 0)
                {
                    XtraMessageBox.Show(StrResources.stUnableExportSurfEBS, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (chkAllLoggers.Checked)
            {
                // With all loggers selected, every hole in the blast is checked for undefined
                // delays.
                if (StopDueToUndefined(_Blast.Holes()))
                {
                    return;
                }
            }
            else
            {
                // For a single logger, only the holes among that logger's harness nodes are
                // checked.
                if (StopDueToUndefined(_logger.HarnessNodes().OfType<BaseHole>()))
                {
                    return;
                }
            }
            // Hole counts come from the whole blast whatever the all-loggers setting. Any
            // non-connected, non-firing or logger-less hole triggers the OK/Cancel warning.
            var typeCounts = _Blast.CountHoles();
            if (typeCounts[CountHoleTypes.nNotConn] != 0 || typeCounts[CountHoleTypes.nNotFire] != 0 || typeCounts[CountHoleTypes.nNoLogger] != 0)
            {
                if (XtraMessageBox.Show(StrResources.stLogWarning, StrResources.stEmptyHoles, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }
            }
            // The duplicate check always spans all EBS lead-ins and cannot be overridden by the
            // user.
            var duplicates = CheckForDuplicateDetonators();
            if (duplicates.Any())
            {
                XtraMessageBox.Show($"Blast is not valid. {duplicates.Count()} set(s) of duplicate detonators found. Export halted.", "Duplicate Detonators", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Show save-as dialog...
            string filename = null;
            string baseFolder = null;
            // Only the Logger II path sets a folder and filename. For other types filename stays
            // null, and the catch handlers use that to choose between port messages and file
            // messages.
            if (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
            {
                // A removable-drive import folder is preferred. Without one the user is warned and
                // offered a picker that starts at RecentFolder, and cancelling the picker ends the
                // download.
                baseFolder = FindMC3ImportFolder();
                if (baseFolder == null)
                {
                    XtraMessageBox.Show(StrResources.stMC3ImportNotFound, StrResources.stEBSDownload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    using (FolderBrowserDialog myFB = new FolderBrowserDialog())
                    {
                        myFB.ShowNewFolderButton = false;
                        myFB.SelectedPath = this.RecentFolder;
                        if (myFB.ShowDialog() != DialogResult.OK)
                            return;
                        baseFolder = myFB.SelectedPath;
                    }

                }
                // For a single logger the filename is built and checked before any send. With all
                // loggers selected, the same checks run per Logger II lead-in inside the send loop
                // instead.
                if (!chkAllLoggers.Checked)
                {
                    // For EBS, unlike MC3, the default value when uploading to blast can accept alphanumerical value
                    
                    string loggerFilename = GetLoggerNameForDownloadFilename(_logger);
                    string title = GetTitleForDownloadFilename(CDDefinitions.EBSLoggerType.IKON_LOGGER_II);
                    // Example: DOWNLOAD_FILENAME_FORMAT combines the cleaned title with the logger
                    // part (for E3 ID 14 that part is "2S"), and LoggerII_File_Extension is
                    // appended after a dot.
                    string txt = string.Format(DOWNLOAD_FILENAME_FORMAT, title, loggerFilename) + "." + LoggerII_File_Extension;

                    filename = Path.Combine(baseFolder, txt);


                    // The whole generated name, title and logger part together, must pass
                    // BaseHole.IsValidISO, or the download stops with a message naming the title.
                    if(!BaseHole.IsValidISO(txt))
                    {
                        var msg = String.Format("Auto generated download filename: {0} contains unsupported Logger II characters. Please change the blast title: {1} to support ISO-8859-1 characters", txt, title);
                        XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // The title length is checked separately from the full-name length below, so
                    // either limit alone can stop the download.
                    if (title.Length > MAX_LOGGERII_FILENAME_TITLE_LENGTH)
                    {
                        var msg = String.Format("Auto generated download filename: {0} exceeds character limit for title. Please change the blast title: {1} to {2} characters", txt, title, MAX_LOGGERII_FILENAME_TITLE_LENGTH);
                        XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // With a hypothetical maximum of 40 and a 45-character name, extraChars is 5.
                    // For a 20-character title the hint then reads 20 - 5 = 15. When the title is
                    // 5 characters or shorter, the hint is left out.
                    int extraChars = txt.Length - MAX_LOGGERII_FILENAME_LENGTH;
                    if (extraChars > 0)
                    {
                        var msg = String.Format("Auto generated download filename: {0} exceeds {1} character maximum", txt, MAX_LOGGERII_FILENAME_LENGTH);
                        extraChars = title.Length - extraChars;
                        if (extraChars > 0)
                        {
                            msg += String.Format(". Reducing the length of the blast title by {0} characters should resolve this", extraChars);
                        }
                        XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // RecentFolder is updated only after every name check passes, so a rejected
                    // name keeps the previous folder.
                    RecentFolder = Path.GetDirectoryName(filename);

                    // Anything but Yes ends the download before any file is written.
                    if (XtraMessageBox.Show(string.Format(StrResources.stMC3Downloading, filename), StrResources.stEBSUpload, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            /* new ebs upload */
            try
            {
                // SendData reports through sessionId. A non-empty value is shown to the user in
                // place of the usual success text.
                string sessionId = string.Empty;
                if (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
                {
                    // total_written is raised for each Logger II lead-in before sending and
                    // lowered again when SendData returns a non-empty sessionId. The final figure
                    // therefore counts only sends that returned nothing.
                    int total_written = 0;
                    if (chkAllLoggers.Checked)
                    {
                        foreach (SPEBSLeadin leadin in _Leadins)
                        {
                            // Lead-ins of other logger types are skipped in this loop and never
                            // counted or written.
                            if (leadin.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
                            {
                                total_written += 1;
                                // SetLogID runs before the SPLogger receives the lead-in, so the
                                // wrapped LogID is already in place when SendData reads it.
                                SetLogID(leadin);
                                string loggerFilename = GetLoggerNameForDownloadFilename(leadin);
                                string title = GetTitleForDownloadFilename(CDDefinitions.EBSLoggerType.IKON_LOGGER_II);
                                // txt, which ends in .xml here, is used only for the checks below.
                                // The file actually written is named by the separate SP5_ pattern,
                                // which joins baseFolder with a literal backslash.
                                string txt = string.Format(DOWNLOAD_FILENAME_FORMAT, title, loggerFilename) + ".xml";

                                filename = string.Format("{0}\\SP5_{1}_{2}.xml", baseFolder, title, loggerFilename);


                                // A failed check returns in the middle of the loop. Files already
                                // written for earlier lead-ins stay on disk, and no count message
                                // is shown.
                                if(!BaseHole.IsValidISO(txt))
                                {
                                    var msg = String.Format("Auto generated download filename: {0} contains unsupported Logger II characters. Please change the blast title: {1} to support ISO-8859-1 characters", txt, title);
                                    XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                if (title.Length > MAX_LOGGERII_FILENAME_TITLE_LENGTH)
                                {
                                    var msg = String.Format("Auto generated download filename: {0} exceeds character limit for title. Please change the blast title: {1} to {2} characters", txt, title, MAX_LOGGERII_FILENAME_TITLE_LENGTH);
                                    XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                int extraChars = txt.Length - MAX_LOGGERII_FILENAME_LENGTH;
                                if (extraChars > 0)
                                {
                                    var msg = String.Format("Auto generated download filename: {0} exceeds {1} character maximum", txt, MAX_LOGGERII_FILENAME_LENGTH);
                                    extraChars = title.Length - extraChars;
                                    if (extraChars > 0)
                                    {
                                        msg += String.Format(". Reducing the length of the blast title by {0} characters should resolve this", extraChars);
                                    }
                                    XtraMessageBox.Show(msg, StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                                RecentFolder = Path.GetDirectoryName(filename);

                                // Each lead-in gets its own SPLogger with no handshake and the
                                // file path, disposed by the using block before the next lead-in.
                                using (SPLogger logger = new SPLogger(Handshake.None, filename))
                                {
                                    logger._leadin = leadin;
                                    logger.SendData(CDDefinitions.EBSLoggerType.LoggerIITextFile, out sessionId);
                                    if (sessionId.IsNotNullOrEmpty())
                                    {
                                        total_written -= 1;
                                        XtraMessageBox.Show(sessionId);
                                    }
                                }
                            }
                        }
                        // Shows how many Logger II lead-ins were written without a session
                        // message.
                        XtraMessageBox.Show(string.Format(StrResources.stExportLoggerSuccess2,total_written));
                    }
                    else
                    {
                        // Single Logger II send: writes to the filename confirmed earlier.
                        SetLogID(_logger);
                        using (SPLogger logger = new SPLogger(Handshake.None, filename))
                        {
                            logger._leadin = _logger;
                            logger.SendData(CDDefinitions.EBSLoggerType.LoggerIITextFile, out sessionId);
                            // A non-empty sessionId replaces the success text, which otherwise
                            // gives the logger abbreviation and its detonator count.
                            XtraMessageBox.Show(sessionId.IsNotNullOrEmpty() ? sessionId : string.Format(StrResources.stSendLoggerSuccess, _Blast.SPDefaultValues.EBSLoggerAbbrev(_logger.ID), _logger.Count));
                        }
                    }
                }
                else
                {
                    // Non-Logger-II types reach here with filename still null. The boolean passed
                    // to SendData is true only for ShotLoc.
                    SetLogID(_logger);
                    using (SPLogger logger = new SPLogger(Handshake.XOnXOff, filename))
                    {
                        // Exceptions from SendData are logged and shown here. The outer handlers
                        // only see exceptions raised outside this block, such as from the SPLogger
                        // constructor or its disposal.
                        try
                        {
                            logger._leadin = _logger;
                            logger.SendData(_logger.LoggerType == CDDefinitions.EBSLoggerType.ShotLoc);
                            XtraMessageBox.Show(string.Format(StrResources.stSendLoggerSuccess, _Blast.SPDefaultValues.EBSLoggerAbbrev(_logger.ID), _logger.Count));
                        }
                        catch (Exception ex2)
                        {
                            LogFile.Instance.Log(LogLevel.Error, ex2.ToString());

                            // The caption is chosen by whether a filename was set: a write error
                            // without one, an export error with one.
                            if (filename == null)
                            {
                                XtraMessageBox.Show(ex2.Message, StrResources.stLoggerWriteError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                XtraMessageBox.Show(ex2.Message, StrResources.stLoggerExportError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            }
            catch (NotSupportedException ex)
            {
                LogFile.Instance.Log(LogLevel.Error, ex.ToString());
                if (filename == null)
                {
                    // Without a filename the failure is reported against the port named by
                    // SPLogger.PortName.
                    XtraMessageBox.Show(string.Format(StrResources.stLoggerComError, SPLogger.PortName()), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    XtraMessageBox.Show(string.Format(StrResources.stLoggerFileExportError, filename, ex.Message), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                LogFile.Instance.Log(LogLevel.Error, ex.ToString());
                if (filename == null)
                {
                    XtraMessageBox.Show(string.Format(StrResources.stLoggerComError, SPLogger.PortName()), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    XtraMessageBox.Show(string.Format(StrResources.stLoggerFileExportError, filename, ex.GetType().Name), StrResources.stEBSUpload, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Pops up a confirm dialog if any holes in the collection have delay time marked as undefined.
        /// </summary>
        /// <param name="baseHoles">Collection of holes to check.</param>
        /// <returns>True, if we should stop.</returns>
        private bool StopDueToUndefined(IEnumerable<BaseHole> baseHoles)
        {
            // Gathers every EBS initiation point across the given holes whose programmed time
            // equals EBS_UNDEF_TIME. The count shown is of points, not holes, so a hole with two
            // undefined EBS points adds 2.
            bool stop = false;
            var undefinedHoles = baseHoles.SelectMany(o => o.InitPoints).Where(o => o.EBS).Where(o => o.InitPt.ProgramTime == ISResource.EBS_UNDEF_TIME).ToList();
            if (undefinedHoles.Any())
            {
                string message = String.Format(StrResources.stConfirmExportUndefinedDelays, undefinedHoles.Count);
                // Yes means continue and returns false; No returns true. With no holes or no
                // undefined points there is no prompt and the result is false.
                stop = (XtraMessageBox.Show(message, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) ? false : true;
            }
            return stop;
        }

        /// <summary>
        /// By default the logger part is the ID padded to two digits, so ID 7 gives "07". Models
        /// other than E3, Trojan, Fortress and Blue keep that form.
        /// </summary>
        private string GetLoggerNameForDownloadFilename(SPEBSLeadin _logger)
        {
            string idAsString = _logger.ID.ToString("d2");
            if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "E3")
            {
                // E3 wraps the ID at 12 without padding and adds S above 12, else M. ID 14 gives
                // 13 % 12 + 1 = 2, so "2S"; ID 5 gives "5M".
                idAsString = ((((_logger.ID - 1) % 12) + 1)).ToString();
                if (_logger.ID > 12)
                {
                    idAsString += "S";
                }
                else
                {
                    idAsString += "M";
                }
            }

            else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Trojan")
            {
                // Trojan wraps at 8 in the same way. ID 9 gives 8 % 8 + 1 = 1, so "1S"; ID 8 gives
                // "8M".
                idAsString = (((((_logger.ID - 1) % 8) + 1)).ToString());
                if (_logger.ID > 8)
                {
                    idAsString += "S";
                }
                else
                {
                    idAsString += "M";
                }
            }
            else if (_Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Fortress" || _Blast.SPDefaultValues.EBSBlasterModel.ToString() == "Blue")
            {
                // Fortress and Blue give a two-digit position, then B, then a bank number from
                // integer division. ID 14 gives (13 % 12 + 1) = "02" and (13 / 12 + 1) = 2, so
                // "02B2"; ID 12 gives "12B1".
                idAsString = ((_logger.ID - 1) % 12 + 1).ToString("D2") + "B" + ((_logger.ID - 1) / 12 + 1).ToString();
                if (_logger.LoggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II)
                {
                    // Logger II lead-ins on these models get an L prefix, for example "L02B2".
                    idAsString = "L" + idAsString;
                }
            }
            return idAsString;
        }

        /// <summary>
        /// Get blast title for downloaded file name
        /// </summary>
        /// <param name="loggerType"></param>
        /// <returns></returns>
        private string GetTitleForDownloadFilename(CDDefinitions.EBSLoggerType loggerType)
        {
            // A null title becomes empty and surrounding whitespace is trimmed.
            var title = _Blast.FileHeader.Title?.Trim() ?? string.Empty;
            // Each character is tested on its own against ACCEPTED_FILENAME_CHARACTERS, and any
            // that fail are dropped rather than replaced.
            title = string.Join("", title.Where(c => ACCEPTED_FILENAME_CHARACTERS.IsMatch(c.ToString())));
            if (string.IsNullOrWhiteSpace(title))
            {
                // If nothing usable remains, Logger II gets the fixed title "DWNLD" and other
                // types get "download". The filename checks in DownLoad then run on this fallback.
                title = loggerType == CDDefinitions.EBSLoggerType.IKON_LOGGER_II ? "DWNLD" : "download";
            }
            return title;
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            ParentForm.Close();
        }

        /// <summary>
        /// Exactly one translation view is reported, and ShowTranslationView does nothing for any
        /// index.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        /// <summary>
        /// Re-applies Ikon upload data to the selected lead-in only when
        /// EBSApplyIDsAndDelaysFromUploads is on, then repopulates the grid for that lead-in either
        /// way. With no selection it returns before any message.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (cb_Loggers.SelectedItem == null)
                return;

            MessageBox.Show("Beta test - stimulate upload again");

            // find logger id
            var id = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            var leadin = _Blast.GetEBSLeadin(id);

            // apply ids and check if we found all points. If we didnt, we might have used the wrong log section...
            if (BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads)
            {
                // Upload times are applied only when the upload-times box is checked. The setting
                // in the condition is already true inside this branch.
                _Blast.ImportIkonData(this.Parent, leadin, chkUploadTimes.Checked && BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads);
            }
            else
            {
                MessageBox.Show("Beta test - You arent in retiming mode - update not performed");
            }
            
            // fill in the gridview
            populateGrid(leadin.ID);
        }

        private void btnEBSPrefs_Click(object sender, EventArgs e)
        {
            // Opens the EBS section of the settings editor, then refreshes the COM port label from
            // General/ComPort, passing 2 as the fallback value.
            AppSettingsMgr.EditData("EBS");
            this.labComPort.Text = "COM" + AppUtils.UserData.asInteger("General/ComPort", 2);
        }

        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            // The notice appears before the selection check, so it shows even when nothing is
            // selected.
            MessageBox.Show("Beta test - clear all dets");
            // validate leadin
            if (cb_Loggers.SelectedItem == null)
                return;

            // find logger in blast
            var id = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            var leadin = _Blast.GetEBSLeadin(id);

            // find all the point
            var points = leadin.GetInitPoints();

            // Every point of the lead-in gets the undefined Ikon ID and IkonFlag 255, and its
            // first four DetData entries are zeroed.
            foreach (var p in points)
            {
                p.IkonID = ISResource.EBS_UNDEF_ID;
                p.IkonFlag = 255;
                p.DetData[0] = 0;
                p.DetData[1] = 0;
                p.DetData[2] = 0;
                p.DetData[3] = 0;

            }

            // invalide harness holes
            var holes = _Blast.GetHarnessHoles(leadin);
            foreach (var h in holes)
            {
                // Each harness hole is invalidated as an undoable edit before the single view
                // refresh below.
                h.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
            }

            // refresh view
            _Blast.RefreshViews(false);
        }

        private void cbxLoggerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler is ignored while _ChangingLoggers is set and when no logger is selected.
            if (_ChangingLoggers)
                return;

            if (cb_Loggers.SelectedItem == null)
                return;

            var id = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            var leadin = _Blast.GetEBSLeadin(id);
            CDDefinitions.EBSLoggerType newLoggerType;
            int selectedIndex = cbxLoggerType.SelectedIndex;
            // Index 1 always selects IKON_LOGGER_II. Any other index picks by capability in
            // priority order: DragonDet first, then reload support (ShotLoc), then two-det support
            // (IKON_LOGGER_II), else ikon. So index 0 can also yield IKON_LOGGER_II when only
            // two-det support is on.
            switch (selectedIndex)
            {
                case 1:
                    newLoggerType = CDDefinitions.EBSLoggerType.IKON_LOGGER_II; break;   //Legacy
                default:
                    {
                        if (BlastContext.Context.SPDefaultValues.IsDragonDet())
                        {
                            newLoggerType = CDDefinitions.EBSLoggerType.DRAGONDET;    //Dragon
                        }
                        else if (BlastContext.Context.SPDesignData.SupportIkonReload)
                        {
                            newLoggerType = CDDefinitions.EBSLoggerType.ShotLoc;    //Reload
                        }
                        else if (BlastContext.Context.SPDesignData.SupportIkon2dets)
                        {
                            newLoggerType = CDDefinitions.EBSLoggerType.IKON_LOGGER_II;    //2 dets
                        }
                        else
                        {
                            newLoggerType = CDDefinitions.EBSLoggerType.ikon;    //1 det
                        }
                    } break;
            }
            // The type is rewritten, the grid repopulated and the blast marked modified only when
            // the type actually changes, so reselecting the same type leaves the blast unmodified.
            if (newLoggerType != leadin.LoggerType)
            {
                leadin.LoggerType = newLoggerType;
                populateGrid(leadin.ID);
                _Blast.SetModified();
            }
        }

        private void simpleButton1_Click_2(object sender, EventArgs e)
        {
            MessageBox.Show("Beta test - clear deleted and reset flags");
            // validate leadin
            if (cb_Loggers.SelectedItem == null)
                return;

            // find logger in blast
            var id = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            var leadin = _Blast.GetEBSLeadin(id);

            // find all the point
            var points = leadin.GetInitPoints();

            // Only points whose IkonFlag is 20 are reset to 0; every other flag value is left
            // unchanged.
            foreach (var p in points)
            {
                if (p.IkonFlag == 20)
                {
                    p.IkonFlag = 0;
                }
            }

            // invalide harness holes
            var holes = _Blast.GetHarnessHoles(leadin);
            foreach (var h in holes)
            {
                // Logging exceptions are recomputed before invalidation, so the invalidated hole
                // already carries the reset flags.
                h.UpdateLoggingExceptions();
                h.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
            }

            // refresh
            _Blast.RefreshViews(false);
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            // The selected lead-in's UploadedData is written to uploaddata.xml.
            var id = (cb_Loggers.SelectedItem as ListItemHelper<int>).Payload;
            var leadin = _Blast.GetEBSLeadin(id);

            try
            {
                // The relative name resolves against the process's current directory, and
                // FileMode.Create overwrites any existing file.
                using (Stream destStream = new FileStream("uploaddata.xml", FileMode.Create))
                {
                    // call up the CD render write document
                    var renderer = new XmlExtendedWriter(destStream, System.Text.Encoding.UTF8);
                    renderer.XmlRootName = "UploadData";
                    renderer.Description = "ikon upload";
                    // The calls run BeginDoc, WriteList, EndDoc, Flush in that order, so the
                    // upload list is written inside the UploadData root before the stream is
                    // closed.
                    renderer.BeginDoc();

                    renderer.WriteList("upload", leadin.UploadedData);

                    renderer.EndDoc();
                    renderer.Flush();

                    destStream.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating or writing the file goes to
                // IOExceptionCheck.CheckWritingException along with the file name, instead of
                // being rethrown.
                IOExceptionCheck.CheckWritingException(ex, "uploaddata.xml");
            }
        }
    }
}
