using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Exports.DXF;
using Galmevo.SPCommon.Imports.DXF;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Exports.KML;
using Galmevo.SPCommon.Exports.Text;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.SPCommon.Imports;
using Xunit;

namespace Galmevo.Tests
{
    public class SPImportExportTests
    {
        private static readonly SPTextImporterFieldType[] HoleFields =
        {
            SPTextImporterFieldType.ID, SPTextImporterFieldType.X, SPTextImporterFieldType.Y, SPTextImporterFieldType.Z,
            SPTextImporterFieldType.Angle, SPTextImporterFieldType.Bearing, SPTextImporterFieldType.DesignLength, SPTextImporterFieldType.Diameter
        };

        public SPImportExportTests()
        {
            TestPreferences.Fresh("SPImportExportTests");
            // The design data reads its EBS deck methods with no default: a stored preference is needed.
            PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", 0);
            PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", 0);
        }

        private static SPBlast NewBlast()
        {
            var blast = new SPBlast();
            BlastContext.Context = blast;
            return blast;
        }

        private static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "spio-" + Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>Runs a call that may show message boxes, answering each box it opens with OK and keeping its text.</summary>
        private static T AnsweringOk<T>(Func<T> call, List<string> shown)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList())
                    {
                        shown.Add(string.Join(" ", AllText(form)));
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                return call();
            }
        }

        private static IEnumerable<string> AllText(Control c)
        {
            yield return c.Text;
            foreach (Control child in c.Controls)
                foreach (string t in AllText(child))
                    yield return t;
        }

        private static bool ImportCsv(SPBlast blast, string csv, List<string> shown)
        {
            var importer = new SPTextImporter(blast, new MemoryStream(Encoding.UTF8.GetBytes(csv)), null);
            importer.Parse(new SPTextImporterFormat(SPTextImporter.ImportType.blastholes, ",", ".", "", 1, 0, false, HoleFields));
            return AnsweringOk(() => importer.Import(blast, DateTime.Now, "csv", true, false, false, out _, out _), shown);
        }

        // Holes of a small CSV file come into the blast with their values; the row whose
        // easting is missing is reported and left out.
        [Fact]
        public void CsvHolesImportWithTheirValuesAndARowMissingAFieldIsReported()
        {
            var blast = NewBlast();
            var shown = new List<string>();
            bool ok = ImportCsv(blast,
                "id,x,y,z,angle,bearing,length,diameter\n" +
                "A1,100,200,50,10,45,12.5,115\n" +
                "A2,105,200,50,0,90,11,115\n" +
                "A3,,210,50,0,90,11,115\n", shown);

            Assert.True(ok);
            var holes = blast.Holes().OrderBy(h => h.HoleID).ToList();
            Assert.Equal(new[] { "A1", "A2" }, holes.Select(h => h.HoleID));
            Assert.Equal(100, holes[0].Coords.X, 3);
            Assert.Equal(200, holes[0].Coords.Y, 3);
            Assert.Equal(50, holes[0].Coords.Z, 3);
            Assert.Equal(10 * Math.PI / 180, holes[0].Angle, 6);
            Assert.Equal(45 * Math.PI / 180, holes[0].Bearing, 6);
            Assert.Equal(12.5, holes[0].Length, 3);
            Assert.Equal(115, holes[0].Diameter, 3);
            // The import asks for the new holes' properties, then reports the rejected row in its error box.
            Assert.Equal(2, shown.Count);
        }

        // A hole row placed by its toe, whose toe cells are blank, is left out of the import
        // instead of ending it; the other row comes in with its collar above its toe.
        [Fact]
        public void ToePlacedRowWithBlankToeIsLeftOutAndTheOtherRowsImport()
        {
            var blast = NewBlast();
            var fields = new[] { SPTextImporterFieldType.ID, SPTextImporterFieldType.ToeX, SPTextImporterFieldType.ToeY, SPTextImporterFieldType.ToeZ,
                SPTextImporterFieldType.Angle, SPTextImporterFieldType.Bearing, SPTextImporterFieldType.DesignLength, SPTextImporterFieldType.Diameter };
            var importer = new SPTextImporter(blast, new MemoryStream(Encoding.UTF8.GetBytes(
                "id,toex,toey,toez,angle,bearing,length,diameter\n" +
                "T1,100,200,40,0,0,10,115\n" +
                "T2,,,,0,0,10,115\n")), null);
            importer.Parse(new SPTextImporterFormat(SPTextImporter.ImportType.blastholes, ",", ".", "", 1, 0, false, fields));
            AnsweringOk(() => importer.Import(blast, DateTime.Now, "csv", true, false, false, out _, out _), new List<string>());

            var hole = blast.Holes().Single();
            Assert.Equal("T1", hole.HoleID);
            Assert.Equal(100, hole.Coords.X, 3);
            Assert.Equal(200, hole.Coords.Y, 3);
            Assert.Equal(50, hole.Coords.Z, 3);
        }

        // Lines given as text, space delimited, with a blank line among them parse into their rows.
        [Fact]
        public void SpaceDelimitedLinesWithABlankLineParse()
        {
            var parser = new SPTextImporterParser(new[] { "id x y z", "A1 100  200 50", "", "A2 105 200 50" });
            parser.Parse(new SPTextImporterFormat(SPTextImporter.ImportType.blastholes, " ", ".", "", 1, 0, false, HoleFields));

            Assert.Equal(3, parser.MaxRows);
            Assert.Equal(new[] { "A1", "100", "200", "50" }, parser.Rows[0]);
            Assert.Empty(parser.Rows[1]);
            Assert.Equal("A2", parser.Cell(2, 0));
        }

        // The blast's holes exported to text (as the export dialog does) and read back.
        [Fact]
        public void HolesExportedToTextReadBackWithTheirValues()
        {
            var blast = NewBlast();
            ImportCsv(blast, "id,x,y,z,angle,bearing,length,diameter\nB7,10.5,20.25,3,15,180,9,89\n", new List<string>());

            var fields = new[] { SPTextExporterFieldType.ID, SPTextExporterFieldType.X, SPTextExporterFieldType.Y, SPTextExporterFieldType.Z,
                SPTextExporterFieldType.Angle, SPTextExporterFieldType.Bearing, SPTextExporterFieldType.Length, SPTextExporterFieldType.Diameter };
            var text = new MemoryStream();
            using (var writer = new StreamWriter(text))
            {
                // The hole text exporter is internal to the library: made and called as its callers do.
                object exporter = Activator.CreateInstance(typeof(SPBlast).Assembly.GetType("Galmevo.SPCommon.Exports.Text.SPTextExporter"), blast);
                exporter.GetType().GetMethod("Save").Invoke(exporter, new object[] { writer, new SPTextExporterFormat("", fields, ",", SPTextExporterEuroFormat.None, false, true) });
            }
            string written = Encoding.UTF8.GetString(text.ToArray());

            var back = NewBlast();
            Assert.True(ImportCsv(back, written, new List<string>()), written);
            var hole = back.Holes().Single();
            Assert.Equal("B7", hole.HoleID);
            Assert.Equal(10.5, hole.Coords.X, 2);
            Assert.Equal(20.25, hole.Coords.Y, 2);
            Assert.Equal(15 * Math.PI / 180, hole.Angle, 4);
            Assert.Equal(Math.PI, hole.Bearing, 4);
            Assert.Equal(9, hole.Length, 2);
            Assert.Equal(89, hole.Diameter, 2);
        }

        // A detonator field chosen as the first column: each detonator value and the hole ID get
        // their own delimited cells.
        [Fact]
        public void DetonatorFieldAsFirstColumnIsDelimitedFromTheNextField()
        {
            var blast = NewBlast();
            ImportCsv(blast, "id,x,y,z,angle,bearing,length,diameter\nB7,10.5,20.25,3,0,180,10,89\n", new List<string>());
            var det = new ISResource { Name = "Det", PackName = "9m", Source = "AUS", DelayNum = "17/500", Nom1 = 17, Mean1 = 17, Nom2 = 500, Mean2 = 500,
                TieType = ISResource.TTGOLDDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            blast.Resources.AddResource(det);
            blast.Resources.SelectAt(det.GetGRID(), 1);
            var hole = (SPHole)blast.Holes().Single();
            blast.UndoManager.BeginTransaction("Detonator");
            blast.UndoManager.MarkForEditUndo(hole);
            hole.Loading.AddInitPt(new InitiationPoint { Selector = blast.Resources.GetSelector(1), Depth = 9 }, 0);
            blast.UndoManager.CommitTransaction();

            var fields = new[] { SPTextExporterFieldType.Depth, SPTextExporterFieldType.ID };
            var text = new MemoryStream();
            using (var writer = new StreamWriter(text))
            {
                object exporter = Activator.CreateInstance(typeof(SPBlast).Assembly.GetType("Galmevo.SPCommon.Exports.Text.SPTextExporter"), blast);
                exporter.GetType().GetMethod("Save").Invoke(exporter, new object[] { writer, new SPTextExporterFormat("", fields, ",", SPTextExporterEuroFormat.None, false, true) });
            }
            string[] lines = Encoding.UTF8.GetString(text.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            string[] cells = lines.Last().Split(',');
            Assert.Equal(lines[0].Split(',').Length, cells.Length);
            Assert.Equal(9, double.Parse(cells[0].Trim('"'), CultureInfo.InvariantCulture), 2);
            Assert.Equal("B7", cells[1].Trim('"'));
        }

        // A Surpac string file (version line, title line, then code,y,x,z rows with code 0
        // ending each string) is read as its polylines.
        [Fact]
        public void SurpacStringFileIsReadAsItsPolylines()
        {
            string file = TempFile(".str");
            File.WriteAllLines(file, new[]
            {
                "pit,01-Jan-26,,", "0,0.000,0.000,0.000,",
                "1,200.0,100.0,50.0", "1,210.0,110.0,51.0", "0,0,0,0",
                "2,300.0,150.0,60.0", "2,305.0,155.0,60.0", "2,310.0,150.0,60.0", "0,0,0,0"
            });
            Assert.True(SPSurpacFiles.ReadPolylines(file, out var lines, out string error), error);
            Assert.Equal(2, lines.Count);
            Assert.Equal(2, lines[0].CoordsList.Count);
            Assert.Equal(3, lines[1].CoordsList.Count);
            Assert.Equal(100, lines[0].CoordsList[0].X, 3);
            Assert.Equal(200, lines[0].CoordsList[0].Y, 3);
            Assert.Equal(51, lines[0].CoordsList[1].Z, 3);
        }

        // A Surpac string of a single point, such as a spot height, is imported as a one-point
        // line that keeps its point.
        [Fact]
        public void SurpacSpotHeightImportKeepsItsPoint()
        {
            NewBlast();
            string file = TempFile(".str");
            File.WriteAllLines(file, new[] { "pit,01-Jan-26,,", "0,0.000,0.000,0.000,", "3,200.0,100.0,50.0", "0,0,0,0" });
            var owner = new SmallEntityOwner();
            Assert.True(new SPSurpacFiles().ImportFile(file, owner, false, out string error), error);
            var spot = owner.Entities().OfType<PolylineClass>().Single();
            Assert.Equal(PolylineClassType.Polyline, spot.PolylineType);
            Assert.Equal(50, spot.CoordsList.Single().Z, 3);
        }

        // A Surpac string of one point closed by a row with the angle, bearing and length columns
        // becomes a hole collared at that point, not at the zero point of the closing row.
        [Fact]
        public void SurpacOnePointStringImportsAHoleAtItsPoint()
        {
            var blast = NewBlast();
            string file = TempFile(".str");
            File.WriteAllLines(file, new[] { "pit,01-Jan-26,,", "0,0.000,0.000,0.000,", "1,200.0,100.0,50.0,0.115,0,0,10", "0,0,0,0,0,0,0,10" });
            var template = new SurpacImportTemplate("holes", new[]
            {
                SPTextImporterFieldType.StringNumber, SPTextImporterFieldType.Y, SPTextImporterFieldType.X, SPTextImporterFieldType.Z,
                SPTextImporterFieldType.Diameter, SPTextImporterFieldType.Angle, SPTextImporterFieldType.Bearing, SPTextImporterFieldType.Length
            });
            new SPImportSurpacSTR(template).ImportSurpacStrFileAsHoles(blast, file, out int holes, out _, out _, out _);
            Assert.Equal(1, holes);
            var hole = blast.Holes().OfType<SPHole>().Single();
            Assert.Equal(100, hole.Coords.X, 3);
            Assert.Equal(200, hole.Coords.Y, 3);
            Assert.Equal(50, hole.Coords.Z, 3);
        }

        private static string NetDxfFile(params string[] entities)
        {
            string file = TempFile(".dxf");
            File.WriteAllLines(file, new[] { "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1015", "0", "ENDSEC", "0", "SECTION", "2", "ENTITIES" }.Concat(entities).Concat(new[] { "0", "ENDSEC", "0", "EOF" }));
            return file;
        }

        // The netDxf import (tunnel scans, project overview) adds each LINE of the drawing once.
        [Fact]
        public void NetDxfImportAddsEachLineOnce()
        {
            NewBlast();
            string file = NetDxfFile("0", "LINE", "8", "Crest", "10", "0.0", "20", "0.0", "30", "5.0", "11", "10.0", "21", "20.0", "31", "5.0");
            var owner = new SmallEntityOwner();
            Assert.True(SPnetDxfReader.ReadDXF(file, owner, false, false, null, out int entities, out _, out _, out _));
            var line = owner.Entities().OfType<PolylineClass>().Single();
            Assert.Equal(1, entities);
            Assert.Equal(20, line.CoordsList[1].Y, 3);
        }

        // A polyface mesh face whose index is negative (an invisible edge, as many programs write
        // them) keeps its triangle, made from the absolute indexes.
        [Fact]
        public void NetDxfImportKeepsPolyfaceFacesWithInvisibleEdges()
        {
            NewBlast();
            string file = NetDxfFile("0", "POLYLINE", "8", "Face", "66", "1", "70", "64",
                "0", "VERTEX", "8", "Face", "10", "0.0", "20", "0.0", "30", "0.0", "70", "192",
                "0", "VERTEX", "8", "Face", "10", "10.0", "20", "0.0", "30", "0.0", "70", "192",
                "0", "VERTEX", "8", "Face", "10", "0.0", "20", "10.0", "30", "0.0", "70", "192",
                "0", "VERTEX", "8", "Face", "10", "0.0", "20", "0.0", "30", "0.0", "70", "128", "71", "1", "72", "2", "73", "-3",
                "0", "SEQEND", "8", "Face");
            var owner = new SmallEntityOwner();
            Assert.True(SPnetDxfReader.ReadDXF(file, owner, false, false, null, out _, out _, out _, out _));
            var mesh = owner.Entities().OfType<EVConnectedMesh>().Single();
            Assert.Equal(1, mesh.TriCount);
        }

        // The KML export writes each hole as a placemark named after the hole.
        [Fact]
        public void KmlExportWritesEachHoleAsAPlacemark()
        {
            var blast = NewBlast();
            ImportCsv(blast, "id,x,y,z,angle,bearing,length,diameter\nK1,0,0,0,0,0,10,115\nK2,5,0,0,0,0,10,115\n", new List<string>());
            // The site's coordinate system as its settings page sets it: three known points.
            var site = blast.SpatialTransform;
            site.UseThreeKnown = true;
            site.KnownPoint1 = new EVSpatialTransformKnownPoint { Easting = 0, Northing = 0, Latitude = -27.0, Longitude = 153.0 };
            site.KnownPoint2 = new EVSpatialTransformKnownPoint { Easting = 1000, Northing = 0, Latitude = -27.0, Longitude = 153.01 };
            site.KnownPoint3 = new EVSpatialTransformKnownPoint { Easting = 0, Northing = 1000, Latitude = -26.991, Longitude = 153.0 };
            Assert.True(site.IsValid);
            string file = TempFile(".kml");
            KmlFiles.Export(file, blast, ItemSelection.All);

            XNamespace kml = "http://www.opengis.net/kml/2.2";
            var names = XDocument.Load(file).Descendants(kml + "Placemark").Select(p => (string)p.Element(kml + "name")).OrderBy(n => n);
            Assert.Equal(new[] { "K1", "K2" }, names);
        }

        // A line and a point written to DXF as the main window's export does (AutoCAD
        // 2000, through netDxf) and read back into an owner as its DXF import does.
        [Fact]
        public void LinesAndPointsWrittenToDxfReadBack()
        {
            NewBlast();
            var layer = new BaseLayer(1, "Crest");
            var line = new PolylineClass(PolylineClassType.Polyline, layer, new[] { new T3DVector(0, 0, 10), new T3DVector(25, 5, 10), new T3DVector(40, 30, 12) });
            var point = new PointClass(new T3DVector(7.5, 8.25, 3), layer);
            string file = TempFile(".dxf");
            SPDxfWriter.WriteDXF(file, new List<BaseEntity> { line, point }, SPDxfWriter.DxfExportFormat.AutoCad2000,
                SPDxfWriter.SurfaceExportMode.Face3D, out int written, null);
            Assert.Equal(2, written);

            var owner = new SmallEntityOwner();
            SPDxfReader.ReadDXF(file, owner, out int entities, out int points, out int layers, 1d);
            var lineBack = owner.Entities().OfType<PolylineClass>().Single();
            Assert.Equal(new[] { 0d, 25, 40 }, lineBack.CoordsList.Select(c => Math.Round(c.X, 3)));
            Assert.Equal(30, lineBack.CoordsList[2].Y, 3);
            Assert.Equal(12, lineBack.CoordsList[2].Z, 3);
            var pointBack = owner.Entities().OfType<PointClass>().Single();
            Assert.Equal(7.5, pointBack.Coords.X, 3);
            Assert.Equal(8.25, pointBack.Coords.Y, 3);
            Assert.Equal("CREST", pointBack.Layer.Name.ToUpperInvariant());
        }

        // In the tunnel DXF import, a circle that is the last entity of a block is placed
        // at the insert point, though the block's end clears the insert offset while it is read.
        [Fact]
        public void TunnelDxfImportPlacesTheLastEntityOfABlockAtTheInsertPoint()
        {
            NewBlast();
            string file = TempFile(".dxf");
            File.WriteAllLines(file, new[]
            {
                "0", "SECTION", "2", "BLOCKS",
                "0", "BLOCK", "8", "0", "2", "RING", "70", "0", "10", "0.0", "20", "0.0", "30", "0.0",
                "0", "CIRCLE", "8", "Rings", "10", "5.0", "20", "6.0", "30", "0.0", "40", "2.0",
                "0", "ENDBLK", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES",
                "0", "INSERT", "8", "Rings", "2", "RING", "10", "100.0", "20", "200.0", "30", "0.0",
                "0", "ENDSEC", "0", "EOF"
            });
            var owner = new SmallEntityOwner();
            Galmevo.SPTunnels.Imports.DXF.SPDxfReader.ReadDXF(file, owner, out int entities, out int points, out int layers, 1d);
            var circle = owner.Entities().OfType<CircleClass>().Single();
            Assert.Equal(105, circle.Coords.X, 3);
            Assert.Equal(206, circle.Coords.Y, 3);
        }

        // The design data dialog (the blast's design data pages, registered as the blast
        // does when it is attached) shows the blast's lock-design flag and writes the edited one back.
        [Fact]
        public void DesignDataDialogShowsTheBlastsValueAndWritesBackTheEditedOne()
        {
            var blast = NewBlast();
            blast.SPDesignData.LockDesign = true;
            Calnoza.WinForms.AppSettingsMgr.DeRegisterDataModules();
            Calnoza.WinForms.AppSettingsMgr.RegisterModule((Calnoza.WinForms.IModuleAppSettings)blast.SPDesignData);
            bool? shown = null;
            bool changed;
            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<Calnoza.WinForms.frmAppSettingsDlg>().FirstOrDefault();
                    var box = dialog?.Controls.Find("chkLockedDesign", true).FirstOrDefault() as DevExpress.XtraEditors.CheckEdit;
                    if (box == null) return;
                    timer.Stop();
                    shown = box.Checked;
                    box.Checked = false;
                    ((IButtonControl)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                changed = Galmevo.SPCommon.Forms.frmDesignData.Execute(null, blast);
            }
            Assert.True(shown);
            Assert.True(changed);
            Assert.False(blast.SPDesignData.LockDesign);
        }

        // A file with an actual backfill length column but no backfill product column: the hole
        // gets an actual backfill deck of that length, of the blast's default backfill.
        [Fact]
        public void BackfillLengthWithoutAProductColumnAddsTheDefaultBackfill()
        {
            var blast = NewBlast();
            var fill = new ExplResource { Name = "Test fill", Stemming = true, Density = 1.8, CosmosID = Guid.NewGuid() };
            blast.Resources.AddResource(fill);
            blast.Resources.AddResource(new ExplResource { Name = "Test ANFO", Density = 0.8, CosmosID = Guid.NewGuid() });
            blast.SPDesignData.BackfillRID = fill.GetGRID();
            var fields = HoleFields.Concat(new[] { SPTextImporterFieldType.ActualBackfillLength, SPTextImporterFieldType.ActualDeckProduct1, SPTextImporterFieldType.ActualDeckLength1 }).ToArray();
            var importer = new SPTextImporter(blast, new MemoryStream(Encoding.UTF8.GetBytes(
                "id,x,y,z,angle,bearing,length,diameter,backfill,deck1,length1\nF1,100,200,50,0,0,12,115,2.5,Test ANFO,5\n")), new ExplosivesLookupMgr((RMResourceMgr)blast.Resources));
            importer.Parse(new SPTextImporterFormat(SPTextImporter.ImportType.blastholes, ",", ".", "", 1, 0, false, fields));
            AnsweringOk(() => importer.Import(blast, DateTime.Now, "csv", true, true, false, out _, out _), new List<string>());

            HoleLoadingDeck deck = blast.Holes().Single().ActualLoading.Decks.Single(d => d.DeckType == HoleDeckType.BackFill);
            Assert.Same(fill, deck.Explosive);
            Assert.Equal(2.5, deck.Length, 3);
        }
    }
}
