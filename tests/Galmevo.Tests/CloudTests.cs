/*
 * Runs the program's cloud client code against a local service started once per test class, on a
 * free loopback port. The fixture points the Production and Test cosmos environments at that host;
 * each test's constructor points them again and resets the preferences, because these settings are
 * shared by the whole process. Most tests sign in first and post seed data straight to the host's
 * routes with a bearer token. They then read it back through the program's services and generated
 * API clients. Disposing the fixture signs out, then stops the host.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Cosmos.Authentication;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Security.Contracts.Post;
using CosmosService;
using Galmevo.SPCosmos.Api;
using Galmevo.SPCosmos.Client;
using Galmevo.SPCosmos.Services;
using Galmevo.SPCommon.Cosmos.XApi;
using Xunit;

namespace Galmevo.Tests
{
    /// <summary>
    /// Starts the local cloud service stand-in on a free 127.0.0.1 port and points the program's
    /// cosmos settings (the test's App.config) at it.
    /// </summary>
    public sealed class CloudServiceFixture : IDisposable
    {
        /// <summary>
        /// Every cosmos address is built by appending a relative route such as "api/" or
        /// "licensing/" to this host's BaseUrl, so all of them share one port.
        /// </summary>
        public CosmosServiceHost Host { get; }

        public CloudServiceFixture()
        {
            // Binding to port 0 lets the operating system pick an unused port; reading it and
            // stopping the listener frees that port for the host started below.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = new CosmosServiceHost(port);
            Host.Start();
            PointSettingsAtHost();
        }

        /// <summary>
        /// Puts the stand-in's address into the cosmos settings; again before each test, as other
        /// tests' start-up code may have the settings read anew.
        /// </summary>
        public void PointSettingsAtHost()
        {
            // This runs before GetSection below, because under Mono that call otherwise reaches a
            // configuration system with no cosmos section, and the cast or indexing would fail.
            UseTheProgramsConfigurationAgain();
            try
            {
                // Mono reads the configuration file once and refreshes no section, but lets its sections be set
                foreach (var name in new[] { CosmosEnvironment.Production, CosmosEnvironment.Test })
                {
                    // The same section object is changed in place for both environments, so
                    // whichever environment the program has selected reaches the local host.
                    var environment = ((CosmosConfigurationSection)ConfigurationManager.GetSection("cosmos")).Environments[name];
                    environment.AuthorityUri = new Uri(Host.BaseUrl);
                    environment.ExternalApiUri = new Uri(Host.BaseUrl + "api/");
                    // Both licensing properties are given the one Uri instance, so the platform
                    // and desktop licensing routes share a base address.
                    environment.OdsplatformApiUri = environment.DesktopLicensingApiUri = new Uri(Host.BaseUrl + "licensing/");
                    environment.AvmApiUri = new Uri(Host.BaseUrl + "avm/");
                }
            }
            catch (ConfigurationErrorsException)
            {
                // .NET Framework keeps sections read-only but reads a refreshed section again
                string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"http://127\.0\.0\.1:\d+/", Host.BaseUrl));
                // Only after this refresh does the next GetSection("cosmos") read the rewritten
                // file instead of the cached section.
                ConfigurationManager.RefreshSection("cosmos");
            }
        }

        /// <summary>
        /// Under Mono, a web service proxy made by another test (QuateLio's) puts System.Web's
        /// configuration system in place of the program's, which knows no cosmos section; the
        /// program's own one is put back (by that test when it ends, and here before each cloud test).
        /// </summary>
        internal static void UseTheProgramsConfigurationAgain()
        {
            // A readable cosmos section means the program's own configuration system is still in
            // place, so nothing is replaced.
            if (ConfigurationManager.GetSection("cosmos") != null)
                return;
            // The private static field and the internal client configuration type are looked up by
            // name; if the runtime has neither, the method leaves things as they are.
            var field = typeof(ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            var clientSystem = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            if (field != null && clientSystem != null)
                field.SetValue(null, Activator.CreateInstance(clientSystem, true));
        }

        /// <summary>The sign-in the tests made ends with the service, so the tests after them start signed out.</summary>
        public void Dispose()
        {
            // Dispose cannot be async, so the sign-out is awaited by blocking until it finishes,
            // before the host it talks to is stopped.
            CosmosAuthenticator.Instance.Logout().Wait();
            Host.Dispose();
        }
    }

    /// <summary>The settings are process-wide: these tests run alone.</summary>
    [CollectionDefinition("Cloud", DisableParallelization = true)]
    public class CloudCollection { }

    /// <summary>
    /// This joins the collection defined above, so these tests never run alongside other tests that
    /// read the same settings.
    /// </summary>
    [Collection("Cloud")]
    public class CloudTests : IClassFixture<CloudServiceFixture>
    {
        private readonly CloudServiceFixture _service;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs before every test
        /// while the fixture stays shared.
        /// </summary>
        public CloudTests(CloudServiceFixture service)
        {
            _service = service;
            service.PointSettingsAtHost();
            // the BlastIQ connection reads its internet settings from the program's preferences
            TestPreferences.Fresh("CloudTests");
        }

        private static async Task<string> SignIn()
        {
            // Asserting success here makes a failed sign-in fail the test at this point, not at a
            // later call made with a null token.
            LoginResult login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(null, true);
            Assert.Equal(LoginResultStatus.Success, login.Status);
            return login.ActiveLogin.AccessToken;
        }

        private static PlanApi Plans(string token)
        {
            // The address is read from the configuration at call time, so it follows the host the
            // settings currently point to.
            var api = new PlanApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = token;
            return api;
        }

        [Fact]
        public async Task SiteProductsAreListedFromTheService()
        {
            string token = await SignIn();
            Guid siteId = Guid.NewGuid();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                // The third product is marked deleted, so the two listings below can show how
                // deleted products are filtered.
                string products = "{\"products\":[{\"type\":\"bulk\",\"name\":\"Emulsion 70\"},{\"type\":\"packaged\",\"name\":\"Cartridge 32\"},{\"type\":\"bulk\",\"name\":\"Old ANFO\",\"isDeleted\":true}]}";
                var posted = await client.PostAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/" + siteId + "/products", new StringContent(products, Encoding.UTF8, "application/json"));
                Assert.True(posted.IsSuccessStatusCode);
            }

            var listed = await ProductService.GetProducts(siteId);
            // The default listing leaves out the deleted "Old ANFO" and keeps the posted order;
            // the packaged entry is read as the Packaged contract type.
            Assert.Equal(new[] { "Emulsion 70", "Cartridge 32" }, listed.Products.Select(p => p.Name));
            Assert.IsType<Cosmos.Products.Contracts.Get.Packaged>(listed.Products[1]);

            // With the "bulk" type filter and true as the third argument, the packaged cartridge
            // is dropped and the deleted bulk product comes back.
            var bulkOnly = await ProductService.GetProducts(siteId, new System.Collections.Generic.List<string> { "bulk" }, true);
            Assert.Equal(new[] { "Emulsion 70", "Old ANFO" }, bulkOnly.Products.Select(p => p.Name));
        }

        [Fact]
        public async Task SiteIsPickedByItsTypeAndLicensedProductsThenReadWithItsProducts()
        {
            string token = await SignIn();
            Guid controlPit = Guid.NewGuid(), managedQuarry = Guid.NewGuid(), controlMine = Guid.NewGuid();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                // The three sites differ in type and licensed product: two carry "control" and one
                // carries "blast_management", which lets the listing and licence checks below tell
                // them apart.
                string sites = "{\"sites\":[{\"id\":\"" + controlPit + "\",\"name\":\"North Pit\",\"type\":\"OpenCut\",\"products\":[\"control\"]},"
                    + "{\"id\":\"" + managedQuarry + "\",\"name\":\"East Quarry\",\"type\":\"Quarry\",\"products\":[\"blast_management\"]},"
                    + "{\"id\":\"" + controlMine + "\",\"name\":\"Deep Mine\",\"type\":\"Underground\",\"products\":[\"control\"]}]}";
                Assert.True((await client.PostAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/sites", new StringContent(sites, Encoding.UTF8, "application/json"))).IsSuccessStatusCode);
                string products = "{\"products\":[{\"type\":\"bulk\",\"name\":\"Emulsion 70\"}]}";
                Assert.True((await client.PostAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/" + controlPit + "/products", new StringContent(products, Encoding.UTF8, "application/json"))).IsSuccessStatusCode);
            }

            // the surface variant lists surface sites only: the underground one is left out
            var controlSites = await SiteService.GetSiteList(SiteService.SiteListTypes, new[] { "control" });
            Assert.Contains(controlSites.Sites, x => x.Id == controlPit);
            Assert.DoesNotContain(controlSites.Sites, x => x.Id == controlMine || x.Id == managedQuarry);

            // The licence type comes from the site's posted product list; an id the service never
            // received gives Unknown, not an exception.
            Assert.Equal(SecurityService.SiteLicenseType.BlastControl, await SecurityService.GetSiteLicenseType(controlPit));
            Assert.Equal(SecurityService.SiteLicenseType.BlastManagement, await SecurityService.GetSiteLicenseType(managedQuarry));
            Assert.Equal(SecurityService.SiteLicenseType.Unknown, await SecurityService.GetSiteLicenseType(Guid.NewGuid()));

            var referenceData = new ReferenceDataApi(CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            referenceData.Configuration.AccessToken = token;
            var site = await referenceData.GetSiteAsync(controlPit);
            Assert.Equal("North Pit", site.Name);
            Assert.Equal(Cosmos.ExternalApi.Contracts.SiteType.OpenCut, site.Type);
            // The product listing is fetched by the id read back from the site, which confirms the
            // site record and its products share one id.
            Assert.Equal(new[] { "Emulsion 70" }, (await ProductService.GetProducts(site.Id)).Products.Select(p => p.Name));
        }

        [Fact]
        public async Task PlanNoteIsPostedAndRead()
        {
            string token = await SignIn();
            Guid siteId = Guid.NewGuid();
            PlanApi plans = Plans(token);
            PlanCreated plan = await plans.CreatePlanAsync(siteId, new PlanPost { Name = "Bench 40 north" });

            var created = await plans.CreatePlanNoteAsync(siteId, plan.Id, new PlanNotePost { Note = "Wet holes on row 3" });
            // This client is built with no address or token, yet it reads the note posted through
            // the token-bearing PlanApi.
            var notes = await new PlanNoteApi().GetPlanNotesAsync(siteId, plan.Id);

            var note = Assert.Single(notes.Notes);
            Assert.Equal(created.Id, note.Id);
            Assert.Equal(plan.Id, note.PlanId);
            Assert.Equal("Wet holes on row 3", note.Note);
        }

        [Fact]
        public async Task BlastNoteSentToThePlanIsMergedBackAsReadFromCosmos()
        {
            string token = await SignIn();
            Guid siteId = Guid.NewGuid();
            PlanCreated plan = await Plans(token).CreatePlanAsync(siteId, new PlanPost { Name = "Bench 7 east" });
            var notes = new CosmosPlanNoteMgr();
            var local = new CosmosPlanNote("Collar damage at B4");
            notes.AddNote(local);

            var api = new PlanNoteApi();
            var created = await api.CreatePlanNoteAsync(siteId, plan.Id, Cosmos.XApi.PlanNotePostDto.PostFromShotplus(local));
            // Copying the service's id onto the local note and marking it sent lets the merge
            // match the returned note to it, so the assertions below find one note, not two.
            local.Id = created.Id;
            local.SentToCosmos = true;
            notes.MergeCosmosPlanNotes(await api.GetPlanNotesAsync(siteId, plan.Id, true));

            var note = Assert.Single(notes.Notes);
            Assert.True(note.ReadFromCosmos);
            Assert.Equal(plan.Id, note.PlanId);
            Assert.Equal("Collar damage at B4", note.Note);
            // The note was marked sent before the merge, so nothing is left waiting to be sent.
            Assert.Empty(notes.UnsentNotes);
        }

        [Fact]
        public async Task PlanIsCreatedAndReadBack()
        {
            string token = await SignIn();
            Guid siteId = Guid.NewGuid();
            PlanApi plans = Plans(token);
            var post = new PlanPost { Name = "Bench 12 south", IsUnderground = false };
            post.Holes.Add(new HolePost { Name = "A1", HoleType = "Production", Design = new HoleDesignPost { Collar = new PositionPost(100.5m, 200m, 50m) } });
            // The collars are 4 m apart in X (100.5 and 104.5), so the plan has no duplicate
            // collars.
            post.Holes.Add(new HolePost { Name = "A2", HoleType = "Production", Design = new HoleDesignPost { Collar = new PositionPost(104.5m, 200m, 50m) } });

            PlanCreated created = await plans.CreatePlanAsync(siteId, post);
            var read = await plans.GetPlanAsync(siteId, created.Id, true);

            Assert.False(created.HasDuplicateCollars);
            Assert.Equal("Bench 12 south", read.Name);
            Assert.Equal(siteId, read.SiteId);
            Assert.Equal(new[] { "A1", "A2" }, read.Holes.Select(h => h.Name));
            Assert.Equal(104.5m, read.Holes[1].Design.Collar.X);
            // The hole summaries returned on creation list the same ids, in the same order, as the
            // holes read back.
            Assert.Equal(created.HoleSummaries.Select(s => s.Id), read.Holes.Select(h => h.Id));
            var list = await plans.GetPlanListAsync(siteId);
            // The site id is new for this test, so its plan list holds only the plan created here.
            Assert.Equal(created.Id, Assert.Single(list.Plans).Id);
        }

        [Fact]
        public async Task LicenceActivationIsRefusedByTheLicenceServer()
        {
            string token = await SignIn();
            var licensing = new DesktopLicensingApi(CosmosConfiguration.DesktopLicensingApiUri().AbsoluteUri);
            licensing.Configuration.AccessToken = token;
            var activation = new DesktopInstallationLicenseActivation { LicenseId = Guid.NewGuid(), ComputerName = Environment.MachineName };

            // The local licensing route refuses activation; the generated client throws
            // ApiException, whose ErrorCode holds the HTTP status 402.
            var refused = await Assert.ThrowsAsync<ApiException>(() => licensing.ActivateDesktopInstallationWithHttpInfoAsync(Guid.NewGuid(), activation));
            Assert.Equal(402, refused.ErrorCode);
        }

        // A support request with the blast file attached is posted to the service's ticket route
        // (the Test environment's address) and the ticket the service made is handed back.
        [Fact]
        public async Task SupportTicketWithTheBlastFileIsPostedAndGetsItsTicket()
        {
            await SignIn();
            // GetTempFileName creates an empty file, which is given content so there is something
            // to attach.
            string blastFile = Path.GetTempFileName();
            File.WriteAllText(blastFile, "blast");

            var result = await NotificationService.SupportTicket(QuateLio.ZenDesk.CosmosZenDeskConnector.RequestType.Problem,
                QuateLio.ZenDesk.CosmosZenDeskConnector.RequestPriority.Normal, "Timing", "Holes fire out of order",
                QuateLio.ZenDesk.CosmosZenDeskConnector.FilesToAttach.SPFile, QuateLio.ZenDesk.CosmosZenDeskConnector.ZenDeskApplication.SPDesigner,
                new Version(5, 1, 0), null, null, null, null, blastFile, null);

            // The service's error text is passed as the assertion message, so a failure shows why
            // the ticket was refused.
            Assert.True(result.Result, result.Error);
            Assert.False(string.IsNullOrEmpty(result.TicketId));
        }
    
        // When the system proxy cannot reach the BlastIQ web service, the connection is tried again
        // through the fallback proxy's host and port.
        [Fact]
        public void BlastIQConnectionIsRetriedThroughTheFallbackProxy()
        {
            var credentials = QuateLio.InternetConnection.Instance.ProxyCredentials;
            var accessType = credentials.ProxyAccessType;
            string fallback = credentials.FallBackProxy;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // A port found free and then released has nothing listening on it, so the fallback
            // proxy built from it cannot connect.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                // With this access type the connector takes the fallback proxy from FallBackProxy
                // when the system proxy fails.
                credentials.ProxyAccessType = QuateLio.ProxyCredentialType.AutoRemoteProxy;
                credentials.FallBackProxy = "127.0.0.1:" + port;

                Galmevo.SPCommon.Blis.BlueBlisWebServiceConnector.CheckProxy();

                // the retry's proxy is the one left in place; the settings go back as both failed
                Assert.Equal(port, Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy).Address.Port);
                Assert.Equal(QuateLio.ProxyCredentialType.AutoRemoteProxy, credentials.ProxyAccessType);
            }
            finally
            {
                // These settings and the default proxy are process-wide, so they are restored even
                // if an assertion throws, keeping later tests unaffected.
                credentials.ProxyAccessType = accessType;
                credentials.FallBackProxy = fallback;
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        // The code, message and errors of a service's JSON error body are found as its keys.
        [Fact]
        public void ErrorBodyFieldsAreFoundByTheirKeys()
        {
            // "message" appears only inside an element of the errors array, not as a top-level
            // key.
            dynamic parsed = Newtonsoft.Json.JsonConvert.DeserializeObject("{\"code\":\"PlanLocked\",\"errors\":[{\"message\":\"Plan is locked\"}]}");

            Assert.True(Cosmos.XApi.CosmosHandleException.HasProperty(parsed, "code"));
            Assert.True(Cosmos.XApi.CosmosHandleException.HasProperty(parsed, "errors"));
            // HasProperty checks only the object's own keys, so the nested "message" is not found.
            Assert.False(Cosmos.XApi.CosmosHandleException.HasProperty(parsed, "message"));
        }

        // A site type the service has added since this build is read as Unknown.
        [Fact]
        public void SiteOfATypeThisBuildDoesNotKnowIsReadAsUnknown()
        {
            // Deserialize is given the target type, and a type name missing from the SiteType enum
            // maps to Unknown instead of failing.
            var site = (Cosmos.ExternalApi.Contracts.Get.Site)ExternalApiService.Deserialize("{\"name\":\"West Tunnel\",\"type\":\"Tunnel\"}", typeof(Cosmos.ExternalApi.Contracts.Get.Site));

            Assert.Equal("West Tunnel", site.Name);
            Assert.Equal(Cosmos.ExternalApi.Contracts.SiteType.Unknown, site.Type);
        }

        // A BlastIQ call that fails still ends its action: the operation context it opened is closed.
        [Fact]
        public async Task FailedBlastIQCallClosesItsOperationContext()
        {
            await SignIn();

            // With the local host there is no BlastIQ service to reach, so GetBlasts returns false
            // and fills in a non-empty message.
            Assert.False(Galmevo.SPCommon.Blis.SPBlueBlisInterface.GetBlasts(out _, false, out string message));
            Assert.NotEmpty(message);
            // No operation context remains on this thread after the failed call.
            Assert.Null(System.ServiceModel.OperationContext.Current);
        }
}
}
