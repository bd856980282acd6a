/*
 * Checks licensing at several levels. Product and activation keys are built and parsed directly,
 * and the start-up and product-key checks run with a fresh licence manager and no licence file.
 * The About box and the Request Licence window are driven through real forms. Modal dialogs block
 * the test thread, so a WinForms timer closes the open forms and lets each blocking call return.
 * The server tests point their settings at the service their shared fixture starts and delete any
 * licence file they save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Condor;
using Cosmos.Authentication;
using Cosmos.Security.Contracts.Get;
using CosmosService;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.ShotPlus;
using Galmevo.SHOTPlusUG;
using Galmevo.SHOTPlusUG.Forms;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void ProductKeyChecksumIsAcceptedAndAChangedKeyRefused()
        {
            // The text form parsed back must give the same product id and sequence number.
            string text = new ProductKey("TESTPROD", 513).ToString();
            ProductKey read = new ProductKey(text);
            Assert.Equal("TESTPROD", read.ProductID);
            Assert.Equal(513u, read.SequenceNum);

            // change one character of the encoded part
            int last = text.Length - 1;
            // The last character is always replaced by a different letter, never by itself, so the
            // key must fail its check.
            string changed = text.Substring(0, last) + (text[last] == 'A' ? 'B' : 'A');
            Assert.Throws<ArgumentException>(() => new ProductKey(changed));
        }

        [Fact]
        public void ProductKeyOfWrongLengthIsRefused()
        {
            string text = new ProductKey("TESTPROD", 7).ToString();
            // One extra character is enough for the key to be refused.
            Assert.Throws<ArgumentException>(() => new ProductKey(text + "A"));
        }

        [Fact]
        public void ActivationKeyForAnotherInstallationIsRefused()
        {
            ProductKey productKey = new ProductKey("TESTPROD", 42);
            byte[] otherInstallation = new byte[16];
            for (int i = 0; i < 16; i++)
                otherInstallation[i] = (byte)(i + 1);

            ActivationRequest request = new ActivationRequest();
            Buffer.BlockCopy(new byte[16] { 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 }, 0, request.data, 0, 16);
            request.RequestSeq = 5000;
            // The CRC is taken over the first 18 bytes of request.data after the copy, so Valid
            // holds, and the refusal below must come from the key, not from the request.
            request.CRC = CopyProtection.CRC16Blk(request.data, 18);
            Assert.True(request.Valid());

            ActivationKey key = new ActivationKey();
            // The values 31 i + 7 wrap past 255: i = 8 gives 255, and i = 9 gives 286 - 256 = 30.
            for (int i = 0; i < 20; i++)
                key.data[i] = (byte)(31 * i + 7);

            // A key not issued for this installation id must be refused even though the request is
            // valid.
            Assert.False(key.Valid(otherInstallation, productKey, request, CopyProtection.BaseDate.AddDays(5000)));
        }

        [Fact]
        public void EmptyActivationKeyActivatesNothing()
        {
            ProductKey productKey = new ProductKey("TESTPROD", 42);
            // A default key is refused when checked with a default request at the base date.
            Assert.False(new ActivationKey().Valid(new byte[16], productKey, new ActivationRequest(), CopyProtection.BaseDate));
        }
    
        /// <summary>
        /// Runs a call that may show message boxes, closing each box the call opens.
        /// </summary>
        internal static T ClosingMessageBoxes<T>(Func<T> call)
        {
            // A WinForms timer ticks through the test thread's message loop, which a modal box
            // keeps pumping, so Tick runs while call is blocked; every 200 ms it closes every open
            // form.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies OpenForms first, because closing a form removes it from the
                    // collection during the loop.
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                        form.Close();
                };
                timer.Start();
                // The using disposes the timer once call returns, so no closing ticks reach later
                // code.
                return call();
            }
        }

        [Fact]
        public void StartLicenceCheckRefusesAMachineWithNoLicenceFile()
        {
            TestPreferences.Fresh("LicenceTests");
            // A unique name gives a licence manager with no licence file, as the null current
            // licence confirms.
            CosmosLicenceMgr.CreateLicenceMgr("LicenceTests-" + Guid.NewGuid().ToString("N"), CosmosLicenceMgr.SP6_APPLICATION_CODES,
                CosmosLicenceMgr.WARNING_DAYS, new Dictionary<string, string>());
            Assert.Null(CosmosLicenceMgr.GetCurrentLicence());

            // retry starts as true, so a false value after the call shows that the check set it.
            bool retry = true;
            bool valid = ClosingMessageBoxes(() => LicenseValidCheck.CheckProtectionIsValid(out retry));

            Assert.False(valid);
            Assert.False(retry);
        }

        [Fact]
        public void ProductKeyCheckRefusesWhenNoProductKeyIsInstalled()
        {
            TestPreferences.Fresh("LicenceTests");
            // The static switch is reset in finally so other tests do not run with the legacy
            // path.
            CosmosLicenceMgr.UsingLegacyProductKey = true;
            try
            {
                // the product key dialog it shows is closed unanswered
                bool accepted = ClosingMessageBoxes(() => BDInterrogate.Interrogate(true));
                Assert.False(accepted);
            }
            finally
            {
                CosmosLicenceMgr.UsingLegacyProductKey = false;
            }
        }

        private static IEnumerable<string> Texts(Control control)
        {
            // Walks depth first, giving each child's text before its descendants' texts; the
            // root's own text is not included.
            foreach (Control child in control.Controls)
            {
                yield return child.Text;
                foreach (string text in Texts(child))
                    yield return text;
            }
        }

        [Fact]
        public void AboutBoxShowsTheProgramsNameAndVersion()
        {
            TestPreferences.Fresh("LicenceTests");
            var texts = new List<string>();
            using (var mainWindow = new Form())
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    frmAbout about = System.Windows.Forms.Application.OpenForms.OfType<frmAbout>().FirstOrDefault();
                    // The timer may tick before the box is shown, so it waits for a visible about
                    // box, then stops so that the texts are taken only once.
                    if (about == null || !about.Visible)
                        return;
                    timer.Stop();
                    texts.AddRange(Texts(about));
                    about.Close();
                };
                timer.Start();
                // The tick collects the texts before it closes the box, so they are in place when
                // Execute returns.
                frmAbout.Execute(out bool close, mainWindow);
                Assert.False(close);
            }

            Assert.Contains(SPFeatures.AppDisplayName, texts);
            // the version the program's assemblies carry
            string version = typeof(frmAbout).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            Assert.Contains(texts, t => t.Contains(version));
        }
    }

    /// <summary>
    /// Runs in the cloud tests' collection, against the stand-in that its fixture starts and points
    /// the settings at.
    /// </summary>
    [Collection("Cloud")]
    public class LicenceServerTests : IClassFixture<CloudServiceFixture>
    {
        /// <summary>
        /// xUnit creates the class for each test, so the settings are pointed at the fixture's host
        /// before every test.
        /// </summary>
        public LicenceServerTests(CloudServiceFixture service) => service.PointSettingsAtHost();

        [Fact]
        public void StoredLicenceIsRefusedByTheLicenceServer()
        {
            TestPreferences.Fresh("LicenceTests");
            CosmosLicenceMgr.CreateLicenceMgr("LicenceTests-" + Guid.NewGuid().ToString("N"), CosmosLicenceMgr.SP6_APPLICATION_CODES,
                CosmosLicenceMgr.WARNING_DAYS, new Dictionary<string, string>());
            // a licence file of another computer, expired and unsigned: it passes no check here
            CosmosLicenceMgr.SaveLicence(new CosmosLicence
            {
                LicenseDetails = new DesktopInstallationLicenseDetailsV2
                {
                    DesktopInstallationId = Guid.NewGuid(),
                    ComputerHash = "another computer",
                    ApplicationCode = CosmosLicenceMgr.SP6_STD,
                    ApplicationVersion = "1.0.0",
                    SigningThumbprint = CosmosLicence.GetThumbprint(),
                    ExpiryDate = DateTime.UtcNow.AddDays(-1),
                    Addons = new List<string>()
                },
                LicenseSignature = ""
            });
            try
            {
                // The saved licence is found, but it fails the local check, and the server refuses
                // it as well.
                Assert.NotNull(CosmosLicenceMgr.GetCurrentLicence());
                Assert.NotEqual(CosmosLicenceResult.CosmosLicenceVerifyResult.Licensed, CosmosLicenceMgr.VerifyLicence().VerificationResult);

                Assert.False(CosmosLicenceMgr.Instance.VerifyLicenceWithServer());
            }
            finally
            {
                // Deleting the licence file in finally keeps later tests from finding it.
                CosmosLicenceMgr.DeleteLicenceFile(out _);
            }
        }

        // Help > Request Licence: the server's refusal is shown in the window, with no error report, and no licence is stored.
        [Fact]
        public void RequestLicenceShowsTheServersRefusal()
        {
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                CosmosLicenceMgr.CreateLicenceMgr("LicenceTests-" + Guid.NewGuid().ToString("N"), CosmosLicenceMgr.SP6_APPLICATION_CODES,
                    CosmosLicenceMgr.WARNING_DAYS, new Dictionary<string, string>());
                // Records every window seen, so the assert can show that no error report window
                // opened.
                var windows = new List<string>();
                string shown = null;
                CloudMenuTests.ClickUntil(form, "mnuHelpRequestBlastiqLicence", () => true, f =>
                {
                    windows.Add(f.GetType().Name);
                    shown = f.Controls.OfType<Label>().FirstOrDefault()?.Text;
                    // not ready while it signs in and looks up the licences
                    return f is frmRequestLicence && shown.EndsWith("...");
                });
                Assert.Equal("No licence is granted: this is a local stand-in of the licence server.", shown);
                Assert.DoesNotContain("frmErrorReporting", windows);
                // The refusal must leave no licence stored.
                Assert.Null(CosmosLicenceMgr.GetCurrentLicence());
            }
            finally
            {
                MainProgramTests.Dispose(form);
            }
        }
    }
}
