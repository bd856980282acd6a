/*
 * Loads FastReport .frx templates, binds application data to them and shows, prints or opens them
 * in the designer, all through one shared singleton that is also registered as a settings module.
 * Each output method follows the same order: resolve a template path, report a missing file and
 * stop, Load the template, RegisterData under the names the template uses, call LocalizeReports,
 * set the unit and header parameters, then Show, Print or Design. Templates are looked for in the
 * user's report folder before the application's FixedReports and Reports folders. Printer settings
 * chosen for logger reports are kept between calls until cleared.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using DevExpress.XtraEditors;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.SPReporting.Forms;
using Galmevo.SPReporting.Classes;

/*
 * Reporting class handles the o purpose
 * - Creates report objects with the correct paths etc
 * - Creates necessary derfiotions that are necessary to make the report happen
 *      - e.g. the source etc
 */

namespace Galmevo.SPReporting
{
    public class Reporting : IModuleAppSettings
    {
        /// <summary>
        /// Both system folder constants end in a backslash because they are appended straight after
        /// AppUtils.ExePath() and before the file name, rather than joined with Path.Combine.
        /// </summary>
        public const string SYSTEM_FIXREPORT_FOLDER = @"FixedReports\";
        public const string SYSTEM_REPORT_FOLDER = @"Reports\";
        /// <summary>
        /// Name of the application data subfolder used when no custom report folder is stored.
        /// </summary>
        public const string REPORT_FOLDER = "Reports";

        /// <summary>
        /// Read from the user setting on every access rather than cached, falling back to
        /// DefaultReportFolder when no custom folder is stored.
        /// </summary>
        public static string ReportFolder
        {
            get { return AppUtils.UserData.asString("General/CustomReportFolder", DefaultReportFolder); }
        }

        public static string DefaultReportFolder
        {
            get { return AppUtils.GetAppDataSubfolder(REPORT_FOLDER); }
        }

        /// <summary>
        /// Page name that GetSettingPageNames advertises and CreateSettingsPage matches; the two
        /// must agree for the page to be created.
        /// </summary>
        public static string OPTION_PAGE_REPORTING = "Reporting";

        // The singleton instance of this class.
        public static Reporting Instance { get { return Nested.Reporting; } }

        // This private class handles the singleton creation
        private class Nested
        {
            /// <summary>
            /// The empty static constructor stops the type from being marked beforefieldinit, so
            /// the instance is created on first access to Instance, and CLR type initialisation
            /// runs that creation once even across threads.
            /// </summary>
            static Nested() { }
            internal static readonly Reporting Reporting = new Reporting();
        }

        // Make the class private as we don't need to create an instance
        Reporting() { }
        /// <summary>
        /// Named values stored through the indexer, held for the life of the singleton.
        /// </summary>
        readonly Dictionary<string, object> _ReportVariables = new Dictionary<string, object>();


        /// <summary>
        /// Registering hands the singleton to AppSettingsMgr, so this call is also what creates it
        /// unless Instance was used earlier.
        /// </summary>
        public static void Initialize()
        {
            // Register custom reports with AppSettingsMgr
            AppSettingsMgr.RegisterModule(Instance);
        }

        /// <summary>
        /// Reading a name that was never set returns null instead of throwing; setting a name adds
        /// it or overwrites the old value.
        /// </summary>
        public object this[string name]
        {
            get 
            {
                if (_ReportVariables.ContainsKey(name))
                    return _ReportVariables[name];
                else
                    return null;
            }
            set { _ReportVariables[name] = value; }
        }

        /// <summary>
        /// Writes the same user setting key that ReportFolder reads.
        /// </summary>
        public void SetReportFolder(string folder)
        {
            AppUtils.UserData.SetValue("General/CustomReportFolder", folder);
        }

        /// <summary>
        /// Copies each top-level .frx template and an optional cache.xml from oldFolder into the
        /// current ReportFolder, overwriting files with the same name. If oldFolder is missing,
        /// nothing happens, and subfolders are not copied.
        /// </summary>
        public static void CopyTemplatesFromOldFolder(string oldFolder)
        {
            if (!Directory.Exists(oldFolder))
                return;

            foreach(string src in Directory.GetFiles(oldFolder, "*.frx"))
            {
                File.Copy(src, Path.Combine(ReportFolder, Path.GetFileName(src)), true);
            }

            if (File.Exists(Path.Combine(oldFolder, "cache.xml")))
                File.Copy(Path.Combine(oldFolder, "cache.xml"), Path.Combine(ReportFolder, "cache.xml"), true);
        }

        /// <summary>
        /// Tries six locations in order and returns the first that exists, or an empty string. For
        /// example, with culture fr and report Blast it tries ReportFolder\Blast.fr.frx and
        /// ReportFolder\Blast.en.frx, then Blast.fr.frx and Blast.en.frx under FixedReports, then
        /// the same two under Reports. English candidates are accepted only when defaultEnglish is
        /// true, so with it false an English file in the user folder is passed over for a localized
        /// one in the application folders. Every candidate is logged.
        /// </summary>
        public string GetReportFileName(string _reportname, bool defaultEnglish)
        {
            // check: first in the user appdata CMS folder for a translated version
            string reportfile = Path.Combine(ReportFolder, _reportname + "." + LocalizationMgr.CurrentCultureName + ".frx");
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            if (File.Exists(reportfile))
                return reportfile;

            // check: then in the user appdata CMS folder for a English version
            reportfile = Path.Combine(ReportFolder, _reportname + ".en.frx");
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            // The non-short-circuit & evaluates both sides but gives the same result as &&: the
            // file must exist and English must be allowed.
            if (File.Exists(reportfile) & defaultEnglish)
                return reportfile;

            // no CMS vestion, check CSP folders
            reportfile = AppUtils.ExePath() + SYSTEM_FIXREPORT_FOLDER + _reportname + "." + LocalizationMgr.CurrentCultureName + ".frx";
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            if (File.Exists(reportfile))
                return reportfile;

            reportfile = AppUtils.ExePath() + SYSTEM_FIXREPORT_FOLDER + _reportname + ".en.frx";
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            if (File.Exists(reportfile) & defaultEnglish)
                return reportfile;

            reportfile = AppUtils.ExePath() + SYSTEM_REPORT_FOLDER + _reportname + "." + LocalizationMgr.CurrentCultureName + ".frx";
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            if (File.Exists(reportfile))
                return reportfile;

            reportfile = AppUtils.ExePath() + SYSTEM_REPORT_FOLDER + _reportname + ".en.frx";
            LogFile.Add(LogLevel.Information, "GetReportFileName checking " + reportfile);
            if (File.Exists(reportfile) & defaultEnglish)
                return reportfile;

            // Callers treat the empty string as not found and show the missing-file message.
            return "";
        }

        /// <summary>
        /// Unlike GetReportFileName, this takes an explicit culture, has no English fallback and
        /// skips FixedReports: it tries only the user's report folder, then the application's
        /// Reports folder.
        /// </summary>
        protected string GetReportFileNameLocalized(string _reportname, string culture)
        {
            // check: first in the user appdata CMS folder
            string reportfile = Path.Combine(ReportFolder, _reportname + "." + culture + ".frx");
            if (File.Exists(reportfile))
                return reportfile;

            // no CMS vestion, check CSP folder
            reportfile = AppUtils.ExePath() + SYSTEM_REPORT_FOLDER + _reportname + "." + culture + ".frx";
            LogFile.Add(LogLevel.Information, "GetReportFileNameLocalized checking " + reportfile);
            if (File.Exists(reportfile))
                return reportfile;

            return "";
        }


        /// <summary>
        /// Sets the unit parameters first, then copies header fields from the first collection
        /// named RPTHeader that has at least one item. Its Data must be a List&lt;RPTHeader&gt; or
        /// the cast throws. Only element 0 is used and the loop stops after it, so later RPTHeader
        /// collections are ignored; with none, only units are set.
        /// </summary>
        public void SetParameters(Report report, List<ReportDataCollection> data)
        {
            SetParameters(report);
            foreach (ReportDataCollection rdc in data)
            {
                if (rdc.Name == "RPTHeader" && ((List<RPTHeader>)rdc.Data).Count > 0)
                {
                    RPTHeader header = ((List<RPTHeader>)rdc.Data)[0];
                    report.SetParameterValue("Title", header.Title);
                    report.SetParameterValue("Author", header.Author);
                    report.SetParameterValue("FileName", header.Filename);
                    report.SetParameterValue("MineName", header.MineName);
                    report.SetParameterValue("Location", header.Location);
                    report.SetParameterValue("Customer", header.Customer);
                    report.SetParameterValue("Comment", header.Comment);
                    report.SetParameterValue("ProfileComment", header.ProfileComment);
                    report.SetParameterValue("Shotfirer", header.Shotfirer);
                    report.SetParameterValue("Surveyor", header.Surveyor);
                    report.SetParameterValue("Boretracker", header.Boretracker);
                    report.SetParameterValue("BlastType", header.BlastType);
                    report.SetParameterValue("RockType", header.RockType);
                    report.SetParameterValue("OrderNumber", header.OrderNumber);
                    report.SetParameterValue("FiringTime", header.FiringTime);
                    break;
                }
            }
        }

        /// <summary>
        /// Each parameter gets the current display unit text from UnitsMgr at the time of the call,
        /// so the report shows whatever units are selected when it is built.
        /// </summary>
        public void SetParameters(Report report)
        {
            report.SetParameterValue("LengthUnit", UnitsMgr.UnitStr(UnitType.Length));
            report.SetParameterValue("DepthUnit", UnitsMgr.UnitStr(UnitType.Depth));
            report.SetParameterValue("DiameterUnit", UnitsMgr.UnitStr(UnitType.Diameter));
            report.SetParameterValue("TemperatureUnit", UnitsMgr.UnitStr(UnitType.Temperature));
            report.SetParameterValue("AreaUnit", UnitsMgr.UnitStr(UnitType.Area));
            report.SetParameterValue("VolumeUnit", UnitsMgr.UnitStr(UnitType.Volume));
            report.SetParameterValue("DeckWeightUnit", UnitsMgr.UnitStr(UnitType.DeckWeight));
            report.SetParameterValue("ProductWeightUnit", UnitsMgr.UnitStr(UnitType.ProductWeight));
            report.SetParameterValue("BulkWeightUnit", UnitsMgr.UnitStr(UnitType.BulkWeight));
            report.SetParameterValue("PPVUnit", UnitsMgr.UnitStr(UnitType.PPV));
            report.SetParameterValue("AirblastUnit", UnitsMgr.UnitStr(UnitType.Airblast));
        }

        /// <summary>
        /// Wraps the single header and logger header in one-element lists because RegisterData
        /// binds collections; the names passed must match the data sources used in the template.
        /// Only unit parameters are set here, not the header parameters.
        /// </summary>
        public void ShowLoggerReport(RPTHeader header, RPTEBSLoggerHeader loggerHeader, List<RPTEBSLogger> loggerData, string reportName)
        {
            Report report = new Report();
            string reportFile = GetReportFileName(reportName, true);
            LogFile.Add(LogLevel.Information, "ShowLoggerReport report name " + reportName + " defintion file " + reportFile);

            // Returns before Load, so nothing is displayed and nothing is thrown to the caller.
            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);
            List<RPTHeader> headers = new List<RPTHeader>();
            headers.Add(header);

            List<RPTEBSLoggerHeader> loggerHeaders = new List<RPTEBSLoggerHeader>();
            loggerHeaders.Add(loggerHeader);

            // register the report source
            report.RegisterData(headers, "RPTHeader");
            report.RegisterData(loggerHeaders, "RPTEBSLoggerHeader");
            report.RegisterData(loggerData, "RPTEBSLogger");
            LocalizeReports();
            SetParameters(report);
            report.Show();
        }

        /// <summary>
        /// Makes the next PrintLoggerReport show the printer dialog again.
        /// </summary>
        public void ClearPrintSettings()
        {
            _PrintSettings = null;
        }

        /// <summary>
        /// Printer settings captured from the first logger print; null means none are saved yet.
        /// </summary>
        private FastReport.PrintSettings _PrintSettings = null;
        /// <summary>
        /// Loads and binds data like ShowLoggerReport but prints. The first call shows the printer
        /// dialog and saves the chosen settings; later calls apply the saved settings with the
        /// dialog hidden, until ClearPrintSettings is called.
        /// </summary>
        public void PrintLoggerReport(RPTHeader header, RPTEBSLoggerHeader loggerHeader, List<RPTEBSLogger> loggerData, string reportName)
        {
            Report report = new Report();
            string reportFile = GetReportFileName(reportName, true);
            LogFile.Add(LogLevel.Information, "Print logger report " + reportName + " using report file " + reportFile);

            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);
            List<RPTHeader> headers = new List<RPTHeader>();
            headers.Add(header);

            List<RPTEBSLoggerHeader> loggerHeaders = new List<RPTEBSLoggerHeader>();
            loggerHeaders.Add(loggerHeader);

            // register the report source
            report.RegisterData(headers, "RPTHeader");
            report.RegisterData(loggerHeaders, "RPTEBSLoggerHeader");
            report.RegisterData(loggerData, "RPTEBSLogger");
            // The dialog is shown only when no settings have been saved.
            bool showDlg = _PrintSettings == null;

            if (_PrintSettings != null)
                report.PrintSettings.Assign(_PrintSettings);
            report.PrintSettings.ShowDialog = showDlg;

            LocalizeReports();
            SetParameters(report);
            report.Print();  // Show printer selection dialog

            // Only the first print saves settings; later prints, with the dialog hidden, reuse
            // them as they are.
            if (_PrintSettings == null)
            {
                _PrintSettings = new PrintSettings();
                _PrintSettings.Assign(report.PrintSettings);
            }
        }

        /// <summary>
        /// Binds the header and blaster status list and displays the report with Show, in the same
        /// order as ShowLoggerReport.
        /// </summary>
        public void PrintStatusReport(RPTHeader header, List<RPTEBSBlasterStatus> reportData, string reportName)
        {
            Report report = new Report();
            string reportFile = GetReportFileName(reportName, true);
            LogFile.Add(LogLevel.Information, "Print status report using report file " + reportFile);

            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);
            List<RPTHeader> headers = new List<RPTHeader>();
            headers.Add(header);

            // register the report source
            report.RegisterData(headers, "RPTHeader");
            report.RegisterData(reportData, "RPTEBSBlasterStatus");
            LocalizeReports();
            SetParameters(report);
            report.Show();
        }

        /// <summary>
        /// Follows the same flow as PrintStatusReport, with the field report list registered as
        /// RPTEBSFieldReport, and also displays it with Show.
        /// </summary>
        public void PrintFieldReport(RPTHeader header, List<RPTEBSFieldReport> reportData, string reportName)
        {
            Report report = new Report();
            string reportFile = GetReportFileName(reportName, true);
            LogFile.Add(LogLevel.Information, "Print field report using report file " + reportFile);

            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);
            List<RPTHeader> headers = new List<RPTHeader>();
            headers.Add(header);

            // register the report source
            report.RegisterData(headers, "RPTHeader");
            report.RegisterData(reportData, "RPTEBSFieldReport");
            LocalizeReports();
            SetParameters(report);
            report.Show();
        }

        /// <summary>
        /// Resolves the template for an explicit culture, registers every collection under its own
        /// name, sets the unit and header parameters and sends the report straight to Print.
        /// </summary>
        public void PrintReport(List<ReportDataCollection> data, string reportName, string culture)
        {
            Report report = new Report();
            string reportFile = GetReportFileNameLocalized(reportName, culture);
            LogFile.Add(LogLevel.Information, "Print report using report file " + reportFile);

            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);

            // register the report source
            foreach (ReportDataCollection rdc in data)
            {
                report.RegisterData(rdc.Data, rdc.Name);
            }

            LocalizeReports();
            SetParameters(report, data);
            report.Print();
        }

        /// <summary>
        /// Combines several templates into one preview. Each entry is name.culture; for example,
        /// Blast.de resolves Blast.de.frx through GetReportFileNameLocalized. The first template is
        /// prepared fresh with the data registered. Each later one is loaded into the same Report
        /// and prepared with append, so its pages follow the earlier ones. A missing file stops
        /// everything, but a failure while preparing one template is logged and shown, and the loop
        /// continues.
        /// </summary>
        public void PreviewReports(List<ReportDataCollection> data, List<string> reports)
        {
            if (reports.Count < 1)
                return;

            bool pagesAdded = true;
            Report report = new Report();
            foreach (string row in reports)
            {
                string[] rep = row.Split('.');
                string reportFile = GetReportFileNameLocalized(rep[0], rep[1]);
                LogFile.Add(LogLevel.Information, "Preview reports using report file " + reportFile);

                if (reportFile == "" || !File.Exists(reportFile))
                {
                    LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                    // Unlike the single-report methods, the message shows the file name of the
                    // resolved path rather than the entry from the list.
                    XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, Path.GetFileName(reportFile)),
                            Properties.strResources.stReportError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                report.Load(reportFile);
                try
                {
                    // pagesAdded stays true only until the first template has been prepared, and
                    // it chooses between a fresh Prepare and an appending one.
                    if (pagesAdded)
                    {
                        // register the report source
                        foreach (ReportDataCollection rdc in data)
                        {
                            report.RegisterData(rdc.Data, rdc.Name);
                        }
                        SetParameters(report, data);
                        report.Prepare();
                        pagesAdded = false;
                    }
                    else
                    {
                        SetParameters(report, data);
                        report.Prepare(true);// true - append to existing report
                    }
                }
                catch (Exception exp)
                {
                    AppUtils.LogError("Exception in report file: " + exp.Message);
                    XtraMessageBox.Show(Properties.strResources.stReportFileException,
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Loads the FastReport locale before the preview window opens.
            LocalizeReports();
            report.ShowPrepared();
        }

        /// <summary>
        /// Merges templates the same way as PreviewReports but ends in PrintPrepared; here an
        /// exception while preparing is not caught and goes to the caller.
        /// </summary>
        public void PrintReports(List<ReportDataCollection> data, List<string> reports)
        {
            if (reports.Count < 1)
                return;

            bool pagesAdded = true;
            Report report = new Report();
            foreach (string row in reports)
            {
                string[] rep = row.Split('.');
                string reportFile = GetReportFileNameLocalized(rep[0], rep[1]);
                LogFile.Add(LogLevel.Information, "Print reports using report file " + reportFile);

                if (reportFile == "" || !File.Exists(reportFile))
                {
                    LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                    XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, Path.GetFileName(reportFile)),
                            Properties.strResources.stReportError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                report.Load(reportFile);
                if (pagesAdded)
                {
                    // register the report source
                    foreach (ReportDataCollection rdc in data)
                    {
                        report.RegisterData(rdc.Data, rdc.Name);
                    }
                    SetParameters(report, data);
                    report.Prepare();
                    pagesAdded = false;
                }
                else
                {
                    SetParameters(report, data);
                    report.Prepare(true);// true - append to existing report
                }
            }

            LocalizeReports(); // must heppen after report.Load
            report.PrintPrepared();  // Show printer options, etc
        }

        /// <summary>
        /// Single-template counterpart of PrintReport that opens a preview window instead of
        /// printing.
        /// </summary>
        public void PreviewReport(List<ReportDataCollection> data, string reportName, string culture)
        {
            Report report = new Report();
            string reportFile = GetReportFileNameLocalized(reportName, culture);
            LogFile.Add(LogLevel.Information, "Preview report using report file " + reportFile);

            if (reportFile == "" || !File.Exists(reportFile))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportName),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            report.Load(reportFile);
            // register the report source
            foreach (ReportDataCollection rdc in data)
            {
                report.RegisterData(rdc.Data, rdc.Name);
            }
            LocalizeReports();
            SetParameters(report, data);
            report.Show();
        }

        /// <summary>
        /// Replaces the designer's save dialog so saving starts in ReportFolder. Cancelling sets
        /// e.Cancel, and the chosen path is written back to e.FileName.
        /// </summary>
        void CustomSaveDialog_Handler(object sender, OpenSaveDialogEventArgs e)
        {
            using (SaveFileDialog sd = new SaveFileDialog())
            {
                sd.InitialDirectory = ReportFolder; // template folder;
                sd.FileName = e.FileName;
                e.Cancel = sd.ShowDialog() != DialogResult.OK;
                e.FileName = sd.FileName;
            }
        }

        /// <summary>
        /// Opens the FastReport designer on a template with the given data bound. An empty path
        /// always stops with the missing-file message. With fileMustExist false, no file is loaded
        /// and the designer starts with an empty report, but reportFile still sets the working
        /// directory.
        /// </summary>
        public void DesignReport(List<ReportDataCollection> data, string reportFile, bool defaultEnglish, bool fileMustExist)
        {
            Report report = new Report();
            if (reportFile == "" || (fileMustExist && !File.Exists(reportFile)))
            {
                LogFile.Add(LogLevel.Error, "Report file \"" + reportFile + "\" not found!");
                XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileMissing, reportFile),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // reportFile cannot be empty here after the check above, so loading depends only on
            // fileMustExist.
            if (fileMustExist || reportFile == "")
            {
                try
                {
                    report.Load(reportFile);
                }
                catch (Exception)
                {
                    XtraMessageBox.Show(string.Format(Properties.strResources.stReportFileFormatError, reportFile),
                        Properties.strResources.stReportError,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return; 
                }
            }
            // register the report source
            foreach (ReportDataCollection rdc in data)
            {
                report.RegisterData(rdc.Data, rdc.Name);
            }
            
            LocalizeReports();
            SetParameters(report, data);

            // The handler sends designer saves through CustomSaveDialog_Handler.
            EnvironmentSettings env = new EnvironmentSettings();
            env.DesignerSettings.CustomSaveDialog += new OpenSaveDialogEventHandler(CustomSaveDialog_Handler);

            // Sets the process-wide working directory to the template's folder; it is not restored
            // afterwards.
            Environment.CurrentDirectory = Path.GetDirectoryName(reportFile);
            report.Design();
        }


        /// <summary>
        /// Maps the current culture to a FastReport .frl file in FixedReports and loads it with
        /// Res.LoadLocale, which sets the language of FastReport's own dialogs and preview. Only
        /// the eight listed cultures are mapped; for example, de loads German.frl. Any other
        /// culture, or a missing file, loads nothing and leaves whatever locale was already loaded.
        /// </summary>
        public void LocalizeReports()
        {
            // Takes the reportLoadPath to localise supplied reports
            string locale = "";

            if (LocalizationMgr.CurrentCultureName == "zh-Hans")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Chinese (Simplified).frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "fr")
            {
                locale = AppUtils.ExePath() + @"FixedReports\French.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "de")
            {
                locale = AppUtils.ExePath() + @"FixedReports\German.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "es")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Spanish.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "sv")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Swedish.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "id")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Indonesian.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "no")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Norwegian.frl";
            }
            else if (LocalizationMgr.CurrentCultureName == "ru")
            {
                locale = AppUtils.ExePath() + @"FixedReports\Russian.frl";
            }

            if (locale != "" && File.Exists(locale))
            {
                Res.LoadLocale(locale);
            }
        }

        #region ModuleAppSettings Members

        /// <summary>
        /// Builds the reporting options page for the one page name this module advertises; any
        /// other name returns null.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_REPORTING)
                return new ucReportAdmin();
            else
                return null;
        }

        /// <summary>
        /// Advertises exactly one page, matching the OPTION_PAGE_REPORTING name that
        /// CreateSettingsPage expects.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            ModuleAppSettingsItem[] result = new ModuleAppSettingsItem[1];

            result[0].PageName = OPTION_PAGE_REPORTING;
            result[0].DataContainer = null; // use default appSettings

            return result;
        }

        #endregion

    }
}
