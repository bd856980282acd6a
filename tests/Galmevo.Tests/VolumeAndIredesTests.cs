/*
 * Drives the volume workbox and the IREDES plan and quality imports from the main window, and
 * round-trips one IREDES coordinate system through XML. WithMainWindow sets the premium variant,
 * shows a main form with a new blast and passes the form and blast to the test body. Afterwards it
 * disposes every other open form, then the main form, and restores the variant. Row adds the holes
 * under test and OpenWorkbox opens the workbox. ImportAnswering writes a temporary IREDES file's
 * path into the dialog a menu item opens and clicks OK from a timer. Expected labels are built
 * with UnitsMgr's own formatting, so the checks hold in any display unit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.ShotPlus;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.IREDES;
using QuateLio;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>The volume workbox and its modes, and the IREDES drill plan and quality imports, each from its main-window item.</summary>
    [Collection("Cloud")]
    public class VolumeAndIredesTests
    {
        private static void WithMainWindow(Action<SPMainForm, SPBlast> job)
        {
            // The variant is captured first so the finally block can restore it even if the job
            // throws.
            var variant = SPFeatures.Variant;
            SPFeatures.Variant = SPFeatures.SPVariant.ShotplusPrem;
            SPMainForm form = MainProgramTests.ShowWithNewBlast(new List<string>());
            try
            {
                job(form, (SPBlast)MainProgramTests.Field(form, "_Project"));
            }
            finally
            {
                // Forms the job opened are copied to a list before being disposed, because
                // disposing a form removes it from OpenForms while it is being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    f.Dispose();
                MainProgramTests.Dispose(form);
                SPFeatures.Variant = variant;
            }
        }

        /// <summary>
        /// Same reflection read as the other test classes, cast to the caller's type. A wrong type
        /// throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Keeps the message loop running for at least ms milliseconds, sleeping 10 ms between
        /// passes, so timers and posted calls are handled. With ms of zero or less it makes no
        /// pass.
        /// </summary>
        private static void Pump(int ms)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // One row of three vertical holes from RL 100 to 88, 4 m apart (the blast's burden and spacing are 4 m).
        private static List<SPHole> Row(SPBlast blast)
        {
            blast.UndoManager.BeginTransaction("Add holes");
            // Holes at x = 0, 4 and 8 m, each drilled to RL 88, give the 12 m height the volume
            // checks multiply by.
            var holes = Enumerable.Range(0, 3).Select(i => SPHole.AddHole(blast, new T3DVector(4 * i, 0, 100), new T3DVector(4 * i, 0, 88),
                new HoleDesignData { DrillMethod = DrillingMethodType.DrillToRL, GradeRL = 88 }, Guid.NewGuid())).ToList();
            blast.UndoManager.CommitTransaction();
            blast.RefreshViews();
            return holes;
        }

        private static frmVolumeWizard OpenWorkbox(SPMainForm form)
        {
            ((BarItem)MainProgramTests.Field(form, "mnuVolumeTool")).PerformClick();
            Pump(300);
            // Single fails the test unless exactly one visible workbox exists after the 300 ms
            // pump.
            return Application.OpenForms.OfType<frmVolumeWizard>().Single(f => f.Visible);
        }

        /// <summary>
        /// Formats the volume with no decimals in the current volume unit, the form the labels are
        /// compared in.
        /// </summary>
        private static string Shown(double volume) => UnitsMgr.DisplayStrWithUnits(volume, UnitType.Volume, "N0");

        // The workbox on one row of holes shows the rock of their regions (each region's plan area
        // times the 12 m height), and the selected holes follow Edit > Select > Invert.
        [Fact]
        public void VolumeWorkboxShowsTheRowsVolumeAndTheSelectedHoles() => WithMainWindow((form, blast) =>
        {
            List<SPHole> holes = Row(blast);
            blast.SelectNone();
            // Only the first hole is selected, so after Invert the other two are.
            blast.Select(holes[0]);
            var box = OpenWorkbox(form);
            double area = holes.Sum(h => blast.VolumeCalc.DesignVolume.AreaInstance.GetCollarArea(h));
            // The three regions must total between 16 and 64 m2, a loose bound around three 4 x 4
            // m cells (48 m2).
            Assert.InRange(area, 8 * 2, 8 * 8);
            Assert.Equal(Shown(area * 12), Field<Control>(box, "labelBlastVolume").Text);

            ((BarItem)MainProgramTests.Field(form, "mnuEditSelectInvert")).PerformClick();
            // Volume of the second and third holes, which are the ones selected after Invert.
            double two = blast.VolumeCalc.GetHoleVolumes(holes.Skip(1));
            Assert.Equal(string.Format("{0} (2 holes)", Shown(two)), Field<Control>(box, "labelSelectedVolume").Text);
        });

        // The volume calculator mode drop-down holds the three modes in the calculation's order; the
        // workbox's volume follows the one picked: burden x spacing x height (3 x 4 x 4 x 12 m3) and the
        // regions' mean area x height.
        [Fact]
        public void VolumeModePickedSetsTheWorkboxsVolume() => WithMainWindow((form, blast) =>
        {
            List<SPHole> holes = Row(blast);
            var box = OpenWorkbox(form);
            // The mode drop-down is a popup container on the bar button, and its single radio
            // group holds the modes.
            var popup = (PopupControlContainer)((BarButtonItem)MainProgramTests.Field(form, "mnuVolumeCalculatorMode3")).DropDownControl;
            RadioGroup radio = popup.Controls.OfType<RadioGroup>().Single();
            Assert.Equal(new[] { "Design Burden and Spacing", "Simple Volumes", "Full Volumes" }, radio.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().Select(i => i.Description));

            radio.SelectedIndex = 0;
            Assert.Equal(SPVolumeInstance.VolumeCalculationDepthType.DesignBurdenAndSpacing, blast.VolumeCalc.VolumeCalculationDepth);
            // Design mode gives 3 holes x 4 m burden x 4 m spacing x 12 m = 576 m3.
            Assert.Equal(Shown(576), Field<Control>(box, "labelBlastVolume").Text);

            radio.SelectedIndex = 2;
            Assert.Equal(SPVolumeInstance.VolumeCalculationDepthType.FullVolumes, blast.VolumeCalc.VolumeCalculationDepth);
            var areas = blast.VolumeCalc.DesignVolume.AreaInstance;
            // Full mode sums each hole's mean region area, then multiplies by the 12 m height.
            Assert.Equal(Shown(holes.Sum(h => areas.GetMeanArea(h)) * 12), Field<Control>(box, "labelBlastVolume").Text);
        });

        /// <summary>
        /// Enumerates all nested controls depth-first, each parent before its children, so buttons
        /// inside panels are found.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        /// <summary>Clicks a menu item; the IREDES form it opens gets the file, its OK and the message box after it are clicked.</summary>
        private static void ImportAnswering(SPMainForm form, string item, string file)
        {
            // Forms already open are recorded, so the timer only answers the forms the click
            // opens.
            var before = Application.OpenForms.Cast<Form>().ToList();
            var ticks = new Dictionary<Form, int>();
            // Ticks are handled by the message loops of the forms the click shows, and the timer
            // is disposed as soon as the click returns.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The matches are copied to a list first, because clicking OK can close forms
                    // and change OpenForms mid-loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !before.Contains(x) && MainProgramTests.AnswerDue(ticks, x)).ToList())
                    {
                        // Plan dialogs take the path in their text box. Quality dialogs take it in
                        // their file list, and only while the form's tick count is zero, so later
                        // ticks do not add it again.
                        if (f is frmImportIredesPlan)
                            Field<TextBox>(f, "txtFile").Text = file;
                        else if (f is frmImportIredesQuality && ticks[f] == 0)
                            Field<ListBox>(f, "lstFiles").Items.Add(file);
                        // Buttons are matched by text with the mnemonic ampersand removed, so
                        // "&OK" counts as "OK".
                        Button ok = Descendants(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
                        // BeginInvoke posts the click, so the tick handler returns before the form
                        // closes or shows a further dialog.
                        if (ok != null) f.BeginInvoke(new Action(ok.PerformClick));
                    }
                };
                timer.Start();
                ((BarItem)MainProgramTests.Field(form, item)).PerformClick();
            }
        }

        // The quality update leaves each drilled hole with its file toe and the drilled length from
        // its drilled collar, also once the holes are recalculated.
        [Fact]
        public void IredesQualityUpdateKeepsTheDrilledToes() => WithMainWindow((form, blast) =>
        {
            List<SPHole> holes = Row(blast);
            var quality = new DRPQualType();
            for (int i = 0; i < 3; i++)
            {
                // IDs 1 to 3 are set on both the holes and the quality records so the records
                // match the holes.
                holes[i].HoleID = (i + 1).ToString();
                var data = new HoleQualityData();
                data._Hole._HoleID = new DRHoleID(holes[i].HoleID);
                // Each file collar is 0.2 m off the design collar in x. Each toe is 0.5 m off in y
                // and 1 m deeper, at RL 87.
                data._Hole._StartPoint.AssignValues(4 * i + 0.2, 0, 100);
                data._Hole._EndPoint.AssignValues(4 * i, 0.5, 87);
                quality._DrillQuality._HoleData.Add(data);
            }
            var doc = new XmlDocument();
            new DRPQualWrapper(quality).Generate(doc, doc, Versions.Version_1_2);
            string file = Path.Combine(Path.GetTempPath(), "quality-" + Guid.NewGuid().ToString("N") + ".xml");
            doc.Save(file);
            try
            {
                // The file is deleted in finally, so it is removed even if the import throws.
                ImportAnswering(form, "mnuFileImportIredesQualityUpdate", file);
            }
            finally
            {
                File.Delete(file);
            }

            // Invalidating everything and refreshing forces the recalculation the drilled data
            // must survive.
            blast.Invalidate(SPInvalidationSet.INVLD_ALL);
            blast.RefreshViews();
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(new T3DVector(4 * i, 0.5, 87).ToString(), holes[i].DrilledToe?.ToString());
                // From collar (4i + 0.2, 0, 100) to toe (4i, 0.5, 87) the length is sqrt(0.2² +
                // 0.5² + 13²) = sqrt(169.29), checked to six decimals.
                Assert.Equal(Math.Sqrt(0.04 + 0.25 + 169), holes[i].DrilledLength.Value, 6);
            }
        });

        // A left-handed coordinate system written with a left-handed child system reads back with
        // both, the child included.
        [Fact]
        public void IredesCoordinateSystemReadsBackItsChildSystem()
        {
            var system = new IRCoordSysType { _CSysType = CSysType.Left, _ChildSys = new IRCoordSysType { _CSysType = CSysType.Left } };
            var doc = new XmlDocument();
            XmlElement position = doc.CreateElement("PositionData");
            doc.AppendChild(position);
            // The system is written under a PositionData element, and Create reads it back from
            // that element.
            system.Generate(doc, position, Versions.Version_1_2);

            IRCoordSysType read = IRCoordSysType.Create(position, Versions.Version_1_2);

            Assert.Equal(CSysType.Left, read._CSysType);
            Assert.NotNull(read._ChildSys);
            Assert.Equal(CSysType.Left, read._ChildSys._CSysType);
        }

        // A drill plan of 115 mm holes (the blast's default is another) imports 115 mm holes.
        [Fact]
        public void IredesPlanImportsItsHolesDiameter() => WithMainWindow((form, blast) =>
        {
            // Guards the test, because an imported 115 mm result would mean nothing if the blast's
            // default were already 115.
            Assert.NotEqual(115, blast.SPDesignData.HoleDefaults.PrimaryDesignData().DrillDiameter);
            var plan = new IREDESType();
            for (int i = 0; i < 2; i++)
            {
                // Two 12 m holes 5 m apart, named P1 and P2, each with a 115 mm bit.
                var hole = new DRHoleType { _HoleID = new DRHoleID((i + 1).ToString()), _HoleName = new IRTextShort("P" + (i + 1)), _DrillBitDia = new DrillBitDia(115) };
                hole._StartPoint.AssignValues(5 * i, 0, 100);
                hole._EndPoint.AssignValues(5 * i, 0, 88);
                plan._DrillPlan._Holes.Add(hole);
            }
            var doc = new XmlDocument();
            new DRPPlanWrapper(plan).Generate(doc, doc, Versions.Version_1_2, true, false);
            string file = Path.Combine(Path.GetTempPath(), "plan-" + Guid.NewGuid().ToString("N") + ".xml");
            doc.Save(file);
            try
            {
                ImportAnswering(form, "mnuFileImportIredesPlanFile", file);
            }
            finally
            {
                File.Delete(file);
            }

            List<SPHole> holes = blast.Holes().OfType<SPHole>().ToList();
            // Imported holes carry the file's names as HoleID. The names are sorted, so import
            // order does not matter.
            Assert.Equal(new[] { "P1", "P2" }, holes.Select(h => h.HoleID).OrderBy(x => x));
            Assert.All(holes, h => Assert.Equal(115, h.Diameter, 6));
        });
    }
}
