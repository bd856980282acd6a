using Cosmos.Authentication;
using Cosmos.ExternalApi.Contracts;
using Cosmos.ExternalApi.Contracts.Get;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using SPFeatures = QuateLio.SPFeatures;

namespace Galmevo.SPCosmos.Services
{
	/// <summary>
	/// Lists the sites the signed-in user may use, from the ExternalApi.
	/// </summary>
	public class SiteService
	{
		/// <summary>
		/// The kinds of site this variant designs for: underground sites for the tunnelling
		/// variants, surface sites for the others.
		/// </summary>
		public static IEnumerable<SiteType> SiteListTypes => SPFeatures.IsTunnels
			? new[] { SiteType.Underground }
			: new[] { SiteType.OpenCut, SiteType.SmallOpenCut, SiteType.Quarry };

		/// <summary>
		/// The sites of the given types (all types when null) that hold any of the given products
		/// (any product when null).
		/// </summary>
		public static async Task<SiteList> GetSiteList(IEnumerable<SiteType> siteTypes, IEnumerable<string> products = null, bool? includeDeleted = null)
		{
			using (HttpClient httpClient = new HttpClient())
			{
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", CosmosAuthenticator.Instance.ActiveLogin.AccessToken);
				string requestUri = CosmosConfiguration.ExternalApiUri().AbsoluteUri + "v3/sites";
				var parameters = new List<string>();
				if (siteTypes != null)
					parameters.AddRange(siteTypes.Select(t => "siteTypes=" + t));
				if (products != null)
					parameters.AddRange(products.Select(p => "products=" + System.Uri.EscapeDataString(p)));
				if (includeDeleted != null)
					parameters.Add($"includeDeleted={includeDeleted}");
				if (parameters.Count > 0)
					requestUri += "?" + string.Join("&", parameters);

				HttpResponseMessage response = await httpClient.GetAsync(requestUri);
				response.EnsureSuccessStatusCode();
				var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				return JsonConvert.DeserializeObject<SiteList>(responseContent, ProductService.GetDeserializationSettings);
			}
		}
	}
}
