using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Calnoza.Utils;
using Calnoza.WinForms;
using Xunit;

namespace Galmevo.Tests
{
    public class CalnozaWinFormsTests : System.IDisposable
    {
        private const string ProgramName = "CalnozaWinFormsTestProgram";
        private static readonly object StartLock = new object();
        private static bool _Started;

        // The start renames the program and reads its preferences, from which the program's folders
        // (templates, reports, rocks) and settings follow: the tests after these keep the ones before.
        private readonly string _Name = AppUtils.ApplicationName;
        private readonly Calnoza.Utils.IO.IPreferenceMgr _Preferences = Calnoza.Utils.IO.PreferenceMgr.IsInitialized() ? Calnoza.Utils.IO.PreferenceMgr.Instance : null;

        public void Dispose()
        {
            AppUtils.ApplicationName = _Name;
            if (_Preferences != null)
                typeof(Calnoza.Utils.IO.PreferenceMgr).GetField("_Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, _Preferences);
        }

        private static void StartProgram()
        {
            lock (StartLock)
            {
                if (_Started) return;
                AppUtils.Start(new string[0], ProgramName, AppUtils.CompileConfiguration.Release, AppUtils.TestConfiguration.Production, false);
                _Started = true;
            }
        }

        [Fact]
        public void StartMakesTheUserAndMachineDataFolders()
        {
            StartProgram();
            Assert.True(Directory.Exists(CalnozaWinUtils.AppDataFolder(ProgramName, false)));
            Assert.True(Directory.Exists(CalnozaWinUtils.UserAppDataFolder(ProgramName, false)));
            Assert.NotNull(AppUtils.UserData);
        }

        private class Page : UserControl, IModuleAppSettingsPage
        {
            public string GetSettingsCaption() { return "Page"; }
            public bool AcceptChanges(ref bool restartRequired) { return true; }
            public void SetDataContainer(object dataContainer) { }
            public bool ProgramOnly() { return true; }
            public void CopyFromProgramSettings() { }
        }

        private class Module : IModuleAppSettings
        {
            public readonly object Container = new object();
            public IModuleAppSettingsPage CreateSettingsPage(string name) { return name == "Blast" ? new Page() : null; }
            public ModuleAppSettingsItem[] GetSettingPageNames()
            {
                return new[] { new ModuleAppSettingsItem { PageName = "Blast", DataContainer = Container } };
            }
        }

        private class CountingDlg : IAppSettingsDlg
        {
            public int Pages;
            public void AddPage(IModuleAppSettingsPage page) { Pages++; }
            public DialogResult ShowDialog() { return DialogResult.OK; }
            public bool ShowSinglePage { get; set; }
            public bool ShowRestoreDefaults { get; set; }
        }

        [Fact]
        public void ModuleSettingsPagesRegisterAndDeregister()
        {
            Module module = new Module();
            AppSettingsMgr.RegisterModule(module);
            CountingDlg shown = new CountingDlg();
            AppSettingsMgr.EditSettings(shown, true, false, "Blast", module.Container);
            Assert.Equal(1, shown.Pages);

            AppSettingsMgr.DeRegisterModule(module);
            CountingDlg after = new CountingDlg();
            AppSettingsMgr.EditSettings(after, true, false, "Blast", module.Container);
            Assert.Equal(0, after.Pages);
        }

        [Fact]
        public void TextImportTemplateSplitsIntoAssignedFields()
        {
            // delimiter; header lines; then the field of each column ("?" for a column not used)
            string template = ",;1;Easting;?;Northing;";
            Assert.Equal(2, frmUniversalTextImportDlg.NumAssignedFields(template));
            Assert.Equal(2, frmUniversalTextImportDlg.MapFields(template, "Id;Easting;Northing", 1));
            Assert.Equal(-1, frmUniversalTextImportDlg.MapFields(template, "Id;Easting;Northing", 2));
        }

        [Fact]
        public void MruListKeepsNewestFirstAndDropsOldest()
        {
            StartProgram();
            string[] files = new string[3];
            for (int i = 0; i < files.Length; i++) files[i] = Path.GetTempFileName();
            try
            {
                MRUFileOpen mru = new MRUFileOpen(2, "Test/MRU");
                mru.Add(files[0]);
                mru.Add(files[1]);
                mru.Add(files[2]);
                Assert.Equal(new[] { files[2], files[1] }, mru.StringArray);

                mru.Add(files[1]);
                Assert.Equal(new[] { files[1], files[2] }, mru.StringArray);
            }
            finally
            {
                foreach (string f in files) File.Delete(f);
            }
        }

        private class CostReport : BaseReport
        {
            public override DataTable MakeData()
            {
                DataTable t = new DataTable();
                t.Columns.Add("Kind", typeof(string));
                t.Columns.Add("Cost", typeof(double));
                t.Rows.Add("B", 5.0);
                t.Rows.Add("A", 10.0);
                t.Rows.Add("B", 7.0);
                t.Rows.Add("A", 20.0);
                return t;
            }

            public override void AddColumns(frmCustomReport dlg)
            {
                dlg.AddGridColumn("Kind", "Kind", 80, new Set<ReportColumnOptions>(ReportColumnOptions.Group));
                dlg.AddGridColumn("Cost", "Cost", 80, new Set<ReportColumnOptions>(ReportColumnOptions.SortDescending, ReportColumnOptions.SummarySum, ReportColumnOptions.GroupSummarySum), "n1");
            }
        }

        [Fact]
        public void CustomReportGroupsRowsAndSumsEachGroupAndAll()
        {
            StartProgram();
            string file = Path.GetTempFileName();
            try
            {
                using (frmCustomReport form = new frmCustomReport())
                {
                    form.Report = new CostReport();
                    var grid = form.Controls.OfType<DevExpress.XtraGrid.GridControl>().Single();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).ExportToXls(file);
                }
                XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                string[] rows = XDocument.Load(file).Descendants(ss + "Row")
                    .Select(r => string.Join("|", r.Descendants(ss + "Data").Select(d => d.Value))).ToArray();
                string total = Calnoza.WinForms.Properties.StrResources.stTotal + " = ";
                Assert.Equal(new[]
                {
                    "Cost",
                    "Kind: A", "20", "10", total + string.Format("{0:n1}", 30m),
                    "Kind: B", "7", "5", total + string.Format("{0:n1}", 12m),
                    total + string.Format("{0:n1}", 42m)
                }, rows);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private class Ping : NotificationMessage { }

        private class PingObserver : INotifyObserver
        {
            public bool Throws;
            public readonly System.Threading.ManualResetEventSlim Got = new System.Threading.ManualResetEventSlim();

            public void Notification(NotificationMessage anObject)
            {
                Got.Set();
                if (Throws) throw new System.InvalidOperationException("observer fails");
            }
        }

        // With no invoker the dispatch thread calls observers itself: one that throws leaves the
        // thread (and the process) running, and the next posted message still arrives.
        [Fact]
        public void PostedNotificationStillArrivesAfterAnObserverThrows()
        {
            var failing = new PingObserver { Throws = true };
            var other = new PingObserver();
            NotificationMgr.Initialize(null);
            try
            {
                NotificationMgr.RegisterObserver(failing, typeof(Ping));
                NotificationMgr.PostNotification(new Ping());
                Assert.True(failing.Got.Wait(5000));

                NotificationMgr.RegisterObserver(other, typeof(Ping));
                NotificationMgr.PostNotification(new Ping());
                Assert.True(other.Got.Wait(5000));
            }
            finally
            {
                NotificationMgr.ShutDown();
            }
        }
    }
}
