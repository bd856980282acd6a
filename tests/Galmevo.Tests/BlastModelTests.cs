using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Xunit;

namespace Galmevo.Tests
{
    public class BlastModelTests
    {
        /// <summary>A new blast as the main window makes it (File New without a template).</summary>
        private static SPBlast NewBlast()
        {
            TestPreferences.Fresh("BlastModelTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            QuateLio.UnitsMgr.Initialize();
            var blast = new SPBlast();
            BlastContext.Context = blast;
            // The blast keeps to its own products: a country's product cache left by other tests is
            // not loaded into it when it is read back.
            blast.Resources.UseCountryResources = false;
            return blast;
        }

        /// <summary>
        /// Runs a test as a premium session, whose licence brings the row and baseline layers the
        /// pattern tool draws on; the variant is put back after.
        /// </summary>
        private static void Premium(Action test)
        {
            var before = QuateLio.SPFeatures.Variant;
            try
            {
                QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
                test();
            }
            finally
            {
                QuateLio.SPFeatures.Variant = before;
            }
        }

        private static SPHole Add(SPBlast blast, double x, double y)
        {
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = (SPHole)blast.AddHole(new T3DVector(x, y, 100), new T3DVector(x, y, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            return hole;
        }

        /// <summary>The pattern tool in a plan view: its workbox filled in, then two clicks along the first row.</summary>
        private static void DrawPattern(SPBlast blast, decimal burden, decimal spacing, int holes, int rows, bool staggered = false)
        {
            using (var form = new Form { ClientSize = new Size(400, 400) })
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                var view = new EVOpenGLControl { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                form.Show();
                Application.DoEvents();
                blast.AttachView(view);
                view.InvalidateView();
                view.ZoomAll();
                var manager = new ToolManager { EntityOwner = blast, EditView = view, _BarManager = bars, _ParentForm = form };
                var tool = new SPPatternTool();
                manager.AddTool(tool);
                manager.CurrentTool = tool;

                var entries = Application.OpenForms.OfType<frmAddPatternDlg>().Last().Controls[0].Controls.Cast<Control>().ToList();
                NumericUpDown Spin(string caption) => (NumericUpDown)entries[entries.FindIndex(c => c is Label && c.Text == caption) + 1];
                Spin("Burden").Value = burden;
                Spin("Spacing").Value = spacing;
                Spin("Holes a row").Value = holes;
                Spin("Rows").Value = rows;
                entries.OfType<CheckBox>().Single(c => c.Text == "Staggered").Checked = staggered;
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, 100, 200, 0));
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0));
                manager.CurrentTool = null;
                blast.ReleaseView(view);
            }
        }

        /// <summary>Detonating cord put on the first surface slot of the palette; its delay is its propagation time.</summary>
        private static RMISSelector Cord(SPBlast blast, double msPerMetre)
        {
            var cord = new ISResource { Name = "Cord", PackName = "500m", Source = "AUS", DelayNum = "0", PropDel = msPerMetre, TieType = ISResource.TTCORD, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(cord);
            blast.Resources.SelectAt(cord.GetGRID(), 0);
            return blast.Resources.GetSelector(0);
        }

        private static void Tie(SPBlast blast, BaseNode from, BaseNode to, RMISSelector selector)
        {
            blast.UndoManager.BeginTransaction("Tie");
            SPTie.AddTie(from, to, selector, SPTie.BendType.None);
            blast.UndoManager.CommitTransaction();
        }

        private static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        private static SPBlast Open(string file)
        {
            BlastContext.Context = null;
            var read = new SPBlast();
            read.DataFileMgr.Filename = file;
            read.ReadFile(true, true);
            return read;
        }

        // Job: a blast with holes, rows, ties and a boundary saved to its file and read back equal.
        [Fact]
        public void BlastSavedToItsFileIsReadBackWithItsHolesRowsAndTies() => Premium(() =>
        {
            SPBlast blast = NewBlast();
            DrawPattern(blast, 3, 4, 3, 2);
            SPHole[] holes = blast.Holes().Cast<SPHole>().ToArray();
            Tie(blast, holes[0], holes[1], Cord(blast, 0.5));
            var bounds = new[] { new T3DVector(-5, -5, 100), new T3DVector(20, -5, 100), new T3DVector(20, 10, 100) };
            blast.UndoManager.BeginTransaction("Boundary");
            blast.AddEntity(new PolylineClass(PolylineClassType.Polyline, blast.LayerManager.LayerByID(SPLayerDefs.BOUNDS_LAYER), bounds), false);
            blast.UndoManager.CommitTransaction();
            string file = TempFile(SPBlast.DEFAULT_EXTENSION_WITHDOT);
            blast.DataFileMgr.Filename = file;
            blast.SaveFile();

            SPBlast read = Open(file);
            Assert.Equal(holes.Select(h => h.HoleID + h.Coords), read.Holes().Select(h => h.HoleID + h.Coords));
            Assert.Equal(blast.Rows.Select(r => r.Holes.Count), read.Rows.Select(r => r.Holes.Count));
            SPTie tie = Assert.IsType<SPTie>(Assert.Single(read.Ties));
            Assert.Equal(new[] { holes[0].HoleID, holes[1].HoleID }, new[] { ((SPHole)tie.Node1).HoleID, ((SPHole)tie.Node2).HoleID });
            Assert.Equal(0.5 * 4, tie.MeanDelay(), 6);
            Assert.Equal(bounds.Select(p => p.ToString()), read.Entities().OfType<PolylineClass>().Single().CoordsList.Select(p => p.ToString()));
        });

        // Job: a template saved and a new blast made from it, as File New with a template does.
        [Fact]
        public void NewBlastMadeFromASavedTemplateHasItsHolesAsANewDesign()
        {
            SPBlast blast = NewBlast();
            Add(blast, 0, 0);
            Add(blast, 4, 0);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string before = SPTemplateMgr.TemplateFolder;
            SPTemplateMgr.SetTemplateFolder(folder);
            blast.SaveTemplate(Path.Combine(folder, "Bench 12" + SPTemplateMgr.FILE_EXT));

            var templates = new SPTemplateMgr();
            SPTemplateMgr.SetTemplateFolder(before);
            TemplateItem item = templates.Items[templates.Indexof("Bench 12")];
            var made = new SPBlast();
            made.ReadTemplate(item.Filename);

            Assert.Equal(blast.Holes().Select(h => h.HoleID), made.Holes().Select(h => h.HoleID));
            Assert.NotEqual(blast.BlastHeader.Guid, made.BlastHeader.Guid);
            Assert.Equal(0, made.FileHeader.Revision);
            Assert.Equal("", made.DataFileMgr.Filename);
        }

        /// <summary>Rewrites the program version in a saved file's header, as another version of the program would have written it.</summary>
        private static Version SetSavedVersion(string file, Func<Version, Version> other)
        {
            Version version;
            using (var zip = ZipFile.Open(file, ZipArchiveMode.Update))
            {
                ZipArchiveEntry entry = zip.GetEntry("SPNETData.Xml");
                string xml;
                using (var reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                entry.Delete();
                var saved = System.Text.RegularExpressions.Regex.Match(xml, "(<Application>[^/<]*/)([^<]*)");
                version = other(new Version(saved.Groups[2].Value));
                xml = xml.Replace(saved.Value, saved.Groups[1].Value + version);
                using (var writer = new StreamWriter(zip.CreateEntry("SPNETData.Xml").Open()))
                    writer.Write(xml);
            }
            return version;
        }

        /// <summary>Runs a call that may show message boxes, answering each box it opens (and no other window) with OK.</summary>
        private static void AnsweringOk(Action call, System.Collections.Generic.List<string> shown)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList())
                    {
                        shown.Add(form.Text);
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                call();
            }
        }

        // Job: a file saved by a newer version of the program is refused with its exception.
        [Fact]
        public void FileOfANewerVersionIsRefused()
        {
            SPBlast blast = NewBlast();
            Add(blast, 0, 0);
            string file = TempFile(SPBlast.DEFAULT_EXTENSION_WITHDOT);
            blast.DataFileMgr.Filename = file;
            blast.SaveFile();
            Version newer = SetSavedVersion(file, v => new Version(v.Major + 1, 0, 0, 0));

            var ex = Assert.Throws<FileSavedByAMoreRecentVersionException>(() => Open(file));
            Assert.Equal(newer, ex.VersionThatSavedFile);
        }

        // A file of an older major version opens read-only after a warning, and saving it then
        // leaves the file as it was.
        [Fact]
        public void FileOfAnOlderVersionOpensReadOnlyAndIsNotOverwritten()
        {
            SPBlast blast = NewBlast();
            Add(blast, 0, 0);
            string file = TempFile(SPBlast.DEFAULT_EXTENSION_WITHDOT);
            blast.DataFileMgr.Filename = file;
            blast.SaveFile();
            SetSavedVersion(file, v => new Version(5, 3, 0, 0));
            byte[] bytes = File.ReadAllBytes(file);

            var shown = new System.Collections.Generic.List<string>();
            SPBlast read = null;
            AnsweringOk(() => read = Open(file), shown);
            Assert.Single(shown);
            Assert.True(read.OldFileFormat);
            Assert.True(read.DataFileMgr.ReadOnly);
            Assert.Single(read.Holes());
            read.SaveFile();
            Assert.Equal(bytes, File.ReadAllBytes(file));
        }

        // Job: holes added in a pattern get the spacing and burden asked.
        [Fact]
        public void PatternHolesGetTheSpacingAndBurdenAsked() => Premium(() =>
        {
            SPBlast blast = NewBlast();
            DrawPattern(blast, 3.5M, 4.25M, 3, 2);

            Assert.Equal(2, blast.Rows.Count);
            Assert.All(blast.Rows, r => Assert.Equal(3, r.Holes.Count));
            var first = blast.Rows[0].Holes.Cast<BaseNode>().Select(h => h.Coords).ToList();
            var second = blast.Rows[1].Holes.Cast<BaseNode>().Select(h => h.Coords).ToList();
            for (int i = 1; i < 3; i++)
                Assert.Equal(4.25, Plan(first[i - 1], first[i]), 3);
            Assert.Equal(3.5, Plan(first[0], second[0]), 3);
        });

        // A staggered pattern shifts every second row half a spacing along the row; each row is
        // labelled on from the last (A1.., B1..).
        [Fact]
        public void StaggeredPatternShiftsEverySecondRowHalfASpacing() => Premium(() =>
        {
            SPBlast blast = NewBlast();
            DrawPattern(blast, 3.5M, 4.25M, 3, 2, true);

            var first = blast.Rows[0].Holes.Cast<BaseHole>().ToList();
            var second = blast.Rows[1].Holes.Cast<BaseHole>().ToList();
            Assert.Equal(new[] { "A1", "A2", "A3", "B1", "B2", "B3" }, first.Concat(second).Select(h => h.HoleID));
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(first[i].Coords.X + 4.25 / 2, second[i].Coords.X, 3);
                Assert.Equal(first[i].Coords.Y + 3.5, second[i].Coords.Y, 3);
            }
        });

        // A pattern with no spacing is no pattern: the clicks add nothing.
        [Fact]
        public void PatternWithoutSpacingAddsNoHoles() => Premium(() =>
        {
            SPBlast blast = NewBlast();
            DrawPattern(blast, 3, 0, 3, 2);

            Assert.Empty(blast.Holes());
            Assert.Empty(blast.Rows);
        });

        private static double Plan(T3DVector a, T3DVector b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        // Job: a tie between two holes gives the downstream hole its delay: the lead-in hole fires
        // at the lead-in's delay and each cord tie adds its propagation time along its length.
        [Fact]
        public void TieGivesTheDownstreamHoleItsDelay()
        {
            SPBlast blast = NewBlast();
            SPHole a = Add(blast, 0, 0), b = Add(blast, 4, 0), c = Add(blast, 4, 3);
            SPLeadin.AddToNode(blast, a, 10);
            RMISSelector cord = Cord(blast, 0.5);
            Tie(blast, a, b, cord);
            Tie(blast, b, c, cord);
            blast.RefreshViews(false);

            Assert.Equal(10, a.MeanTime, 2);
            Assert.Equal(12, b.MeanTime, 2);
            Assert.Equal(13.5, c.MeanTime, 2);
        }

        // A tie from a hole's in-hole detonator (its down-line tied on to the next hole) gives that
        // hole the detonator's surface delay.
        [Fact]
        public void DownLineTieGivesTheNextHoleTheDetonatorsSurfaceDelay()
        {
            SPBlast blast = NewBlast();
            SPHole a = Add(blast, 0, 0), b = Add(blast, 4, 0);
            var det = new ISResource { Name = "Det", PackName = "9m", Source = "AUS", DelayNum = "17/500", Nom1 = 17, Mean1 = 17, Nom2 = 500, Mean2 = 500,
                TieType = ISResource.TTGOLDDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(det);
            blast.Resources.SelectAt(det.GetGRID(), 1);
            RMISSelector inhole = blast.Resources.GetSelector(1);
            blast.UndoManager.BeginTransaction("Detonator");
            blast.UndoManager.MarkForEditUndo(a);
            a.Loading.AddInitPt(new InitiationPoint { Selector = inhole, Depth = 9 }, 0);
            blast.UndoManager.CommitTransaction();
            SPLeadin.AddToNode(blast, a, 0);
            Tie(blast, a, b, inhole);
            blast.RefreshViews(false);

            SPTie tie = Assert.IsType<SPTie>(Assert.Single(blast.Ties));
            Assert.Equal(BaseTie.InholeTieType.DoubleEnded, tie.TieType);
            Assert.Equal(17, b.MeanTime - a.MeanTime, 2);
        }

        // Two holes have at most one tie: tying them the other way round replaces the first tie
        // (undone as one step).
        [Fact]
        public void TieTheOtherWayReplacesTheTieBetweenTwoHoles()
        {
            SPBlast blast = NewBlast();
            SPHole a = Add(blast, 0, 0), b = Add(blast, 4, 0);
            RMISSelector cord = Cord(blast, 0.5);
            Tie(blast, a, b, cord);
            Tie(blast, b, a, cord);

            BaseTie tie = Assert.Single(blast.Ties);
            Assert.Same(b, tie.Node1);
            Assert.Empty(a.ForwardTies);
            Assert.Single(b.ForwardTies);

            // Undo brings back the first tie alone.
            Assert.True(blast.UndoManager.Undo());
            Assert.Same(a, Assert.Single(blast.Ties).Node1);
            Assert.Single(a.ForwardTies);
            Assert.Empty(b.ForwardTies);
        }

        // A hole edited in an undo transaction, as the edit commands do, is put back by undo.
        [Fact]
        public void HoleEditIsUndone()
        {
            SPBlast blast = NewBlast();
            SPHole a = Add(blast, 0, 0);
            blast.UndoManager.BeginTransaction("Edit hole");
            blast.UndoManager.MarkForEditUndo(a);
            a.Comment = "wet";
            blast.UndoManager.CommitTransaction();

            Assert.True(blast.UndoManager.Undo());
            Assert.Equal("", a.Comment ?? "");
        }

        // Job: the drilling and consumption calculations of a small blast.
        [Fact]
        public void ConsumptionOfASmallBlastCountsItsDrillingAndProducts()
        {
            SPBlast blast = NewBlast();
            SPHole a = Add(blast, 0, 0), b = Add(blast, 4, 0);
            blast.RefreshViews(false);

            var drilled = blast.Consumption.Consumption.Values.Single(c => c.Type == RMConsumptionType.DrillLength);
            Assert.Equal(20, drilled.Quantity, 6);
            Assert.Equal(2, drilled.NumHoles);
            // Each hole's design loading is 10 m of air in the 89 mm hole, counted by volume.
            var air = blast.Consumption.Consumption.Values.Single(c => c.Type == RMConsumptionType.ExplVolume);
            Assert.Equal(2 * 10 * Math.PI / 4 * 0.089 * 0.089, air.Quantity, 6);
        }
    }
}
