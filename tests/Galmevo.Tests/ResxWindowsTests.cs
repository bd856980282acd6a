using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.ShotPlus;
using Galmevo.SPCommon.CountryResources;
using Xunit;

namespace Galmevo.Tests
{
    // Windows that read their layout and texts from their .resx. They share the country and the
    // product cache with the main program's tests, so they run with them.
    [Collection("Cloud")]
    public class ResxWindowsTests
    {
        private static object Get(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // A first start with no country asks for one as the main window's start does: the question
        // lists the countries, OK waits for a choice, and OK gives back the chosen country's code.
        [Fact]
        public void FirstStartAsksForTheCountryAndOkGivesTheChosenCode()
        {
            TestPreferences.Fresh("ResxWindowsTests");
            Cosmos.Authentication.CosmosAuthenticator.Instance.Logout().Wait();
            FieldInfo chosen = typeof(CountrySupport).GetField("_CountryCode", BindingFlags.Static | BindingFlags.NonPublic);
            object before = chosen.GetValue(null);
            chosen.SetValue(null, null);
            PreferenceMgr.UserData.SetValue(CountrySupport.PREF_NODENAME + "/" + CountrySupport.PREF_COUNTRYCODE, "");
            // Chile's product catalogue is cached, so the start goes on without a download.
            string cached = Path.Combine(CountrySupport.GetProductCacheFolderName(), "CHL.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(cached));
            File.WriteAllText(cached, "{}");
            var countries = new List<string>();
            bool okBeforeChoice = true, laidOut = false;
            try
            {
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var f = Application.OpenForms.OfType<frmAskForCountry>().FirstOrDefault(x => x.Visible);
                        if (f == null) return;
                        timer.Stop();
                        var list = (ComboBoxEdit)Get(f, "cbxCountries");
                        countries.AddRange(list.Properties.Items.Cast<object>().Select(x => x.ToString()));
                        var ok = (SimpleButton)Get(f, "btnOK");
                        var cancel = (SimpleButton)Get(f, "btnCancel");
                        okBeforeChoice = ok.Enabled;
                        // The list and both buttons stand inside the window with their texts.
                        laidOut = list.Width > 100 && ok.Text == "OK" && cancel.Text == "Cancel" &&
                            new Control[] { list, ok, cancel }.All(c => f.ClientRectangle.Contains(c.Bounds));
                        list.SelectedIndex = countries.IndexOf("Chile");
                        ok.PerformClick();
                    };
                    timer.Start();
                    Assert.Equal("CHL", CountrySupport.CheckForDefaultCountry(null).Result);
                }
                Assert.True(laidOut);
                Assert.Contains("New Zealand", countries);
                Assert.True(countries.Count > 100);
                Assert.False(okBeforeChoice);
                Assert.Equal("CHL", CountrySupport.CountryCode);
            }
            finally
            {
                File.Delete(cached);
                chosen.SetValue(null, before);
            }
        }

        // View > Language > Spanish reapplies the main window's own resources, which its .resx holds.
        [Fact]
        public void LanguageSwitchReappliesTheMainWindowResources()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                ((BarItem)MainProgramTests.Field(form, "mnuLanguageSpanish")).PerformClick();
                Assert.Equal("es", QuateLio.LocalizationMgr.CurrentCultureName);
                Assert.True(form.Visible);
            }
            finally
            {
                QuateLio.LocalizationMgr.CurrentCultureName = "en";
                MainProgramTests.Dispose(form);
            }
        }
    }
}
