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
    /// <summary>The jobs of issues 15, 19 and 20 run on a blast made as the main window makes it.</summary>
    [Collection("Cloud")]
    public class SPEnvironmentTests : IClassFixture<CloudServiceFixture>
    {
        public SPEnvironmentTests(CloudServiceFixture service)
        {
            service.PointSettingsAtHost();
        }

        [Fact]
        public async Task SiteProductsListedFromTheServiceAreKeptInTheProductCache()
        {
            LoginResult login = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(null, true);
            Guid siteId = Guid.NewGuid();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", login.ActiveLogin.AccessToken);
                string products = "{\"products\":[{\"type\":\"bulk\",\"name\":\"Emulsion 80\"},{\"type\":\"packaged\",\"name\":\"Booster 400\"}]}";
                Assert.True((await client.PostAsync(CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/" + siteId + "/products", new StringContent(products, System.Text.Encoding.UTF8, "application/json"))).IsSuccessStatusCode);
            }
            Directory.CreateDirectory(CosmosProductMgr.GetProductCacheFolderName());

            CosmosProductMgr.SaveProducts(siteId, "West Pit", await Galmevo.SPCosmos.Services.ProductService.GetProducts(siteId), "AU");

            Assert.Contains(CosmosProductMgr.GetSiteList(), s => s.SiteId == siteId && s.SiteName.StartsWith("West Pit"));
            var cached = CosmosProductMgr.GetCosmosProducts(siteId);
            Assert.Equal(new[] { "Emulsion 80", "Booster 400" }, cached.Products.Products.Select(p => p.Name));
            Assert.Equal("AU", cached.CountryCode);
        }
    }
}
