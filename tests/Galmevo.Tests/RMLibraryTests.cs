using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class RMLibraryTests
    {
        // A Swebrec curve generated from known parameters is fitted back by the curve fit that
        // stands for the outside SWFit program; its results come in SWFit's units (mesh / 10).
        [Fact]
        public void CurveFitRecoversTheSwebrecParametersOfAGeneratedCurve()
        {
            var curve = new FragmentationResultItem(2.5, 150, 1200);
            var data = curve.Results.Where((p, i) => i % 6 == 0 && p.Passing > 1 && p.Passing < 99)
                                    .Select(p => new FragmentationPair(p.MeshSize, p.Passing)).ToList();

            Assert.True(RMSabFragCalculator.RunCurveFit(data, out double swB, out double swX50, out double swFitMax,
                out double sumOfSquares, out double residStdDev, out string errorMsg), errorMsg);
            Assert.Equal(150, swX50, 0);
            Assert.Equal(2.5, swB, 1);
            Assert.InRange(swFitMax, 1150, 1250);
            Assert.True(residStdDev < 1.0);
        }

        // The fragmentation map sets a curve's parameters on a case whose results were read
        // before; the results then follow the new maximum size, not the old one.
        [Fact]
        public void CurveResultsFollowAChangedMaximumSize()
        {
            var curve = new FragmentationResultItem(2.5, 150, 1200);
            Assert.True(curve.MaxMesh > 10000);

            curve.SwebrecXMax = 600;

            Assert.True(curve.MaxMesh <= 6000, curve.MaxMesh.ToString());
            Assert.All(curve.Results, p => Assert.True(p.MeshSize <= 6000));
        }

        // With fewer than two points there is nothing to fit, and the fit says so.
        [Fact]
        public void CurveFitOfASinglePointFails()
        {
            var data = new List<FragmentationPair> { new FragmentationPair(1000, 50) };
            Assert.False(RMSabFragCalculator.RunCurveFit(data, out _, out _, out _, out _, out _, out string errorMsg));
            Assert.False(string.IsNullOrEmpty(errorMsg));
        }

        private static RMRockClass NewRock()
        {
            return new RMRockClass
            {
                GlobalId = Guid.NewGuid(),
                Name = "Test rock " + Guid.NewGuid().ToString("N"),
                RockDensity = 2.65,
                YoungsModulus = 45,
            };
        }

        // A rock added to the library is written by UpdateLibrary and found again, with its
        // values, by a manager that reads the rocks folder afresh.
        [Fact]
        public void RockClassSavedIsReadBackByANewLibrary()
        {
            var rock = NewRock();
            var library = new RMRockClassMgr();
            library.AddNew(rock);
            library.UpdateLibrary();
            try
            {
                var read = new RMRockClassMgr().GetRock(rock.GlobalId);
                Assert.NotNull(read);
                Assert.Equal(rock.Name, read.Name);
                Assert.Equal(2.65, read.RockDensity);
                Assert.Equal(45, read.YoungsModulus);
            }
            finally
            {
                File.Delete(RMRockClassMgr.GetFileName(rock)); // the common rocks folder every library reads
            }
        }

        // A rock left in the old per-program folder is moved into the common rocks folder (made
        // when the library was first opened) and is then part of the library.
        [Fact]
        public void RockClassInTheOldFolderIsMigratedToTheCommonFolder()
        {
            new RMRockClassMgr();
            var rock = NewRock();
            string oldFile = RMRockClassMgr.GetFileName(AppUtils.GetAppDataSubfolder(RMRockClassMgr.ROCKS_FOLDER), rock);
            rock.SaveToFile(oldFile);

            try
            {
                RMRockClassMgr.MigrateToCommonAppFolder();

                Assert.False(File.Exists(oldFile));
                Assert.True(File.Exists(RMRockClassMgr.GetFileName(rock)));
                Assert.NotNull(new RMRockClassMgr().GetRock(rock.GlobalId));
            }
            finally
            {
                File.Delete(oldFile);
                File.Delete(RMRockClassMgr.GetFileName(rock));
            }
        }

        // A rock removed from the library loses its file in the common folder, so it does not
        // come back when the library is read again.
        [Fact]
        public void RockClassRemovedIsGoneFromANewLibrary()
        {
            var rock = NewRock();
            var library = new RMRockClassMgr();
            library.AddNew(rock);
            library.UpdateLibrary();

            library.Remove(rock);

            Assert.Null(new RMRockClassMgr().GetRock(rock.GlobalId));
        }

        // The product library of a blast is written to XML and read back; a product is then
        // found by its product and variant ids.
        [Fact]
        public void ProductLibraryReadFromXmlFindsAProductById()
        {
            var library = new RMResourceMgr();
            var product = new ExplResource
            {
                Name = "Test emulsion", PackName = "Test emulsion 65mm", Density = 1.2, Packaged = true,
                CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid(),
            };
            library.AddResource(product);

            var stream = new MemoryStream();
            var writer = new XmlExtendedWriter(stream, Encoding.UTF8) { XmlRootName = "Blast" };
            writer.BeginDoc();
            writer.WriteValue("ResourceMgr", library);
            writer.EndDoc();
            writer.Flush();

            stream.Position = 0;
            var reader = new XmlExtendedReader(stream);
            reader.AddDefaultClasses(typeof(RMResourceMgr).Assembly);
            reader.XmlRootName = "Blast";
            reader.BeginDoc();
            var read = (RMResourceMgr)reader.ReadObjectValue("ResourceMgr");
            reader.EndDoc();

            Assert.True(read.TryGetValue(product.CosmosID, product.CosmosVariantID, out BaseResource found));
            var explosive = Assert.IsType<ExplResource>(found);
            Assert.Equal("Test emulsion 65mm", explosive.PackName);
            Assert.Equal(1.2, explosive.Density);
            Assert.False(read.TryGetValue(Guid.NewGuid(), null, out _));
        }

        // An explosive in the cached XML resource files is read for the chosen region, one record
        // per package, and looked up by source, name, package and density; the lookup gives the
        // product's id (its file name) and the package values.
        [Fact]
        public void ResourceLibraryReadFromXmlFindsAnExplosiveAndItsId()
        {
            string folder = CalnozaWinUtils.AppDataFolder("Resources", false) + "\\";
            Directory.CreateDirectory(folder);
            Guid id = Guid.NewGuid();
            string region = "T" + id.ToString("N").Substring(0, 6).ToUpper();
            string file = folder + id + ".xml";
            File.WriteAllText(file,
                "<Record REC_TYPE=\"1\"><FLAGS><Region>" + region + "</Region><Status>PRODUCTION</Status></FLAGS>" +
                "<EXPLOSNAME>Test emulsion</EXPLOSNAME><ABBREV>TE</ABBREV><GROUPNAME>Emulsion</GROUPNAME>" +
                "<PACKAGED>Y</PACKAGED><DENSITY>1.2</DENSITY>" +
                "<EXPLPACK><EXPLPACKREC><PACKAGENAME>TE 65x400</PACKAGENAME><DIA>65</DIA><PACKLENGTH>400</PACKLENGTH>" +
                "<WEIGHT>1500</WEIGHT><ITEMSPERCASE>20</ITEMSPERCASE></EXPLPACKREC>" +
                "<EXPLPACKREC><PACKAGENAME>TE 80x400</PACKAGENAME><DIA>80</DIA><PACKLENGTH>400</PACKLENGTH>" +
                "<WEIGHT>2400</WEIGHT><ITEMSPERCASE>12</ITEMSPERCASE></EXPLPACKREC></EXPLPACK></Record>");

            var library = new RMXMLInterface(region);
            library.RefreshCache();

            string group = "", abbrev = "", iciCode = "", newGroup = "";
            bool wet = false, packaged = false, primer = false, stemming = false, decoupled = false;
            double above = 0, below = 0, primDia = 0, maxDepth = 0, minDia = 0, energy = 0, packDiam = 0, packLen = 0, packWght = 0, cost = 0;
            int itemsPerCase = 0;
            var cpex = new List<CpexDataRec>();
            var compress = new List<CompressDataRec>();
            var data4D = new List<Data4D>();
            Guid foundId = Guid.Empty;
            Guid? cosmosId = null;
            EBSFamily family = EBSFamily.None;
            Assert.True(library.GetExplData(region, "Test emulsion", "TE 80x400", 1.15, ref group, ref abbrev, ref iciCode, ref newGroup,
                ref wet, ref packaged, ref primer, ref stemming, ref decoupled, ref above, ref below, ref primDia, ref maxDepth,
                ref minDia, ref energy, ref packDiam, ref packLen, ref packWght, ref itemsPerCase, ref cpex, ref cost,
                ref compress, ref data4D, ref foundId, ref cosmosId, ref family));

            Assert.Equal(id, foundId);
            Assert.Equal("Emulsion", group);
            Assert.True(packaged);
            Assert.Equal(80, packDiam);
            Assert.Equal(2.4, packWght, 6);
            Assert.Equal(12, itemsPerCase);
            Assert.Equal(2, library.GetExplPickListData(region).Count);
            File.Delete(file);
        }

        private static string ExplosiveRecord(string region, string name)
        {
            return "<Record REC_TYPE=\"1\"><FLAGS><Region>" + region + "</Region><Status>PRODUCTION</Status></FLAGS>" +
                "<EXPLOSNAME>" + name + "</EXPLOSNAME><DENSITY>1.1</DENSITY><EXPLPACK><EXPLPACKREC><PACKAGENAME>" + name +
                "</PACKAGENAME></EXPLPACKREC></EXPLPACK></Record>";
        }

        // With a region tree in the flags file, the products of the chosen region's parent region
        // are read too, and those of other regions are not.
        [Fact]
        public void ResourceLibraryReadsTheParentRegionsProducts()
        {
            string folder = CalnozaWinUtils.AppDataFolder("Resources", false) + "\\";
            string flags = folder + RMDefinitions.RMFlagOffset + RMDefinitions.RMFlagCacheFile;
            Directory.CreateDirectory(Path.GetDirectoryName(flags));
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            File.WriteAllText(flags, "<RequestDataManagerFlags><Result>OK</Result><Reason></Reason><Flags>" +
                "<Flag><PK_FLAGGROUPSID>1</PK_FLAGGROUPSID><FLAGNAME>REGION</FLAGNAME><DATATYPE>LIST</DATATYPE><DEFAULTVALUE></DEFAULTVALUE>" +
                "<Values><Value>C" + tag + "</Value></Values></Flag></Flags><Regions>" +
                "<Region regionid=\"1\" regionname=\"P" + tag + "\" parentid=\"-1\" />" +
                "<Region regionid=\"2\" regionname=\"C" + tag + "\" parentid=\"1\" />" +
                "<Region regionid=\"3\" regionname=\"O" + tag + "\" parentid=\"-1\" /></Regions></RequestDataManagerFlags>");
            string parentFile = folder + Guid.NewGuid() + ".xml";
            string otherFile = folder + Guid.NewGuid() + ".xml";
            File.WriteAllText(parentFile, ExplosiveRecord("P" + tag, "Parent product"));
            File.WriteAllText(otherFile, ExplosiveRecord("O" + tag, "Other product"));

            var library = new RMXMLInterface("C" + tag);
            library.RefreshCache();
            var names = library.GetExplPickListData("C" + tag).Select(x => x.Name).ToList();
            File.Delete(flags);
            File.Delete(parentFile);
            File.Delete(otherFile);

            Assert.Equal(new[] { "Parent product" }, names);
            Assert.Contains("C" + tag, library.GetRegionCodes());
        }

        // A list flag with no values, its Values element holding only line breaks, is read as
        // empty; the region list that follows is read as well.
        [Fact]
        public void ResourceLibraryReadsAFlagsFileWithAnEmptyValueList()
        {
            string folder = CalnozaWinUtils.AppDataFolder("Resources", false) + "\\";
            string flags = folder + RMDefinitions.RMFlagOffset + RMDefinitions.RMFlagCacheFile;
            Directory.CreateDirectory(Path.GetDirectoryName(flags));
            string region = "R" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            File.WriteAllText(flags, "<RequestDataManagerFlags>\r\n<Result>OK</Result>\r\n<Reason></Reason>\r\n<Flags>\r\n" +
                "<Flag><PK_FLAGGROUPSID>1</PK_FLAGGROUPSID><FLAGNAME>STATUS</FLAGNAME><DATATYPE>LIST</DATATYPE><DEFAULTVALUE></DEFAULTVALUE>" +
                "<Values>\r\n</Values></Flag>\r\n" +
                "<Flag><PK_FLAGGROUPSID>2</PK_FLAGGROUPSID><FLAGNAME>REGION</FLAGNAME><DATATYPE>LIST</DATATYPE><DEFAULTVALUE></DEFAULTVALUE>" +
                "<Values>\r\n<Value>" + region + "</Value>\r\n</Values></Flag>\r\n</Flags>\r\n</RequestDataManagerFlags>");
            try
            {
                Assert.Equal(new[] { region }, new RMXMLInterface(region).GetRegionCodes());
            }
            finally
            {
                File.Delete(flags);
            }
        }

        // A cord-with-delay selector set from its XRID (the delay, then the cord) has the cord as
        // its cord and gives the same XRID back as its GRID.
        [Fact]
        public void CordWithDelaySelectorGivesBackTheXridItWasSetFrom()
        {
            var selectors = new RMSelectorMgr();
            var delay = new ISResource { Name = "Cord tie", PackName = "25ms", Source = "AUS", DelayNum = "1", Nom1 = 25, TieType = ISResource.TTCORDTIE, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            var cord = new ISResource { Name = "Cord", PackName = "500m", Source = "AUS", DelayNum = "0", TieType = ISResource.TTCORD, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid() };
            selectors.AddResource(delay);
            selectors.AddResource(cord);
            string xrid = delay.GetGRID() + @"\\" + cord.GetGRID();

            selectors.SelectAt(xrid, 0);

            Assert.Same(cord, selectors.GetSelector(0).CordResource);
            Assert.Equal(xrid, selectors.GetSelector(0).GetGRID());
        }

        private static ISResource NewDetonator(string name)
        {
            return new ISResource
            {
                Name = name, PackName = name + " 9m", Source = "AUS", DelayNum = "1", Nom1 = 25, Mean1 = 25,
                TieType = ISResource.TTSIGDET, UnitLength = 9, CosmosID = Guid.NewGuid(), CosmosVariantID = Guid.NewGuid(),
            };
        }

        // A surface delay that is no Cosmos product is offered for substitution; once a new
        // product is chosen for it, applying the substitutions puts that product into the
        // blast's selector.
        [Fact]
        public void ProductSubstitutionReplacesTheProductOfASelector()
        {
            var selectors = new RMSelectorMgr();
            var oldDet = NewDetonator("Old det");
            oldDet.IsCosmosProduct = false;
            var newDet = NewDetonator("New det");
            selectors.AddResource(oldDet);
            selectors.AddResource(newDet);
            selectors.SelectAt(oldDet.GetGRID(), 0);

            var substitutions = new RMProductSubstitutions();
            selectors.FindProductSubstitutions(substitutions);
            var substitution = Assert.Single(substitutions.GetAllSubstitutions());
            Assert.Equal(oldDet.GetGRID(), substitution.OldProductGRID);
            substitution.NewProductGRID = newDet.GetGRID();

            selectors.ApplyProductSubstitutions(substitutions);

            Assert.Equal(newDet.GetGRID(), selectors.GetSelector(0).GetGRID());
            Assert.Same(newDet, selectors.GetSelector(0).Resources[0]);
        }

        // Drill lengths carry no drill resource, while one kept with its drill resource (as a
        // saved blast may hold) carries one; a consumption list holding both sorts by diameter.
        [Fact]
        public void DrillConsumptionsWithAndWithoutADrillResourceSortByDiameter()
        {
            var consumption = new RMConsumption();
            consumption.AddDrillLength(89, 120, false, 4);
            consumption.AddDrillLength(115, 60, false, 2);
            var items = consumption.Consumption.Values.ToList();
            items.Add(new ConsumptionItem(new DrillResource { Name = "Drill 102", Diameter = 102 }, 80, RMConsumptionType.DrillLength, false, 3));

            items.Sort(ConsumptionItem.Compare);

            Assert.Equal(3, items.Count);
            Assert.Equal(items.Select(x => x.DrillDiameter).OrderBy(d => d), items.Select(x => x.DrillDiameter));
        }

        // The cost records made from a blast's products are keyed as consumptions are, so the
        // cost of a consumed product is its record's cost; an unpriced product costs nothing.
        [Fact]
        public void CostOfAConsumptionComesFromTheProductsCostRecord()
        {
            var bulk = new ExplResource { Name = "Test ANFO", Density = 0.8, CosmosID = Guid.NewGuid(), Cost = 1.25 };
            var other = new ExplResource { Name = "Test other", Density = 1.1, CosmosID = Guid.NewGuid() };
            var costs = new RMResourceCostMgr();
            costs.LoadFromResources(new BaseResource[] { bulk });

            var consumption = new RMConsumption();
            consumption.Add(bulk, 2500, RMConsumptionType.ExplWeight, false, 4);
            consumption.Add(other, 100, RMConsumptionType.ExplWeight, false, 1);

            Assert.Equal(1.25, costs.GetCost(consumption[bulk]));
            Assert.Equal(0.0, costs.GetCost(consumption[other]));
        }

        // A blast's selectors are written to XML and read back; a product held by one selector
        // is counted once as in use.
        [Fact]
        public void ProductOfASelectorReadFromXmlIsCountedOnce()
        {
            var selectors = new RMSelectorMgr();
            var det = NewDetonator("Test det");
            selectors.AddResource(det);
            selectors.SelectAt(det.GetGRID(), 0);

            var stream = new MemoryStream();
            var writer = new XmlExtendedWriter(stream, Encoding.UTF8) { XmlRootName = "Blast" };
            writer.BeginDoc();
            writer.WriteValue("ResourceMgr", selectors);
            writer.EndDoc();
            writer.Flush();

            stream.Position = 0;
            var reader = new XmlExtendedReader(stream);
            reader.AddDefaultClasses(typeof(RMSelectorMgr).Assembly);
            reader.XmlRootName = "Blast";
            reader.BeginDoc();
            var read = (RMSelectorMgr)reader.ReadObjectValue("ResourceMgr");
            reader.EndDoc();

            Assert.Equal(1, read.GetSelector(0).Resources[0].Usage);
        }

        // A detonator that must go in the hole gets a new selector after the 12 surface slots;
        // being the blast's only detonator it is numbered 1 (it kept its list position, 12).
        [Fact]
        public void InHoleDetonatorAddedAfterTheSurfaceSlotsIsNumberedFirstOfItsKind()
        {
            var selectors = new RMSelectorMgr();
            var det = NewDetonator("Test det");
            selectors.AddResource(det);

            RMISSelector selector = selectors.GetSelector(det.GetGRID(), true);

            Assert.Equal(RMSelectorMgr.NUMBER_SURFITEMS + 1, selectors.SelectorCount);
            Assert.Equal(1, selector.Index);
        }
    }
}
