/*
 * Exercises drill plan exports and the cloud product cache against blasts built the way the main
 * window builds them. SmallBlast gives each test a fresh blast with three vertical holes. The
 * IREDES test round-trips that blast through a temporary file. The service test creates a plan
 * from it, reads the plan back as JSON and imports it into a second blast. The product tests save
 * and read cache files for a newly generated site ID. The service tests log in before any request,
 * and all tests share the "Cloud" collection and its fixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Cosmos.Authentication;
using Cosmos.XApi;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>Drill plan exports and the product cache, run on a blast made as the main window makes it.</summary>
    [Collection("Cloud")]
    public class SPEnvironmentTests : IClassFixture<CloudServiceFixture>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the fixture's host settings are applied
        /// before every test here, including those that never call the service.
        /// </summary>
        public SPEnvironmentTests(CloudServiceFixture service)
        {
            service.PointSettingsAtHost();
        }

        // A new blast, as the main window makes it, with a row of three holes 4 m apart.
        private static SPBlast SmallBlast()
        {
            TestPreferences.Fresh("SPEnvironmentTests");
            // the deck firing methods as a user's saved settings hold them (they have no default)
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetInteger(DesignData.PREF_NODENAME + "/" + DesignData.PREF_EBSINTERMETH, 0);
            Calnoza.Utils.IO.PreferenceMgr.UserData.SetInteger(DesignData.PREF_NODENAME + "/" + DesignData.PREF_EBSINTRAMETH, 0);
            // The new blast becomes the current context before any hole is added to it.
            var blast = new SPBlast();
            BlastContext.Context = blast;
            // All three holes go into one undo transaction, committed before the blast is
            // returned.
            blast.UndoManager.BeginTransaction("Add holes");
            // Collars sit at x 100, 104 and 108 (y 200, z 50), with toes straight below at z 38,
            // so each hole is 12 m long and vertical.
            for (int i = 0; i < 3; i++)
                blast.AddHole(new T3DVector(100 + 4 * i, 200, 50), new T3DVector(100 + 4 * i, 200, 38), new HoleDesignData(), Guid.NewGuid());
            blast.UndoManager.CommitTransaction();
            return blast;
        }

        [Fact]
        public void BlastDrillPlanExportedToIredesIsReadBackWithItsHoles()
        {
            SPBlast blast = SmallBlast();
            // GetTempFileName creates an empty file for the export to write into, and finally
            // deletes it even when an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                SPIredesInterface.ExportIredesDataSPi(blast, file, Versions.Version_1_2, exportCoordinateSystem: SPIredesInterface.ExportCoordinateSystem.XYZ);
                // IsType checks the type of the imported result and also returns it cast, so the
                // plan's holes can be read below.
                var plan = Assert.IsType<DRPPlanWrapper>(SPIredesInterface.ImportIredes(file));

                var holes = blast.Nodes.OfType<BaseHole>().ToList();
                // The hole IDs must come back in the blast's own order, not just as the same set.
                Assert.Equal(holes.Select(h => h.HoleID), plan.Root._DrillPlan._Holes.Select(h => h._HoleName.Value));
                // The third hole (i = 2) starts at x 108 and ends at z 38, compared to three
                // decimals.
                Assert.Equal(108, plan.Root._DrillPlan._Holes[2]._StartPoint._PointX, 3);
                Assert.Equal(38, plan.Root._DrillPlan._Holes[2]._EndPoint._PointZ, 3);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task BlastDrillPlanExportedToTheServiceIsImportedIntoANewBlastWithTheSameHoles()
        {
            // A real user login; it must succeed before the blast and the plan are made.
            LoginResult login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(null, true);
            Assert.Equal(LoginResultStatus.Success, login.Status);
            SPBlast blast = SmallBlast();
            Guid siteId = Guid.NewGuid();
            var plans = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            plans.Configuration.AccessToken = login.ActiveLogin.AccessToken;
            // The created plan's Id, together with siteId, addresses the plan in the GET request
            // and in the notes request below.
            var created = await plans.CreatePlanAsync(siteId, PlanPostDto.FromBlastSimple(blast));

            string json;
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.ActiveLogin.AccessToken);
                // The URL is the API root, then "v3/", the site, "/plans/" and the plan ID, with
                // includeHoles=true so the JSON carries the holes for ImportPlan.
                json = await client.GetStringAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/" + siteId + "/plans/" + created.Id + "?includeHoles=true");
            }
            var sent = blast.Nodes.OfType<BaseHole>().ToList();
            // A second blast, made the context before the import, so the imported holes land in it
            // and not in the sent one.
            SPBlast imported = new SPBlast();
            BlastContext.Context = imported;
            // as the import window does: the blast refers to the site and plan, the plan's notes come along
            imported.BlastHeader.CosmosSettings = new BlastCosmosSettings { SiteID = siteId, PlanID = created.Id };
            var notes = await new PlanNoteApi().GetPlanNotesAsync(siteId, created.Id, true);
            new CosmosImportPlan(imported).ImportPlan(json, null, notes, importActualsWherePresent: false, undoTransactionTitle: "Import plan");

            var holes = imported.Nodes.OfType<BaseHole>().ToList();
            Assert.Equal(sent.Select(h => h.HoleID), holes.Select(h => h.HoleID));
            // Sent X values are exactly 100, 104 and 108, so the imported ones are rounded to
            // three decimals before comparing.
            Assert.Equal(sent.Select(h => h.Coords.X), holes.Select(h => Math.Round(h.Coords.X, 3)));
        }
            [Fact]
        public async Task SiteProductsListedFromTheServiceAreKeptInTheProductCache()
        {
            LoginResult login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(null, true);
            Guid siteId = Guid.NewGuid();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.ActiveLogin.AccessToken);
                // One bulk and one packaged product are posted for the new site; the post must
                // succeed before the cache is filled.
                string products = "{\"products\":[{\"type\":\"bulk\",\"name\":\"Emulsion 80\"},{\"type\":\"packaged\",\"name\":\"Booster 400\"}]}";
                Assert.True((await client.PostAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/" + siteId + "/products", new StringContent(products, System.Text.Encoding.UTF8, "application/json"))).IsSuccessStatusCode);
            }
            // The cache folder is created first so that SaveProducts has a place to write.
            Directory.CreateDirectory(CosmosProductMgr.GetProductCacheFolderName());

            // The products are fetched from the service and saved under the site name "West Pit"
            // and country code "AU".
            CosmosProductMgr.SaveProducts(siteId, "West Pit", await Galmevo.SPCosmos.Services.ProductService.GetProducts(siteId), "AU");

            Assert.Contains(CosmosProductMgr.GetSiteList(), s => s.SiteId == siteId && s.SiteName.StartsWith("West Pit"));
            var cached = CosmosProductMgr.GetCosmosProducts(siteId);
            // The cached names must match the posted ones, in the posted order.
            Assert.Equal(new[] { "Emulsion 80", "Booster 400" }, cached.Products.Products.Select(p => p.Name));
            Assert.Equal("AU", cached.CountryCode);
        }

        // A cached product file holding a detonator type this build does not know is still read;
        // the type comes back as Unknown.
        [Fact]
        public void CachedDetonatorOfATypeThisBuildDoesNotKnowIsReadAsUnknown()
        {
            Guid siteId = Guid.NewGuid();
            Directory.CreateDirectory(CosmosProductMgr.GetProductCacheFolderName());
            var products = new global::Cosmos.Products.Contracts.Get.SiteProductsArray();
            products.Products.Add(new global::Cosmos.Products.Contracts.Get.Detonator { Name = "Det 500", DetonatorType = global::Cosmos.Products.Contracts.DetonatorType.Electric });
            CosmosProductMgr.SaveProducts(siteId, "East Pit", products, "AU");
            // The cache file is named by the site ID plus the product file extension, inside the
            // cache folder.
            string file = Path.Combine(CosmosProductMgr.GetProductCacheFolderName(), siteId + "." + CosmosProductMgr.PRODUCT_FILE_EXT);
            try
            {
                // Editing the saved text swaps the stored type name; finally deletes the file so
                // the altered copy does not stay in the shared cache.
                File.WriteAllText(file, File.ReadAllText(file).Replace("\"Electric\"", "\"Laser\""));

                var cached = CosmosProductMgr.GetCosmosProducts(siteId);

                var det = Assert.IsType<global::Cosmos.Products.Contracts.Get.Detonator>(Assert.Single(cached.Products.Products));
                Assert.Equal("Det 500", det.Name);
                Assert.Equal(global::Cosmos.Products.Contracts.DetonatorType.Unknown, det.DetonatorType);
            }
            finally
            {
                File.Delete(file);
            }
        }
    
        // A hole marked not drilled is sent to the service as a not-drilled measurement.
        [Fact]
        public void NotDrilledHoleIsSentAsANotDrilledMeasurement()
        {
            SPBlast blast = SmallBlast();
            SPHole hole = blast.Nodes.OfType<SPHole>().First();
            hole.NotDrilled = true;

            // GetMeasurementData builds measurements for the whole blast; only those for the
            // not-drilled hole's ID are kept.
            var sent = HoleMeasurementPostArrayDto.GetMeasurementData(blast).Where(m => m.HoleName == hole.HoleID);

            // The value is compared as the string "True".
            Assert.Contains(sent, m => m.Property == global::Cosmos.Holes.Contracts.HoleMeasurementProperty.NotDrilled && m.Value == "True");
        }
}
}
