using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Imports;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>
    /// The importers File > Import runs (text, CBlast, IKN), on a new blast of a premium
    /// session, whose licence brings the drilling methods; the variant is put back after.
    /// </summary>
    public class ImportMenuTests : IDisposable
    {
        private readonly QuateLio.SPFeatures.SPVariant _Variant = QuateLio.SPFeatures.Variant;
        private readonly List<string> _Shown = new List<string>();

        public ImportMenuTests()
        {
            TestPreferences.Fresh("ImportMenuTests");
            // The design data reads its EBS deck methods with no default: a stored preference is needed.
            PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", 0);
            PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", 0);
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
        }

        public void Dispose()
        {
            QuateLio.SPFeatures.Variant = _Variant;
        }

        private static SPBlast NewBlast()
        {
            var blast = new SPBlast();
            BlastContext.Context = blast;
            return blast;
        }

        private static string TempFile(string ext, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), "imports-" + Guid.NewGuid().ToString("N") + ext);
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>Runs a call that opens windows, keeping each window's text and pressing the first of `buttons` it has.</summary>
        private T Answering<T>(Func<T> call, params string[] buttons)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f) && MainProgramTests.AnswerDue(ticks, f)).ToList())
                    {
                        // Mono's message box draws its text, which it keeps in msgbox_text.
                        var drawn = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        if (ticks[form] == 0) _Shown.Add(string.Join(" ", AllText(form)) + " " + drawn?.GetValue(form));
                        AllControls(form).OfType<Button>().First(b => buttons.Contains(b.Text.Replace("&", ""))).PerformClick();
                    }
                };
                timer.Start();
                return call();
            }
        }

        private static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        private static IEnumerable<string> AllText(Control c)
        {
            return new[] { c.Text }.Concat(AllControls(c).Select(x => x.Text));
        }

        // Text import keeps the file's diameters (the design diameter the hole's data is picked
        // from); the row missing its easting is reported.
        [Fact]
        public void TextImportKeepsTheFilesDiameters()
        {
            SPBlast blast = NewBlast();
            string csv = "ID,X,Y,Z,Length,Diameter\nT1,100,200,50,10,115\nT2,105,200,50,11,102\nT3,,210,50,11,115\n";
            var importer = new Galmevo.SPTunnels.Imports.SPTextImporter(blast, new MemoryStream(Encoding.UTF8.GetBytes(csv)));
            importer.Parse(new Galmevo.SPTunnels.Imports.SPTextImporterFormat(Galmevo.SPTunnels.Imports.SPTextImporter.ImportType.blastholes,
                ",", ".", "", 1, 0.01, new[] { "ID", "X", "Y", "Z", "Export length", "Export diameter" }));

            Assert.True(Answering(() => importer.Import(blast, DateTime.Now), "OK", "Yes"));

            Assert.Equal(new[] { 115.0, 102.0 }, blast.Holes().OrderBy(h => h.HoleID).Select(h => Math.Round(h.Diameter, 3)));
            Assert.Contains(_Shown, s => s.Contains("Import validation error: 3, Import invalid field: X"));
        }

        // A CBlast hole ends at the file's toe, as long as its collar is from its toe.
        [Fact]
        public void CBlastHoleEndsAtTheFilesToe()
        {
            SPBlast blast = NewBlast();
            string file = TempFile(".csv", "Hole,CollarX,CollarY,CollarZ,ToeX,ToeY,ToeZ\nC3,110,200,50,112,200,38.17\n");
            try
            {
                Assert.True(Answering(() => frmImportCBlast.Execute(null, file, blast), "OK"));

                BaseHole hole = Assert.Single(blast.Holes());
                Assert.Equal(Math.Sqrt(2 * 2 + 11.83 * 11.83), hole.Length, 3);
                Assert.Equal(112, hole.ToePt.X, 3);
                Assert.Equal(38.17, hole.ToePt.Z, 3);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private const string Plan =
            "<TimingPlan xmlns=\"http://schemas.vendor.example/i-kon/1\"><Blaster id=\"1\" type=\"Blaster 2400S / SURBS\"><Logger id=\"1\" type=\"i-kon Logger II\">" +
            "<Hole id=\"K1\" name=\"K1\" x=\"100\" y=\"200\" z=\"50\" angle=\"0\" bearing=\"0\" diameter=\"102\" length=\"12\"><Detonator type=\"i-kon II\" depth=\"11.5\" firingTime=\"25\" /></Hole>" +
            "<Hole id=\"K2\" name=\"K2\" x=\"104\" y=\"200\" z=\"50\" angle=\"0\" bearing=\"0\" diameter=\"102\" length=\"12\"><Detonator type=\"i-kon II\" depth=\"11.5\" firingTime=\"42\" /></Hole>" +
            "</Logger></Blaster></TimingPlan>";

        /// <summary>Imports an .ikn file (a zip holding TimingPlan.xml) as File > Import > IKN does, into a blast whose library holds an i-kon detonator and a wire.</summary>
        private bool ImportIkn(SPBlast blast, string timingPlan, params string[] buttons)
        {
            blast.Resources.AddResource(new ISResource { Name = "i-kon II detonator", PackName = "15m", Source = "AUS", DelayNum = "0", TieType = ISResource.TTEBS, UnitLength = 15, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() });
            blast.Resources.AddResource(new ISResource { Name = "Wire", PackName = "500m", Source = "AUS", DelayNum = "0", TieType = ISResource.TTWIRE, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() });
            string file = Path.Combine(Path.GetTempPath(), "imports-" + Guid.NewGuid().ToString("N") + ".ikn");
            try
            {
                using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(zip.CreateEntry("TimingPlan.xml").Open()))
                    writer.Write(timingPlan);
                return Answering(() => ikonTimingPlanFileV1Importer.ImportFromIKNFile(null, file), buttons);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // An IKN plan gives its holes their detonators' depths and firing times, tied in order.
        [Fact]
        public void IknPlanImportsItsTimingIntoTheHoles()
        {
            SPBlast blast = NewBlast();

            Assert.True(ImportIkn(blast, Plan, "OK"));

            var holes = blast.Holes().OrderBy(h => h.HoleID).ToList();
            Assert.Equal(new[] { "K1", "K2" }, holes.Select(h => h.HoleID));
            Assert.Equal(new[] { 25.0, 42.0 }, holes.Select(h => h.Loading.InitPoints.Single().ProgramTime));
            Assert.Equal(11.5, holes[1].Loading.InitPoints.Single().Depth, 3);
            Assert.Single(blast.Ties);
        }

        // An IKN plan that breaks the schema is refused with the schema's message.
        [Fact]
        public void IknPlanBreakingTheSchemaIsRefusedWithItsMessage()
        {
            SPBlast blast = NewBlast();

            Assert.False(ImportIkn(blast, Plan.Replace("firingTime=\"42\"", "firingTime=\"soon\""), "No"));

            Assert.Contains(_Shown, s => s.Contains("The 'firingTime' attribute is invalid"));
            Assert.Empty(blast.Holes());
        }

        // An IKN plan whose blaster type is unknown is refused and leaves no undo transaction open.
        [Fact]
        public void IknPlanWithAnUnknownBlasterLeavesNoTransactionOpen()
        {
            SPBlast blast = NewBlast();

            Assert.Throws<KeyNotFoundException>(() => ImportIkn(blast, Plan.Replace("Blaster 2400S / SURBS", "Blaster 9000"), "Yes", "OK"));

            Assert.False(blast.UndoManager.InTransaction());
            Assert.Empty(blast.Holes());
        }

        // Text import of a hole type that is no number asks to skip the row; the other rows come in.
        [Fact]
        public void TextImportAsksToSkipAHoleTypeThatIsNoNumber()
        {
            SPBlast blast = NewBlast();
            string csv = "ID,X,Y,Z,Type\nT1,100,200,50,2\nT2,105,200,50,cut\n";
            var importer = new Galmevo.SPTunnels.Imports.SPTextImporter(blast, new MemoryStream(Encoding.UTF8.GetBytes(csv)));
            importer.Parse(new Galmevo.SPTunnels.Imports.SPTextImporterFormat(Galmevo.SPTunnels.Imports.SPTextImporter.ImportType.blastholes,
                ",", ".", "", 1, 0.01, new[] { "ID", "X", "Y", "Z", "Export hole type" }));

            Assert.True(Answering(() => importer.Import(blast, DateTime.Now), "OK", "Yes"));

            Assert.Equal(new[] { "T1" }, blast.Holes().Select(h => h.HoleID));
            Assert.Equal(1, blast.Holes().Single().HoleType);
            Assert.Contains(_Shown, s => s.Contains("Import validation error: 2, Import invalid field: Export hole type"));
            Assert.False(blast.UndoManager.InTransaction());
        }
    }
}
