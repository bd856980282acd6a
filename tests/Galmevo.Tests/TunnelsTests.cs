using System;
using Galmevo.SPTunnels.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class TunnelsTests
    {
        // The elliptical profile's perimeter: a circle (no eccentricity) is 2πr.
        [Fact]
        public void EllipsePerimeterOfACircleIsTwoPiR()
        {
            Assert.Equal(2 * Math.PI * 2.5, SPTEllipseCalc.GetPerimeterLength(2.5, 2.5), 9);
        }

        // A flat ellipse (minor under 0.28 of the major) goes through the Cayley series; it must
        // agree with Ramanujan's close approximation, whichever axis is given first.
        [Fact]
        public void FlatEllipsePerimeterAgreesWithRamanujanEitherWayRound()
        {
            double expected = SPTEllipseCalc.RamanujanApproximationII(4.0, 0.8);
            Assert.Equal(expected, SPTEllipseCalc.GetPerimeterLength(4.0, 0.8), 4);
            Assert.Equal(expected, SPTEllipseCalc.GetPerimeterLength(0.8, 4.0), 4);
        }

        // Perimeter holes are placed by distance around the ellipse from (major, 0): a quarter of
        // the way round lands on the crown (0, minor), and a negative distance wraps round.
        [Fact]
        public void PointAQuarterRoundTheEllipseIsTheCrown()
        {
            double perimeter = SPTEllipseCalc.GetPerimeterLength(3.0, 2.0);

            SPTEllipseCalc.GetPointAroundPerimeter(3.0, 2.0, perimeter / 4, out double x, out double y);
            Assert.Equal(0.0, x, 2);
            Assert.Equal(2.0, y, 2);

            SPTEllipseCalc.GetPointAroundPerimeter(3.0, 2.0, -perimeter / 4, out x, out y);
            Assert.Equal(0.0, x, 2);
            Assert.Equal(-2.0, y, 2);
        }

        // The horseshoe profile (roof radius R on a wall height H): its top, R above the
        // springline, lies a wall arc plus a quarter roof round the perimeter, and the length to
        // that height is the same distance; the whole path is two wall arcs and the roof.
        [Fact]
        public void HorseshoeCrownLiesAQuarterRoofPastTheWall()
        {
            double wall = 6.0 * Math.Asin(4.0 / 6.0);
            double toCrown = wall + Math.PI * 3.0 / 2;

            SPTHorseshoeCalc.GetPointAroundPerimeter(3.0, 4.0, 0.0, toCrown, out double x, out double y);
            Assert.Equal(0.0, x, 6);
            Assert.Equal(new SPTHorseshoeCalc.Horseshoe(4.0, 3.0).ProfileMaxHeight(), y, 6);
            Assert.Equal(toCrown, SPTHorseshoeCalc.GetPerimeterLengthToHeight(3.0, 4.0, 0.0, y), 6);
            Assert.Equal(2 * wall + Math.PI * 3.0, SPTHorseshoeCalc.GetPartialPerimeterLength(3.0, 4.0, 0.0), 9);
        }

        // The arch roof profile: half way round its walls and arch is the crown at full height,
        // and the length to the crown height is half the perimeter.
        [Fact]
        public void ArchRoofCrownIsHalfWayRound()
        {
            double perimeter = SPTArchRoofCalc.GetPartialPerimeterLength(5.0, 4.0, 6.0, 0.0);
            Assert.Equal(2 * 3.0 + 10.0 * Math.Asin(0.6), perimeter, 9);

            SPTArchRoofCalc.GetPointAroundPerimeter(5.0, 4.0, 6.0, 0.0, perimeter / 2, out double x, out double y);
            Assert.Equal(0.0, x, 6);
            Assert.Equal(4.0, y, 6);
            Assert.Equal(perimeter / 2, SPTArchRoofCalc.GetPerimeterLengthToHeight(5.0, 4.0, 6.0, 0.0, 4.0), 6);
        }

        // The charging unit export: stemming over bulk ANFO over bulk Centra Gold is a valid MDCU
        // loading whose toe charge is the lowest explosive deck and ejection charge the highest;
        // a packaged deck makes the loading one the unit cannot charge.
        [Fact]
        public void MdcuLoadingTakesBulkDecksOnlyWithToeAndEjectionCharges()
        {
            TestPreferences.Fresh("TunnelsTests");
            Galmevo.CommonDesign.BlastContext.SetupTest();
            var loading = new Galmevo.CommonDesign.HoleLoading { Diameter = 45, Length = 4 };
            loading.Decks[0].Explosive = TunnelProduct("Stemming");
            loading.Decks[0].LengthSetter = 0.5;
            var column = loading.AddDeck(1, Galmevo.CommonDesign.HoleDeckType.Standard);
            column.Explosive = TunnelProduct("ANFO");
            column.LengthSetter = 2.5;
            var toe = loading.AddDeck(2, Galmevo.CommonDesign.HoleDeckType.Standard);
            toe.Explosive = TunnelProduct("Centra Gold 1.2");
            toe.LengthSetter = 1;
            loading.UpdatePositions();

            Assert.True(loading.IsValidMdcuLoading);
            Assert.Same(toe, loading.MdcuToeCharge);
            Assert.Same(column, loading.MdcuEjectionCharge);

            toe.Explosive = TunnelProduct("Magnum");
            Assert.False(loading.IsValidMdcuLoading);
        }

        // The least toe charge is a fully coupled column of ten hole diameters at 1.2 g/cc (for a
        // 45 mm hole about 0.859 kg); it grows with the cube of the diameter.
        [Fact]
        public void MdcuMinimumToeChargeIsTenDiametersOfCoupledCharge()
        {
            Assert.Equal(Math.PI * 0.45 * 0.0225 * 0.0225 * 1200, Galmevo.CommonDesign.HoleLoading.MdcuMinToeCharge(45), 6);
            Assert.Equal(8 * Galmevo.CommonDesign.HoleLoading.MdcuMinToeCharge(45), Galmevo.CommonDesign.HoleLoading.MdcuMinToeCharge(90), 6);
        }

        // The main program's start check: with a country chosen and its product catalogue cached,
        // CheckForDefaultCountry answers the country at once, asking nothing and logging in nowhere.
        [Fact]
        public void CountryWithCachedProductsIsAnsweredWithoutAsking()
        {
            TestPreferences.Fresh("TunnelsTests");
            Galmevo.SPCommon.CountryResources.CountrySupport.CountryCode = "NZL";
            string folder = Galmevo.SPCommon.CountryResources.CountrySupport.GetProductCacheFolderName();
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "NZL.dat"), "{}");

            try
            {
                Assert.True(Galmevo.SPCommon.CountryResources.CountrySupport.CachedDataExists());
                Assert.Equal("NZL", Galmevo.SPCommon.CountryResources.CountrySupport.CheckForDefaultCountry(null).Result);
            }
            finally
            {
                System.IO.File.Delete(System.IO.Path.Combine(folder, "NZL.dat"));
            }
        }

        // The text import dialog's parsing of a hole file: header lines are kept whole, runs of
        // spaces make one delimiter, and a quoted cell keeps its spaces and doubled quotes.
        [Fact]
        public void TextImportParsesASpaceDelimitedHoleFile()
        {
            string file = "HoleID X Y Z\n\n\"H 1\"   10.5  20.25 100\nH2 11 21 \"say \"\"hi\"\"\"\n";
            var importer = new Galmevo.SPTunnels.Imports.SPTextImporter(null, new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(file)));
            var format = new Galmevo.SPTunnels.Imports.SPTextImporterFormat(Galmevo.SPTunnels.Imports.SPTextImporter.ImportType.blastholes,
                " ", ".", "", 1, 0.1, new[] { "Hole ID", "Collar X", "Collar Y", "Collar Z" });
            var parser = importer.Parse(format);

            Assert.Equal("HoleID X Y Z", importer.FileHeader[0]);
            Assert.Equal(2, importer.MaxRows);
            Assert.Equal(4, importer.MaxColumns);
            Assert.Equal("H 1", importer.Cell(0, 0));
            Assert.Equal("20.25", importer.Cell(0, 2));
            Assert.Equal("say \"hi\"", parser.Cell(1, 3));
        }

        // A tunnel project saved to its file and read back keeps its title and author.
        [Fact]
        public void TunnelProjectSavedAndReadBackKeepsItsHeader()
        {
            TestPreferences.Fresh("TunnelsTests");
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + "." + Galmevo.SPTunnels.SPTProject.DEFAULT_EXTENSION);
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var project = new Galmevo.SPTunnels.SPTProject(false, false);
            project.DataFileMgr.Filename = file;
            project.FileHeader.Title = "Decline 4";
            project.FileHeader.Author = "Shift engineer";
            project.SaveFile();

            var read = new Galmevo.SPTunnels.SPTProject(false, false);
            read.DataFileMgr.Filename = file;
            read.ReadFile(false);
            Assert.Equal("Decline 4", read.FileHeader.Title);
            Assert.Equal("Shift engineer", read.FileHeader.Author);
            Assert.Equal(Galmevo.SPTunnels.SPTProject.FileFormatType.NewFormat, read.FileFormat);
        }

        // The powder factor calculator of a round: the rock is the convex hull of the picked
        // points (inner points dropped) times the required advance.
        [Fact]
        public void PowderFactorRockIsTheHullAreaTimesTheAdvance()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            var cut = new Galmevo.SPTunnels.Classes.SPTCutOwner(null, false) { RequiredAdvance = 3.5 };
            var hull = new System.Collections.Generic.List<Galmevo.EVLibrary.T3DVector>();
            cut.PowderFactorCalculator(new[] { new Galmevo.EVLibrary.T3DVector(0, 0, 0), new Galmevo.EVLibrary.T3DVector(4, 0, 0),
                new Galmevo.EVLibrary.T3DVector(1, 1, 0), new Galmevo.EVLibrary.T3DVector(4, 3, 0), new Galmevo.EVLibrary.T3DVector(0, 3, 0) },
                hull, out double rock, out double mass);

            Assert.Equal(4, hull.Count);
            Assert.Equal(12 * 3.5, rock, 6);
            Assert.Equal(0, mass);
        }

        // The hole table the main window opens: attached to a blast and shown, it lists the
        // blast's holes one a row in hole ID order (A2 before A10).
        [Fact]
        public void HoleTableViewListsTheBlastsHolesInIDOrder()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPCommon.SPBlast();
            Galmevo.CommonDesign.BlastContext.Context = blast;
            foreach (string id in new[] { "A10", "A2" })
                blast.AddEntity(new Galmevo.SPCommon.SPHole(new Galmevo.EVLibrary.T3DVector(id.Length, 0, 0), new Galmevo.CommonDesign.HoleDesignData()) { HoleID = id, Layer = blast.LayerManager.LayerByID(2) });

            var view = new Galmevo.SPTunnels.Forms.frmHoleTableView { DipView = false };
            try
            {
                blast.AttachView(view);
                view.Show();
                view.RefreshView();
                var grid = (System.Windows.Forms.DataGridView)view.Controls.Find("gridHoles", true)[0];
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("A2", grid.Rows[0].Cells[0].Value);
                Assert.Equal("A10", grid.Rows[1].Cells[0].Value);
            }
            finally
            {
                view.ForceClose();
            }
        }

        // The tunnel blast summary report data: one row with the round's hole count, and the
        // numbered fields counting the holes of each hole type (field n is hole type n-1).
        [Fact]
        public void TunnelBlastSummaryCountsHolesByType()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0);
            Galmevo.CommonDesign.BlastContext.Context = blast;
            foreach (int type in new[] { 0, 1, 0 })
                blast.AddEntity(new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(type, 0, 0), new Galmevo.SPTunnels.Classes.SPTHoleDesignData())
                    { HoleType = type, Layer = blast.LayerManager.LayerByID(2) });

            var data = new System.Collections.Generic.List<Galmevo.SPReporting.ReportDataCollection>();
            blast.GetReportDataSources("RPTTunBlastSummary", data, false, null);
            var summary = (Galmevo.SPReporting.Classes.RPTTunBlastSummary)System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<object>(data[0].Data));
            Assert.Equal(3, summary.NoOfHoles);
            Assert.Equal(2, summary.NoOfHoles1);
            Assert.Equal(1, summary.NoOfHoles2);
        }

        // A cut from the cut owner placed on a round's face: its holes join the round's cut group moved by the
        // given point, flattened onto the face (Z = 0), with their diameters kept.
        [Fact]
        public void CutHolesAreLaidOutOnTheFaceAtTheGivenPoint()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var cut = new Galmevo.SPTunnels.Classes.SPTCutOwner(null, false);
            Galmevo.CommonDesign.BlastContext.Context = cut;
            foreach (double x in new[] { -0.5, 0.5 })
                cut.AddEntity(new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(x, 0.2, 1.0), new Galmevo.SPTunnels.Classes.SPTHoleDesignData())
                    { Diameter = 102, Layer = cut.LayerManager.LayerByID(2) });

            cut.DataFileMgr.Thumbnail = new System.Drawing.Bitmap(16, 16);
            var project = new Galmevo.SPTunnels.SPTProject(false, false);
            project.DataFileMgr.Filename = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".stz");
            project.SaveFile();
            var blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0) { Project = project };
            Galmevo.CommonDesign.BlastContext.Context = blast;
            blast.AddCut(cut, new Galmevo.EVLibrary.T3DVector(2, 1.5, 0));

            var holes = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.OfType<Galmevo.SPTunnels.Entities.SPTHole>(blast.GetCut().SubEntities), h => h.Coords.X));
            Assert.Equal(2, holes.Count);
            Assert.Equal(1.5, holes[0].Coords.X, 6);
            Assert.Equal(2.5, holes[1].Coords.X, 6);
            Assert.Equal(1.7, holes[0].Coords.Y, 6);
            Assert.Equal(0, holes[1].Coords.Z, 6);
            Assert.Equal(102, holes[1].Diameter, 6);
        }

        // An arch roof of radius 5, peak 4 and width 6 has its walls at x = ±3: a point low down
        // between the wall and the radius is outside the tunnel.
        [Fact]
        public void ArchRoofPointPastTheWallIsOutside()
        {
            var profile = Galmevo.SPTunnels.Entities.TunnelProfileArchRoof.ValidateAndCreate(5.0, 4.0, 6.0);
            Assert.True(profile.IsPointInside(2.5, 1.0));
            Assert.False(profile.IsPointInside(4.0, 1.0));
        }

        // The curve horseshoe's perimeter holes look outward on both walls: each hole off the
        // centreline leans towards its own side.
        [Fact]
        public void CurveHorseshoePerimeterHolesLookOutwardOnBothWalls()
        {
            var profile = Galmevo.SPTunnels.Entities.TunnelProfileCurveHorseshoe.ValidateAndCreate(5.0, 2.0, 4.0, 4.0, 4.0);
            var holes = new System.Collections.Generic.List<Galmevo.EVLibrary.PolarVector>();
            profile.GetPerimeterHoles(0.8, 0.2, 0.5, 0.0, 0.1, 0.1, false, 0.0, holes, out double spacing);

            Assert.Contains(holes, h => h.StartPt.X < -0.01);
            Assert.Contains(holes, h => h.StartPt.X > 0.01);
            foreach (var hole in System.Linq.Enumerable.Where(holes, h => Math.Abs(h.StartPt.X) > 0.01))
                Assert.Equal(Math.Sign(hole.StartPt.X), Math.Sign(hole.a));
        }

        // Cloning a tunnel scan entity, as undo and copy do, gives a new entity with its own copy
        // of the scan.
        [Fact]
        public void TunnelScanEntityClonesWithItsOwnScan()
        {
            var entity = new Galmevo.SPTunnels.Entities.SPTTunnelScanEntity(new SPTTunnelScan(Guid.NewGuid()), null);
            var clone = (Galmevo.SPTunnels.Entities.SPTTunnelScanEntity)entity.Clone();
            Assert.NotNull(clone.Scan);
            Assert.NotSame(entity.Scan, clone.Scan);
        }

        // The radius editor's first segment starts on the profile's centre line: with its centre
        // 2 off the axis and radius 5, the start point is (0, sqrt(21)).
        [Fact]
        public void FirstRadiusSegmentOffTheAxisStartsOnTheCentreLine()
        {
            var model = new Galmevo.SPTunnels.RadiusEditor.RadiusEditorModel(new RadiusView());
            model.AddDefault();
            var segment = (Galmevo.SPTunnels.RadiusEditor.Segment)model.Segments[0];
            segment.CentreX = 2;
            Assert.Equal(0, segment.StartX, 6);
            Assert.Equal(Math.Sqrt(21), segment.StartY, 6);
        }

        // A radius segment from 150 to 210 degrees round the origin crosses the negative X axis;
        // a click on the arc at 200 degrees selects it.
        [Fact]
        public void RadiusSegmentArcIsHitPastTheNegativeXAxis()
        {
            double r = 2;
            var arc = new Galmevo.SPTunnels.RadiusEditor.RadiusSegment(null, r * Math.Cos(150 * Math.PI / 180), r * Math.Sin(150 * Math.PI / 180),
                r * Math.Cos(210 * Math.PI / 180), r * Math.Sin(210 * Math.PI / 180), r);
            Assert.True(arc.Contains(r * Math.Cos(200 * Math.PI / 180), r * Math.Sin(200 * Math.PI / 180)));
            Assert.False(arc.Contains(r * Math.Cos(230 * Math.PI / 180), r * Math.Sin(230 * Math.PI / 180)));
        }

        private class RadiusView : Galmevo.SPTunnels.RadiusEditor.RadiusEditorView
        {
            public void ModelChanged() { }
        }

        // World coordinates on a project line running due north: the bearing is 0, so the face's
        // across (X) axis points east and a point one unit across the face lies one unit east of
        // the line. A distance past the line's end builds no transform and says so.
        [Fact]
        public void WorldCoordinatesOnANorthLineKeepTheFaceAcrossEast()
        {
            var world = new SPTWorldCoordinates { UseLocalCoordinates = false, DistanceAlongLine = 5 };
            world.ProjectLine.Add(new Galmevo.EVLibrary.T3DVector(0, 0, 0));
            world.ProjectLine.Add(new Galmevo.EVLibrary.T3DVector(0, 10, 0));
            Assert.True(world.GetValidTransform());

            var p = new Galmevo.EVLibrary.T3DVector();
            world.TransformPoint(new Galmevo.EVLibrary.T3DVector(1, 0, 0), p);
            Assert.Equal(1.0, p.X, 6);
            Assert.Equal(5.0, p.Y, 6);

            world.DistanceAlongLine = 20;
            Assert.False(world.GetValidTransform());
        }

        // Emptying the holes of a cut that also holds a drawn line: the line is passed over, the
        // holes are emptied (the cut is changed) and the undo step is closed.
        [Fact]
        public void EmptyingACutsHolesPassesOverItsDrawnLines()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var cut = new Galmevo.SPTunnels.Classes.SPTCutOwner(null, false);
            Galmevo.CommonDesign.BlastContext.Context = cut;
            cut.AddEntity(new Galmevo.EVLibrary.PolylineClass(Galmevo.EVLibrary.PolylineClassType.Polyline) { Layer = cut.LayerManager.DefaultLayer });
            var hole = new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(0, 0.2, 1.0), new Galmevo.SPTunnels.Classes.SPTHoleDesignData())
                { Layer = cut.LayerManager.LayerByID(2) };
            cut.AddEntity(hole);
            cut.IsDirty = false;

            cut.EmptyHoles(true, false);
            Assert.False(cut.UndoManager.InTransaction());
            Assert.True(cut.IsDirty);
        }

        /// <summary>The quantities list of a tunnel round with one hole (drill 89 mm by default) drilled 10.5 m, under the given culture.</summary>
        private static string[] TunnelQuantities(string culture)
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0);
            Galmevo.CommonDesign.BlastContext.Context = blast;
            var hole = new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(0, 0, 0), new Galmevo.SPTunnels.Classes.SPTHoleDesignData())
                { Layer = blast.LayerManager.LayerByID(2) };
            blast.AddEntity(hole);
            hole.Loading = new Galmevo.CommonDesign.HoleLoading { Diameter = 45, Length = 10.5 };
            var before = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
            try
            {
                blast.ExportQuantitiesList(out System.IO.MemoryStream stream);
                return new System.IO.StreamReader(stream).ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        // The quantities list of a tunnel round with a hole has its drilling row: the drill, its
        // diameter and the metres drilled (the holes' drill entries carry no product).
        [Fact]
        public void TunnelQuantitiesListTheDrillingOfTheHoles()
        {
            string row = System.Linq.Enumerable.Single(TunnelQuantities("en-US"), l => l.StartsWith("1,6,"));
            Assert.StartsWith("1,6,\"Drill\",\"89", row);
            Assert.EndsWith(",10.5,\"m\"", row);
        }

        // Under a locale whose decimal mark is a comma, the metres drilled keep the point, so the
        // row keeps its six cells.
        [Fact]
        public void TunnelQuantitiesKeepTheDecimalPointUnderACommaLocale()
        {
            string row = System.Linq.Enumerable.Single(TunnelQuantities("de-DE"), l => l.StartsWith("1,6,"));
            Assert.EndsWith(",10.5,\"m\"", row);
            Assert.Equal(6, row.Split(',').Length);
        }

        // A tilted planar end plane: a ray's hit lies on the plane as it is drawn (draped).
        [Fact]
        public void TiltedEndPlaneHitLiesOnTheDrapedPlane()
        {
            var plane = new SPTEndPlane(false) { XAngle = 0.3, YAngle = 0.4 };
            int tri = -1;
            plane.FindLineIntercept(new Galmevo.EVLibrary.PolarVector(new Galmevo.EVLibrary.T3DVector(1, 2, 0), new Galmevo.EVLibrary.T3DVector(1, 2, -1)), true, out var hit, ref tri);
            var draped = new Galmevo.EVLibrary.T3DVector(hit.X, hit.Y, 0);
            plane.DrapePointOnSurface(draped);
            Assert.Equal(draped.Z, hit.Z, 6);
        }

        // IREDES export with hole IDs as names: IDs that are not whole numbers are not used as names.
        [Fact]
        public void IredesExportKeepsHolePositionsAsNamesForTextIDs()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0);
            Galmevo.CommonDesign.BlastContext.Context = blast;
            foreach (string id in new[] { "A1", "A2" })
                blast.AddEntity(new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(id[1] - '0', 0, 0), new SPTHoleDesignData())
                    { HoleID = id, Length = 3, Layer = blast.LayerManager.LayerByID(2) });
            blast.BlastHeader.MaxDrillLength = 10;
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            SPTIredesInterface.ExportIredesDataSPT(blast, file, Galmevo.IREDES.Versions.Version_1_2, DateTime.Now, null, true);
            string text = System.IO.File.ReadAllText(file);
            Assert.Contains(">1</HoleName>", text);
            Assert.DoesNotContain(">A1</HoleName>", text);
        }

        // The hole diagram of a tunnel hole whose loading has a deck with no product draws it.
        [Fact]
        public void HoleDiagramDrawsADeckWithNoProduct()
        {
            TestPreferences.Fresh("TunnelsTests");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckMethod", "0");
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("Recovery/RecoveryFiles", "");
            var blast = new Galmevo.SPTunnels.SPTBlast(false, false, 3.0);
            Galmevo.CommonDesign.BlastContext.Context = blast;
            var hole = new Galmevo.SPTunnels.Entities.SPTHole(new Galmevo.EVLibrary.T3DVector(0, 0, 0), new SPTHoleDesignData()) { Length = 3, Layer = blast.LayerManager.LayerByID(2) };
            blast.AddEntity(hole);
            hole.Loading.Decks[0].Explosive = null;
            using (var image = hole.GetHoleDiagramBitmapStream(200, 400, 8f, null))
                Assert.Equal(400, image.Width);
        }

        private static Galmevo.RMLibrary.ExplResource TunnelProduct(string name)
        {
            return System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<Galmevo.RMLibrary.ExplResource>(Galmevo.CommonDesign.BlastContext.Context.Resources.Resources()), r => r.Name == name);
        }

        // A blast summary saved and read back keeps the scan height from floor the user set.
        [Fact]
        public void BlastSummaryReadBackKeepsItsScanHeightFromFloor()
        {
            var summary = new BlastSummary { _Name = "R12", _Coordinates = new SPTBlastCoordinates { DistanceAlongLine = 10 }, _ScanHeightFromFloor = 2.5 };
            var stream = new System.IO.MemoryStream();
            var writer = new Calnoza.Utils.IO.XmlExtendedWriter(stream, System.Text.Encoding.UTF8) { XmlRootName = "Project" };
            writer.BeginDoc();
            writer.WriteValue("Summary", summary);
            writer.EndDoc();
            writer.Flush();
            var reader = new Calnoza.Utils.IO.XmlExtendedReader(new System.IO.MemoryStream(stream.ToArray()));
            reader.AddDefaultClasses(typeof(BlastSummary).Assembly);
            reader.XmlRootName = "Project";
            reader.BeginDoc();
            var read = (BlastSummary)reader.ReadObjectValue("Summary");
            reader.EndDoc();
            Assert.Equal("R12", read._Name);
            Assert.Equal(2.5, read._ScanHeightFromFloor);
        }

        // The tunnel end plane lies 5 below the origin, so each draped outline point is 5 below it
        // along an upward vector, and the largest projected distance is -5.
        [Fact]
        public void EndPlaneBelowTheOriginGivesANegativeLargestProjectedDistance()
        {
            var plane = new SPTEndPlane(false);
            Assert.Equal(-5, plane.MaxDistanceToProjectedPoint(null, new Galmevo.EVLibrary.T3DVector(0, 0, 1)), 9);
        }
    }
}
